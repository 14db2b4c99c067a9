using System.Collections.Generic;

public class LobbyTable
{
	public int num;
	public int users;
	public List<Table.Score> scoreboard = new List<Table.Score>();
}
