/*
 * One recorded roll of an unfinished game: money earned and its result.
 */
using UnityEngine;

// 재접 현황
public class BonusGameContents
{
    public double earned_money;
    public BonusGameResultData result;
}
