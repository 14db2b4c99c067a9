/// <summary>
/// Holds a static login type, defaulting to its one value, AUTO_LOGIN.
/// </summary>
public class UIInfo
{
	public enum LOGIN_TYPE
	{
		AUTO_LOGIN = 0,
	}

	public static LOGIN_TYPE loginType = LOGIN_TYPE.AUTO_LOGIN;
}
