/// <summary>
/// A round's result: the winning hand, each seat's payout, bets and level-ups, and who squeezes.
/// </summary>
public class BaccaratGameResult
{
	public BetResult.Bet win;
	public string player_pip_user;
	public string banker_pip_user;
	public PayOutData[] payout;
	public Betinfo[] betinfo;
	public LevelUpData[] levelup;

	public PayOutData GetPayoutData(string userid)
	{
		return payout == null ? null : System.Array.Find(payout, p => p.userid == userid);
	}

	public Betinfo GetBettingData(string userid)
	{
		return betinfo == null ? null : System.Array.Find(betinfo, p => p.userid == userid);
	}

	public LevelUpData GetLevelUpData(string userid)
	{
		return levelup == null ? null : System.Array.Find(levelup, p => p.userid == userid);
	}
}
