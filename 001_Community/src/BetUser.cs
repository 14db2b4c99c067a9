public class BetUser
{
	public string userid;
	public double betMoney;
	public Baccarat.Location betType;
}
