/*
 * A serializable record for one seat: its identity, money, level, sit state and references to its
 * UI components. BlackjackUser looks it up by user id to reach its card player, info panel, chips
 * and bet display.
 */
using UnityEngine;

[System.Serializable]
public class BlackjackUserData
{
    public int index;
    public string userId;
    public string userName;
    public double userMoney;
    public int level;

    public BlackjackUser user;
    public BlackjackUserChipController userChip;
    public BlackjackUserInsurance userInsurance;
    public BlackjackBetMoney betMoney;
    public BlackjackCardPlayer cardPlayer;
    public BlackjackUserCard userCard;
    public BlackjackGameInfo gameInfo;
    public BlackjackPlayerInfo playerInfo;

    public UIButton btnBet;
    public UIButton btnJackpotBet;
    public GameObject btnSit;
    public bool isSit;
}
