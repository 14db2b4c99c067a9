/// <summary>
/// User and table identifiers sent with the enter, exit and reset events.
/// </summary>
public class TableUserInfo
{
	public string userid;
	public string tablenum;
}
