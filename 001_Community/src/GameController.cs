public class GameController : GameObjectSingleton<GameController>
{
	public void GoToLobby()
	{
		LoadingUIController.Instance.LoadingUIRoot.SetActive(true);
		LoadingUIController.Instance.LoadingUIRoot.GetComponent<LobbyLoading>().BaccaratLobbyLoadingStart();
	}
}
