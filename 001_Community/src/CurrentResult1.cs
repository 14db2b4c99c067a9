/*
 * A serializable record of one result, with a win flag, counters and fixed arrays of 15 scores and
 * 6 hit flags; ResultInit clears them in place.
 */
using UnityEngine;

[System.Serializable]
public class CurrentResult1 
{
	public bool mWin;
	public int mScoreCount;
	public int mHitCount;
	public double[] mScore = new double[15];
	public bool[] mHit = new bool[6];

	public void ResultInit()
	{
		mWin = false;
		mScoreCount = 0;
		for(int i=0; i<mScore.Length; i++)
		{
			mScore[i] = 0;
		}
		mHitCount=0;
		for(int i=0; i<mHit.Length; i++)
		{
			mHit[i] = false;
		}
	}
}
