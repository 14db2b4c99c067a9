/*
 * Holds daily spin flags and amounts; comm just runs its callback at once.
 */
using System;
using UnityEngine;

public class DailySpin : MonoBehaviour
{
	public bool isSpin;
	public double myBalanceByDailySpin;
	public double bonusByDailySpin;

	public void comm(Action callback)
	{
		callback();
	}
}
