/*
 * Baccarat bet spots; BetView shows the user's amount for each one.
 */
namespace Baccarat
{
	public enum Location
	{
		Player,
		Banker,
		Tie,
		PlayerPair,
		BankerPair,
		Jackpot,
	}
}
