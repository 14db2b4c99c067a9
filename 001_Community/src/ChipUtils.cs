/*
 * Splits a coin amount into chip models greedily and formats amounts as text. ConvertCoinsToChip
 * asks GetMinimumChipForDivide for a chip, appends as many copies as fit, then recurses on the
 * remainder into the same list; the string helpers scale large amounts to K, M or B.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChipUtils
{
    /// <summary>
    /// Adds to and returns the caller's list, unchanged when no chip fits. The remainder is cut to
    /// a whole number before recursing. Example with chips 10, 100, 1000 listed in that order: 250
    /// gives two 100 chips, then 50 recurses into five 10 chips.
    /// </summary>
    public static List<ChipModel> ConvertCoinsToChip(double coins, List<ChipModel> convertedChipList)
    {
        ChipModel chipModel = GetMinimumChipForDivide(coins);

        if (chipModel != null)
        {
            int chipCount = (int)(coins / chipModel.GetCoins());
            int restCoins = (int)(coins % chipModel.GetCoins());

            for (int i = 0; i < chipCount; i++)
            {
                convertedChipList.Add(chipModel);
            }

            if (restCoins > 0)
            {
                convertedChipList = ConvertCoinsToChip(restCoins, convertedChipList);
            }
        }
        return convertedChipList;
    }

    private static ChipModel GetMinimumChipForDivide(double coins)
    {
        List<ChipModel> list = ChipConstraints.ChipList;

        // Walks ChipList from its last entry to its first and returns the first chip not exceeding
        // coins, or null when coins is below all of them.
        for (int i = list.Count - 1; i >= 0; --i)
        {
            ChipModel chipModel = ChipConstraints.ChipList[i];
            if (coins >= chipModel.GetCoins())
            {
                return chipModel;
            }
        }
        return null;
    }

    /// <summary>
    /// Id_Number to Sprite Key ( Chip Sprite name = Key + Desc )
    /// </summary>
    /// <returns>칩 스프라이트 이름</returns>
    public static string GetChipDefaultSpriteName(ChipModel chipModel)
    {
        if (chipModel != null)
        {
            return GetChipDefaultSpriteName(chipModel.ChipNumber, chipModel.ChipUnit);
        }
        return string.Empty;
    }

    /// <summary>
    /// Id_Number to Sprite Key ( Chip Sprite name = Key + Desc )
    /// </summary>
    /// <param name="number">Chip Number</param>
    /// <param name="unit">Chip Unit</param>
    public static string GetChipDefaultSpriteName(ChipConstraints.NUMBER number, ChipConstraints.UNIT unit)
    {
        return string.Format("{0}{1}", ((int)number).ToString(), ChipConstraints.GetUnitName(unit));
    }

    /// <summary>
    /// Integer To Comma 
    /// in Korea : 0,000 won
    /// </summary>
    public static string ChipToString(double money)
    {
        if (money < 1D)
        {
            return money.ToString();
        }
        else if (money < 1.0E+06D)
        {
            return ((long)money).ToString("N0");
        }
        else if (money < 1.0E+09)
        {
            // From one million up to one billion the value is shown in truncated thousands:
            // 1,234,567 becomes 1,234K.
            return ((long)(money * 1E-03)).ToString("N0") + "K";
        }
        else if (money < 1.0E+12)
        {
            return ((long)(money * 1E-06)).ToString("N0") + "M";
        }
        
        return ((long)(money * 1E-09)).ToString("N0") + "B";
    }

    public static string ChipToButtonNameString(double money)
    {
        // Same scaling as ChipToString without group separators and switching one step earlier:
        // 1,500 gives 1K and 2,500,000 gives 2M.
        if (money < 1D)
        {
            return money.ToString();
        }
        else if (money < 1000)
        {
            return ((long)money).ToString();
        }
        else if (money < 1.0E+06D)
        {
            return ((long)(money * 1E-03)).ToString() + "K";
        }
        else if (money < 1.0E+09)
        {
            return ((long)(money * 1E-06)).ToString() + "M";
        }

        return ((long)(money * 1E-09)).ToString() + "B";
    }
}
