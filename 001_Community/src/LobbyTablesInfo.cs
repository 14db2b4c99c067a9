using System.Collections.Generic;

/// <summary>
/// Lobby tables keyed by int, which the lobby list is built from.
/// </summary>
public class LobbyTablesInfo
{
	public Dictionary<int, LobbyTable> Datas = new Dictionary<int, LobbyTable>();
}
