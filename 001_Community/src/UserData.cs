/// <summary>
/// One seat of the baccarat table: who sits there, the money and the bets of the round.
/// </summary>
public class UserData
{
	public int sitIndex;
	public bool isEmpty;
	public bool isPass;
	public string userid;
	public string name;
	public int Level;
	public double userExp;
	public string profile_img_url;
	public double realMoney;
	public double money;
	public int winning_count;
	public double winning_money;
	public double winning_reward;

	public double totalBet;
	public double naturalBet;
	public double player;
	public double banker;
	public double tie;
	public double pp;
	public double bp;
	public double jackpot;

	public void ClearChip()
	{
		totalBet = naturalBet = player = banker = tie = pp = bp = jackpot = 0;
	}
}
