using bigman_baccarat_scoreboard;

public static class ScoreBoardUtils
{
	public static bool IsPlayerWin(Table.Score score)
	{
		return score >= Table.Score.player && score <= Table.Score.player_pp_bp;
	}

	public static bool IsBankerWin(Table.Score score)
	{
		return score >= Table.Score.banker && score <= Table.Score.banker_pp_bp;
	}

	public static bool IsTieWin(Table.Score score)
	{
		return score >= Table.Score.tie;
	}

	public static BigRoad.Win GetWinner(Table.Score score)
	{
		if (IsPlayerWin(score))
			return BigRoad.Win.Player;
		if (IsBankerWin(score))
			return BigRoad.Win.Banker;
		return BigRoad.Win.Tie;
	}

	/// <summary>
	/// Big road mark: "P", "B" or "T" with the pairs, e.g. "P_pp_bp".
	/// </summary>
	public static string GetMarkSpriteName(Table.Score score)
	{
		string name = score.ToString();
		return char.ToUpper(name[0]) + name.Substring(name.IndexOf('_') < 0 ? name.Length : name.IndexOf('_'));
	}

	/// <summary>
	/// Bead plate bead: the mark's name with a "Bead" prefix, e.g. "BeadB_pp".
	/// </summary>
	public static string GetBeadPlateSpriteName(Table.Score score)
	{
		return "Bead" + GetMarkSpriteName(score);
	}
}
