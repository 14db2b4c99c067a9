/// <summary>
/// Two kinds of connection message, Error and Result, in a nested enum.
/// </summary>
public class ConnectPopupManager
{
	public enum ConnectMsgType
	{
		Error,
		Result,
	}
}
