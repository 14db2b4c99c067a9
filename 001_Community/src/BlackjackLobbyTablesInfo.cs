using System.Collections.Generic;

/// <summary>
/// The blackjack lobby's tables by table number.
/// </summary>
public class BlackjackLobbyTablesInfo
{
	public Dictionary<int, BlackjackLobbyTable> Datas = new Dictionary<int, BlackjackLobbyTable>();
}
