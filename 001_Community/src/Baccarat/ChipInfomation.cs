/*
 * An entry of the chip reply: a numeric ID and a chip amount.
 */
namespace Baccarat
{
	public class ChipInfomation
	{
		public long ID;
		public double User_Chip;
	}
}
