/// <summary>
/// Base class of the server replies: a result code and a message.
/// </summary>
[System.Serializable]
public class DataBase
{
	public int result_code;
	public string result_message;
}
