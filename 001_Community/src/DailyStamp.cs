/*
 * Holds the daily stamp's balance, reward, point and class values.
 */
using UnityEngine;

public class DailyStamp : MonoBehaviour
{
	public double myBalanceByDailyStamp;
	public double rewardDailyStampBalance;
	public double myPointByDailyStamp;
	public int myClassByDailyStamp;
}
