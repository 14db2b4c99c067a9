/// <summary>
/// One user's bet: the user, the table, the amount and the spot.
/// </summary>
public class BetUser
{
	public string userid;
	public string tablenum;
	public double betMoney;
	public Baccarat.Location betType;
}
