/*
 * Prize box view with a money label, score labels and bonus effects that are shown by position.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGameCoinPrizesBox : MonoBehaviour
{
	public UILabel mMoney;
	public UILabel[] mScore;
	public GameObject[] mBonusEffect;

	public void SetData(double nMoney, int nSelectBet, List<int> ListScore)
	{
		// The money shown is the amount times the selected bet with group separators, so 500 with
		// bet 3 shows 1,500.
		mMoney.text = (nMoney * nSelectBet).ToString("N0");
		// Stops at whichever is shorter, the scores or the labels, so extra scores are dropped.
		for (int i = 0; i < ListScore.Count && i < mScore.Length; i++)
			mScore[i].text = ListScore[i].ToString();
	}

	public void SetBonusEffectShow(int nPos)
	{
		mBonusEffect[nPos].SetActive(true);
	}
}
