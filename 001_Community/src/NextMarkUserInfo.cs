/// <summary>
/// The seat holding the largest bet on a hand (sitIndex -1: none).
/// </summary>
public class NextMarkUserInfo
{
	public string userid = string.Empty;
	public int sitIndex = -1;
	public double betMoney;

	public void Clear()
	{
		userid = string.Empty;
		sitIndex = -1;
		betMoney = 0;
	}
}
