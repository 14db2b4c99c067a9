/// <summary>
/// A card's rank paired with its baccarat point, as given to the constructor.
/// </summary>
public class CardModel
{
	public Baccarat.CardNumber cardNumber;
	public Baccarat.CardUnit cardUnit;

	public CardModel(Baccarat.CardNumber number, Baccarat.CardUnit unit)
	{
		cardNumber = number;
		cardUnit = unit;
	}
}
