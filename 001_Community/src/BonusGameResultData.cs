/*
 * Result of one roll: landing position id, multiplier score, steps used and dice.
 */
using UnityEngine;

// 재접 현황
public class BonusGameResultData
{
    public int id;
    public int score;
    public int step;
    public int[] dice;
}
