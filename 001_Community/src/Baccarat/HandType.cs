/*
 * The two baccarat hands, with Player valued 0 and Banker valued 1.
 */
namespace Baccarat
{
	public enum HandType
	{
		Player,
		Banker,
	}
}
