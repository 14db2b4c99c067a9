using System.Collections.Generic;

/// <summary>
/// One lobby table's number and its list of round scores.
/// </summary>
public class LobbyTable
{
	public int num;
	public List<Table.Score> scoreboard = new List<Table.Score>();
}
