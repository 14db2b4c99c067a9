/// <summary>
/// Holds a bet group's jackpot amount with a result code and message.
/// </summary>
public class BlackJackpotInfo
{
	public int betGroup;

	public double jackpot;

	public int result_code;

	public string result_message;
}
