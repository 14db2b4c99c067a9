/// <summary>
/// Groups user, bet and payout arrays with a game count.
/// </summary>
public class BaccaratResumeInfo
{
	public PririlinUserInfo[] users;
	public Betinfo[] betinfo;
	public PayOutData[] payout;
	public int game_count;
}
