namespace Baccarat
{
	/// <summary>
	/// The card's rank, 1 (ace) to 13 (king).
	/// </summary>
	public enum CardNumber
	{
		Ace = 1,
		Two,
		Three,
		Four,
		Five,
		Six,
		Seven,
		Eight,
		Nine,
		Ten,
		Jack,
		Queen,
		King,
	}
}
