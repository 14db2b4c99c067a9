using System;

public class Slot_Utils : GameObjectSingleton<Slot_Utils>
{
	public string ChangeAddComma(int value)
	{
		return value.ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>The numbers from min to max - 1 in random order.</summary>
	public int[] GetRendomSuffle(int min, int max)
	{
		int[] values = new int[max - min];
		for (int i = 0; i < values.Length; i++)
		{
			values[i] = min + i;
		}
		for (int i = values.Length - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			int temp = values[i];
			values[i] = values[j];
			values[j] = temp;
		}
		return values;
	}

	/// <summary>A number from min to max - 1 other than exclude.</summary>
	public int GetExcludeRandom(int exclude, int min, int max)
	{
		int value;
		do
		{
			value = UnityEngine.Random.Range(min, max);
		} while (value == exclude);
		return value;
	}
}
