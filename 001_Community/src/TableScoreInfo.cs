/// <summary>
/// A table score record holding only the number of cards.
/// </summary>
public class TableScoreInfo
{
	public int cards;
}
