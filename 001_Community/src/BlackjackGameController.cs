using System.Collections.Generic;

public class BlackjackGameController : GameObjectSingleton<BlackjackGameController>
{
	public static bool IsPlaying;

	public List<int> socket_success_list = new List<int>();
	public List<int> socket_failure_list = new List<int>();

	public bool CheckGotoLobby()
	{
		return !IsPlaying;
	}

	public void BlackjackGoToLobby()
	{
		LoadingUIController.Instance.LoadingUIRoot.SetActive(true);
		LoadingUIController.Instance.LoadingUIRoot.GetComponent<LobbyLoading>().BlackjackLobbyLoadingStart();
	}
}
