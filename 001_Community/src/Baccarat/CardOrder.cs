namespace Baccarat
{
	/// <summary>
	/// The order the cards are dealt in.
	/// </summary>
	public enum CardOrder
	{
		FirstPlayer,
		FirstBanker,
		SecondPlayer,
		SecondBanker,
		ThirdPlayer,
		ThirdBanker,
	}
}
