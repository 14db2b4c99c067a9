/// <summary>
/// The reply to the baccarat jackpot request, holding the grand jackpot amount.
/// </summary>
public class BaccaratJackpotInfo
{
	public double grand_jackpot;
}
