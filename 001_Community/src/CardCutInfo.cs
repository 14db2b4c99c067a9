/// <summary>
/// A user's card cut at a table: the user, the table number and a position.
/// </summary>
public class CardCutInfo
{
	public string userid;
	public string tablenum;
	public double pos;
}
