/*
 * Blackjack lobby bet groups; choosing Red also raises an expensive-table popup.
 */
namespace Baccarat
{
	public enum BlackjackBetGroup
	{
		Green,
		Blue,
		Red,
	}
}
