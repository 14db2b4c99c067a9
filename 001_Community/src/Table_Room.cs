/*
 * RoomData.SetBet splits a comma-separated bet list, taking the first entry as MinBet and the
 * fifth as MaxBet.
 */
using UnityEngine;

public class RoomData
{
    public int ID;
    public long MinBet;
    public long MaxBet;

    public void SetBet(string betStr)
    {
        char[] delimiterChars = { ',' };
        string[] splitBets = betStr.Split(delimiterChars);

        MinBet = long.Parse(splitBets[0]);
        // For example, "100,200,500,1000,5000" gives MinBet 100 and MaxBet 5000. A list with fewer
        // than five entries throws IndexOutOfRangeException.
        MaxBet = long.Parse(splitBets[4]);
    }
}

public class Table_Room
{

}
