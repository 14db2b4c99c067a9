/*
 * Static card helpers for texture-sheet offsets, random cards and player-side deal orders.
 */
using UnityEngine;

public class CardUtils
{
    /// <summary>
    /// Maps 1 to 13 row by row onto a 4-column grid of quarter-size cells: column is (n-1)%4 and
    /// row is (n-1)/4, each times 0.25, so 6 gives (0.25, 0.25) and 13 gives (0, 0.75). Any other
    /// number falls back to (0, 0), the same as 1.
    /// </summary>
    public static Vector2 GetUVOffset(int number)
    {
        switch (number)
        {
            case 1:
                return new Vector2(0f, 0f);
            case 2:
                return new Vector2(0.25f, 0f);
            case 3:
                return new Vector2(0.5f, 0f);
            case 4:
                return new Vector2(0.75f, 0f);
            case 5:
                return new Vector2(0f, 0.25f);
            case 6:
                return new Vector2(0.25f, 0.25f);
            case 7:
                return new Vector2(0.5f, 0.25f);
            case 8:
                return new Vector2(0.75f, 0.25f);
            case 9:
                return new Vector2(0f, 0.5f);
            case 10:
                return new Vector2(0.25f, 0.5f);
            case 11:
                return new Vector2(0.5f, 0.5f);
            case 12:
                return new Vector2(0.75f, 0.5f);
            case 13:
                return new Vector2(0f, 0.75f);
            default:
                return new Vector2(0f, 0f);
        }
    }

    public static CardModel GetRandomCardModel()
    {
        // Range with int bounds excludes the maximum, so cardNumber is 1 to 13; values 10 to 13
        // keep their CardNumber but get unit 0, e.g. 12 becomes number 12 with unit 0.
        int cardNumber = UnityEngine.Random.Range(1, 14);
        int number = cardNumber;

        if (number >= 10)
        {
            number = 0;
        }

        CardModel cardModel = new CardModel((Baccarat.CardNumber)cardNumber, (Baccarat.CardUnit)number);
        return cardModel;
    }

    public static bool IsPlayerCard(Baccarat.CardOrder order)
    {

        return (order == Baccarat.CardOrder.FirstPlayer || order == Baccarat.CardOrder.SecondPlayer || order == Baccarat.CardOrder.ThirdPlayer);

    }
}
