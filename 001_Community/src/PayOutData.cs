/// <summary>
/// One user's round payout: the win for each bet kind, the jackpot, the total, the resulting money
/// and the winning figures.
/// </summary>
public class PayOutData
{
	public string userid;
	public double getPlay;
	public double getBanker;
	public double getTie;
	public double getPP;
	public double getBP;
	public double getJackpot;
	public double getTotal;
	public double totalMoney;
	public int winning_count;
	public double winning_money;
	public double winning_reward;
}
