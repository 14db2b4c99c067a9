namespace Baccarat
{
	/// <summary>
	/// The card's baccarat point: tens and faces count 0.
	/// </summary>
	public enum CardUnit
	{
		Zero,
		One,
		Two,
		Three,
		Four,
		Five,
		Six,
		Seven,
		Eight,
		Nine,
	}
}
