public class Betinfo
{
	public string userid;
	public double player;
	public double banker;
	public double tie;
	public double pp;
	public double bp;
	public double jackpot;
}
