/// <summary>
/// The round winner as player, banker or tie, as in BaccaratGameResult.win.
/// </summary>
public class BetResult
{
	public enum Bet
	{
		player,
		banker,
		tie,
	}
}
