/// <summary>
/// The baccarat lobby's table list; unusual_game lists games that ended abnormally.
/// </summary>
public class BaccaratLobbyData
{
	public LobbyTable[] data;
	public SpinPacket.LevelUp is_levelup;
	public UnusualGame[] unusual_game;

	public class UnusualGame
	{
		public string win_money;
	}
}
