/// <summary>
/// A user's bet entry in a round result, looked up by userid.
/// </summary>
public class Betinfo
{
	public string userid;
}
