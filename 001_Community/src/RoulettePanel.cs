/*
 * Fronts five RollItem reels and the icon effect manager of the slot screen. Start gives each reel
 * a random starting card from the static table that RouletteIconEffect builds. RollStart starts
 * the reels one after another, 0.1 seconds apart, through a chain of Invoke calls. Most other
 * methods take a reel index and forward the remaining arguments to that RollItem or to
 * RouletteIconEffectManager. The panel also keeps per-spin scatter and bonus positions, which
 * StageClear resets along with every reel.
 */
using UnityEngine;
using System.Collections.Generic;

//===================================================================
//
// RouletPanel
//
// 슬롯 머신의 위에서 보았을 때와 같으며 
// 마치 전광판 같다.
//
//===================================================================

//===================================================================
public class RoulettePanel : MonoBehaviour
{
    #region UnityGameObject
    /// <summary>
    /// Exactly five reels are expected: the clear, start and card-setting loops index 0 to 4
    /// directly.
    /// </summary>
    public RollItem[] mRollItem = new RollItem[5];
    public GameObject[] mStopRollEffect = new GameObject[5];
    #endregion

    public GameObject mIconEffectManager;

    // Mini Game
    [System.NonSerialized]
    public int mScatterCount; // 숫자판 4 or 3
    [System.NonSerialized]
    public int mBonusCount;	// 보너스
    /// <summary>
    /// Marker written into mScartterPos for a scatter cell. Cleared cells hold 0.
    /// </summary>
    int mScatterIndex = 100; // 숫자판일 때 DB에서 받을 때 쓰는 숫자
    /// <summary>
    /// Five by five grid whose two indices are the first and second 1-based values given to
    /// SetScatterSetting, each minus one.
    /// </summary>
    [System.NonSerialized]
    public int[,] mScartterPos = new int[5, 5];   //스케터 포스
	[System.NonSerialized]
    public int[] mBonusPos = new int[5];    //보너스가 몇인지

    bool mFirst = true;	// 최초 시작했는지



    #region Init

    public void StageClear(int nIndex, bool bNewIcon)
    {
        mBonusCount = 0;
        mScatterCount = 0;

        // Clears all 25 scatter cells and the five bonus slots, and passes the stage index and
        // icon mode on to each reel.
        for (int i = 0; i < 5; ++i)
        {
            for (int j = 0; j < 5; ++j)
            {
                mScartterPos[j, i] = 0;
            }

            mBonusPos[i] = 0;
            mRollItem[i].StageClear(nIndex, bNewIcon);
        }

    }
    
    // Use this for initialization
    void Start()
    {

        // 아이템 아이콘 셋팅..
        for (int i = 0; i < 5; ++i)
        {
            // 현재 굴러갈 NUM 정보..

            //====================================================================================
            // 베팅머니 변경으로 변경된 코드
            //====================================================================================
            int nRollCntIdx = Random.Range(0, RouletteIconEffect.m_RollCntIdx - 1);   
            // The int overload of Random.Range excludes its upper bound, so the table index runs
            // from 0 to m_RollCntIdx - 2. With 11 entries that is 0 to 9. The value read is a card
            // number, not a slot index.
            int nRandomKind = RouletteIconEffect.m_RollIndex[nRollCntIdx];
            //====================================================================================
            // 변경끝..

            //해당 롤에 아이템 정보 세팅
            mRollItem[i].CardSet(nRandomKind);
        }
    }
    #endregion


    public GameObject GetStageIcon()
    {       
        return mRollItem[0].GetStageIcon();
	}

    // 0.1초 간격으로 롤~ 이곳에서 시작...
    public void RollStart()
    {
        // Starts the chain at once. Each step starts one reel and schedules the next by method
        // name.
        RollStartDelay1();
    }

    public void RollStartDelay1()
    {
        mRollItem[0].StartRoll();
        // Invoke finds the next method by its name on this component, so renaming a step stops the
        // chain there. Reel 5 starts about 0.4 seconds after reel 1.
        Invoke("RollStartDelay2", 0.1f);
    }
    public void RollStartDelay2()
    {
        mRollItem[1].StartRoll();
        Invoke("RollStartDelay3", 0.1f);
    }
    public void RollStartDelay3()
    {
        mRollItem[2].StartRoll();
        Invoke("RollStartDelay4", 0.1f);
    }
    public void RollStartDelay4()
    {
        mRollItem[3].StartRoll();
        Invoke("RollStartDelay5", 0.1f);
    }
    public void RollStartDelay5()
    {
        mRollItem[4].StartRoll();
    }

	public void SetCardAni(int nRollNum, int nNum, bool bTrue)
	{
		mRollItem[nRollNum].SetCardAni(nNum, bTrue);
	}

    #region Function

    // SetRealLineEffect
    // RollItem에 있는 함수를 자식에 있는 함수와 연결해주는 중간자 역할을 하는 함수입니다.
    #region SetRealLineEffect
    public void SetRealLineEffect(int nRollNum, int nNum, bool bShowEffect)
    {
        mRollItem[nRollNum].RealLineEffect(nNum, bShowEffect);
    }
    #endregion

    // ChangeColor
    // RollItem에 있는 함수를 자식에 있는 함수와 연결해주는 중간자 역할을 하는 함수입니다.
    #region ChangeColor
    public void ChangeColor(int nRollNum, int nNum, float Alpha, Color ncolor, bool bShowEffect, bool bNewIconUse)
    {
        // bNewIconUse chooses between an alpha-only change and a colour change that can also
        // toggle the effect. The arguments of the other path are ignored.
        if (bNewIconUse)
        {
            mRollItem[nRollNum].NewIconChangeColor(nNum, Alpha);
        }
        else
        {
            mRollItem[nRollNum].ChangeColor(nNum, ncolor, bShowEffect);
        }
    }
    #endregion

    // SetCurCardNum    
    // RollItem에 있는 함수를 자식에 있는 함수와 연결해주는 중간자 역할을 하는 함수입니다.
    #region SetCurCardNum    
    public void SetCurCardNum(int nRollNum, int nFirstCard, int nSecondCard, int nThirdCard , bool bNewIconUse , int nTurnWildIndex)
    {
        // The reel always records its three cards. With new icons, the effect manager also assigns
        // them to that reel's three effect cells, starting at reel * 3.
        mRollItem[nRollNum].SetCurCardNum(nFirstCard, nSecondCard, nThirdCard);
        if (bNewIconUse)
        {
            mIconEffectManager.GetComponent<RouletteIconEffectManager>().SetIconEffect(nRollNum, nFirstCard, nSecondCard, nThirdCard, nTurnWildIndex);
        }

    }
    #endregion

    // SetRollCardSetting    
    // 이 RollItem에 목표로 하는 정보 즉 , 최종 결과 값이 나올 어떤 정보
    // arCardKind 는 세로로 길게 3장의 숫자 정보를 담고있음.
    #region SetRollCardSetting    
    public void SetRollCardSetting(int nRollNum, int nCardCount, int[] arCardKind, int nTurnWildIndex = 0)
    {
        // arCardKind holds the three stacked card numbers for this reel's final result, handed to
        // the reel together with nCardCount and the turn-wild index.
        mRollItem[nRollNum].SetCardRoll(nCardCount, arCardKind, nTurnWildIndex);
    }
    #endregion


    // RotParticleAddTime    
    // RollItem에 있는 함수를 자식에 있는 함수와 연결해주는 중간자 역할을 하는 함수입니다.    
    #region RotParticleAddTime    
    public void RotParticleAddTime(int nRollNum)
    {
        mRollItem[nRollNum].RotParticleAddTime();
    }
    #endregion

    // ReSetTime    
    // 해당 롤러의 시간을 재설정한다.
    #region ReSetTime    
    public void ReSetTime(int nRollNum)
    {
        mRollItem[nRollNum].ReSetNowTime();
    }
    #endregion

    #region SetNowTimeToZero
    public void SetNowTimeToZero(int nRollNum)
    {
        mRollItem[nRollNum].SetNowTimeToZero();
    }
    #endregion

    // 숫자 판 위치 설정
    #region SetScatter_Setting    
    public void SetScatterSetting(int[] arRow)
    {
        // An empty array returns before anything is written, leaving the previous count and grid
        // in place.
        if (arRow.Length == 0)
        {
            return;
        }

        mScatterCount = arRow.Length;

        for (int i = 0; i < mScatterCount; ++i)
        {
            // Every pass reads the first two elements, so one cell is marked whatever the length.
            // For example, {2, 4} marks mScartterPos[1, 3] with 100 and sets the count to 2.
            int nTemp1 = arRow[0] - 1;
            int nTemp2 = arRow[1] - 1;
            
            mScartterPos[nTemp1 , nTemp2] = mScatterIndex;
        }
    }
    #endregion

    public void SetBonusSetting(int[] arBonus)
    {        
        // The count restarts at zero and ends equal to arBonus.Length. Each value is copied
        // unchanged into mBonusPos, which holds five entries.
        mBonusCount = 0;

        for (int i = 0; i < arBonus.Length; ++i)
        {
            mBonusCount++;
            mBonusPos[i] = System.Convert.ToInt32(arBonus[i].ToString());
        }
    }

    public void SetCardSetting()
    {
        for (int i = 0; i < 5; ++i)
        {
            mRollItem[i].SetCardSetting(true);
        }
    }

    public int GetCardNum(int nRollNum, int nIndex)
    {
        // Both getters read the reel's arrays directly and leave range checking to the array.
        return mRollItem[nRollNum].mCardRoll[nIndex];
    }

    public int GetCurCardNum(int nRollNum, int nIndex)
    {
        return mRollItem[nRollNum].mCurCardNum[nIndex];
    }

    public int GetRollState(int nRollNum)
    {
        return mRollItem[nRollNum].RollItemState;                                                            
    }

    public void SetRollState(int nRollNum, int nValue)
    {
        mRollItem[nRollNum].RollItemState = nValue;
    }

    public bool GetFrameEffect(int nRollNum)
    {
        return mRollItem[nRollNum].GetFrameEffect();
    }

    public int GetSlotSpeedIndex(int nRollNum)
    {
        return mRollItem[nRollNum].GetSlotSpeedIndex();
    }

    public void SetFrameEffect(int nRollNum, bool bValue)
    {
        mRollItem[nRollNum].SetFrameEffect(bValue);
    }

    public void ShowSlotEffect(bool bActive)
    {
        foreach (RollItem obj in mRollItem)
        {
            obj.ShowSlotEffect(bActive);
        }
    }

    
    //====================================================================================
    // 아이콘 이펙트 직접 넣어주는 것 (미니게임일 때 사용)
    //====================================================================================
    public void SetDirectIconEffect(int nRealIndex , bool bShow)
    {
        // Takes a flat cell index from 0 to 14 instead of a reel and row, and only toggles
        // visibility without changing the card.
        mIconEffectManager.GetComponent<RouletteIconEffectManager>().SetEffectShow(nRealIndex , bShow);
    }
    //====================================================================================
    // 변경끝..

    public bool GetIconEffectActive(int nRealIndex)
    {
        // Reports the active flag of that cell's current icon, which must already have been
        // assigned through SetIconEffect.
        return mIconEffectManager.GetComponent<RouletteIconEffectManager>().GetIconEffectActive(nRealIndex);
    }
    public void SetData(double nMoney, int nSelectBet, List<int> ListScore)
    {
        mIconEffectManager.GetComponent<RouletteIconEffectManager>().SetData(nMoney, nSelectBet, ListScore);
    }
	//보너스 이펙트가 들어가있는 것..
	public void SetBonusEffectShow(int nPos)
	{
		mIconEffectManager.GetComponent<RouletteIconEffectManager>().SetBonusEffectShow(nPos);
	}

    #endregion
}
