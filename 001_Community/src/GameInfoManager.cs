public class GameInfoManager : GameObjectSingleton<GameInfoManager>
{
	public PririlinUserInfo UserInfo = new PririlinUserInfo();
}
