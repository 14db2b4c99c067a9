using System.Collections.Generic;

/// <summary>
/// A baccarat table and its score history, one Score per hand.
/// </summary>
public class Table
{
	public enum Score
	{
		none,
		player,
		player_pp,
		player_bp,
		player_pp_bp,
		banker,
		banker_pp,
		banker_bp,
		banker_pp_bp,
		tie,
		tie_pp,
		tie_bp,
		tie_pp_bp,
	}

	public int num;
	public List<Score> scoreboard = new List<Score>();
}
