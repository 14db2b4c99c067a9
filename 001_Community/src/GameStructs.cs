/*
 * Groups bet text timing, color and animation, and lobby score data with a tie count.
 */
using UnityEngine;

public struct BetTextSetting
{
    public float Duration;
    public Color TextColor;
    public Animation Ani;
}

public struct LobbyScoreData
{
    public Table.Score Score;
    public int TieNum;
    public Table.Score TieScore;
}
