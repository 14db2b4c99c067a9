using UnityEngine;

/// <summary>
/// The baccarat table's socket: sends the user's table actions to the table server.
/// </summary>
public class SocketDBManager : MonoBehaviour
{
	public static SocketDBManager Instance;

	void Awake()
	{
		Instance = this;
	}

	public void SendPipingLevel(PipingLevel pipingLevel)
	{
		Emit("piping", pipingLevel);
	}

	public void SendExit()
	{
		Emit("exit", new TableUserInfo { userid = GameInfoManager.Instance.UserInfo.useruid, tablenum = GlobalVariables.SelectedTableID.ToString() });
	}

	public void SendTableReset()
	{
		Emit("table_reset", new TableUserInfo { userid = GameInfoManager.Instance.UserInfo.useruid, tablenum = GlobalVariables.SelectedTableID.ToString() });
	}

	public void SendCardCutEndFromUser(float pos)
	{
		Emit("card_cut_end", new CardCutInfo { userid = GameInfoManager.Instance.UserInfo.useruid, tablenum = GlobalVariables.SelectedTableID.ToString(), pos = pos });
	}

	void Emit(string eventName, object payload)
	{
	}
}
