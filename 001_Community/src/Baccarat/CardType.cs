/*
 * Four card suits, valued 0 to 3 in the order written.
 */
namespace Baccarat
{
	public enum CardType
	{
		spade,
		clover,
		diamond,
		heart,
	}
}
