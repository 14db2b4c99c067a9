/*
 * Defines chip faces and units and lists all 24 chips, six faces under each of four units.
 */
using System.Collections.Generic;

public class ChipConstraints
{
	public enum NUMBER
	{
		ONE = 1,
		FIVE = 5,
		TEN = 10,
		FIFTY = 50,
		HUNDRED = 100,
		FIVE_HUNDRED = 500,
	}

	public enum UNIT
	{
		NONE,
		K,
		M,
		B,
	}

	/// <summary>
	/// Every chip from the smallest to the largest.
	/// </summary>
	public static readonly List<ChipModel> ChipList = MakeChipList();

	private static List<ChipModel> MakeChipList()
	{
		List<ChipModel> list = new List<ChipModel>();
		// GetValues yields members in value order, so the list rises: 1 to 500, then 1K to 500K,
		// then the M and B chips.
		foreach (UNIT unit in System.Enum.GetValues(typeof(UNIT)))
		{
			foreach (NUMBER number in System.Enum.GetValues(typeof(NUMBER)))
			{
				list.Add(new ChipModel(number, unit));
			}
		}
		return list;
	}

	public static string GetUnitName(UNIT unit)
	{
		// NONE has no suffix, so a face reads 500 but becomes 5K with K.
		return unit == UNIT.NONE ? string.Empty : unit.ToString();
	}

	public static double GetUnitValue(UNIT unit)
	{
		switch (unit)
		{
			case UNIT.K: return 1E+03;
			case UNIT.M: return 1E+06;
			case UNIT.B: return 1E+09;
			default: return 1;
		}
	}
}
