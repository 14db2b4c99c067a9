/*
 * Singleton store for server data: the user, the current and best tables, the lobby tables, bet
 * group and chip info keyed by int, the last baccarat result and the blackjack lobby tables.
 */
using System.Collections.Generic;

public class GameInfoManager : GameObjectSingleton<GameInfoManager>
{
	public PririlinUserInfo UserInfo = new PririlinUserInfo();
	public EnterTableInfo CurTableInfo = new EnterTableInfo();
	public EnterTableInfo BestTableInfo = new EnterTableInfo();
	public LobbyTablesInfo LobbyTablesInfo = new LobbyTablesInfo();
	public Dictionary<int, TableBetGroupInfomation> TableBetGroupInfos = new Dictionary<int, TableBetGroupInfomation>();
	public Dictionary<int, Baccarat.ChipInfomation> ChipInfos = new Dictionary<int, Baccarat.ChipInfomation>();
	public BaccaratGameResult GameResultInfo = new BaccaratGameResult();
	public BlackjackLobbyTablesInfo BlackJackLobbyTablesInfo = new BlackjackLobbyTablesInfo();
}
