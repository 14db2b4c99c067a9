/*
 * Holds login, wait and sound flags and the jackpot amounts; a user info reply replaces
 * GameInfoManager's user info.
 */
using LitJson;

public class UserInfo : GameObjectSingleton<UserInfo>
{
	public static bool mGameLogin = false;

	public double m_MajorJackpot;
	public double m_MinorJackpot;
	public bool m_bSoundOn = true;
	public bool m_bWaitUserInfo = false;

	public void RecvLogin()
	{
		mGameLogin = true;
		GlobalVariables.IsLogin = true;
	}

	public void UserInfoSend()
	{
		m_bWaitUserInfo = true;
	}

	public void UserInfoRecv()
	{
		m_bWaitUserInfo = false;
	}

	public void RecvUserInfo(string strText, bool bLobby)
	{
		// The reply string is parsed by LitJson, and bLobby plays no part in it.
		GameInfoManager.Instance.UserInfo = JsonMapper.ToObject<PririlinUserInfo>(strText);
	}

	public bool GetSoundOn()
	{
		return m_bSoundOn;
	}
}
