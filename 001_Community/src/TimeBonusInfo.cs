/// <summary>
/// A serializable time bonus reply: bonus time, balance and bonus coins.
/// </summary>
[System.Serializable]
public class TimeBonusInfo : DataBase
{
	public double time_bonus;
	public double balance;
	public double bonus_coin;
}
