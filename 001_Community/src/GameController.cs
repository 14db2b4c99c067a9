public class GameController : GameObjectSingleton<GameController>
{
	protected override void Awake()
	{
		base.Awake();
		GlobalVariables.gameType = GamePlayType.Baccarat;
		GlobalVariables.backButtonType = BackButtonType.BaccaratLobby;
	}

	public void GoToLobby()
	{
		LoadingUIController.Instance.LoadingUIRoot.SetActive(true);
		LoadingUIController.Instance.LoadingUIRoot.GetComponent<LobbyLoading>().BaccaratLobbyLoadingStart();
	}
}
