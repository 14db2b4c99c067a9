/// <summary>
/// A chip's worth is its face times its unit: FIFTY with K gives 50,000 coins.
/// </summary>
public class ChipModel
{
	public ChipConstraints.NUMBER ChipNumber;
	public ChipConstraints.UNIT ChipUnit;

	public ChipModel(ChipConstraints.NUMBER number, ChipConstraints.UNIT unit)
	{
		ChipNumber = number;
		ChipUnit = unit;
	}

	public double GetCoins()
	{
		return (int)ChipNumber * ChipConstraints.GetUnitValue(ChipUnit);
	}
}
