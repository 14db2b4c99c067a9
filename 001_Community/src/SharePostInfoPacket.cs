/// <summary>
/// Share post reply: the link, the url, the bonus coins and param.
/// </summary>
[System.Serializable]
public class SharePostInfoPacket : DataBase
{
	public string link;
	public string url;
	public double bonus_coins;
	public string param;
}
