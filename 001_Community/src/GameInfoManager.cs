public class GameInfoManager : GameObjectSingleton<GameInfoManager>
{
	public PririlinUserInfo UserInfo = new PririlinUserInfo();
	public BlackjackLobbyTablesInfo BlackJackLobbyTablesInfo = new BlackjackLobbyTablesInfo();
}
