/*
 * Runs one slot-machine reel of four icons as a per-frame state machine. StartRoll lifts the reel
 * (state 1), drops it back past its start (8), spins at full speed (2) and slows down (3). In
 * state 4 it loads the three cards given to SetCurCardNum into icons as they wrap in at the top,
 * parks those icons mDownPos below their rows, and lets StopRollAni (9) raise them into place
 * before the reel idles in state 5. Each move writes the same y to either the legacy set
 * (mSlotItem plus its bonus, scatter, wild and jackpot overlays) or the mNewSlotIcon set, chosen
 * by bNewIconUse, while mNowCardPos walks the strip from SetCardRoll or CardSet and wraps at
 * mCardUseCount. Speeds and times come from the three-entry arrays at mIndex, and FastRoll does
 * not hand over until SetCardSetting(true) has been called. ChangeColor, SetCardAni and
 * NewIconChangeColor later find the stopped icon of a row by its y lying within 5 units of the row
 * heights read in Awake.
 */
using UnityEngine;
using System;

public class RollItem : MonoBehaviour {
	/// <summary>
	/// Current step of the reel, dispatched in Update and also exposed through RollItemState.
	/// </summary>
	public int mState;
	/// <summary>
	/// One-based: StartRoll and FindRoll use mRollIndex - 1 to pick this reel's entry in the
	/// panel's mStopRollEffect.
	/// </summary>
	public int mRollIndex = 1;
    /// <summary>
    /// Per-frame step of the rise in UpRoll and UpDownRoll. It shrinks by mArUpPerUpdateSpeed while
    /// rising and grows by it while dropping, and is set back to mArBaseUpSpeed when UpDownRoll
    /// hands over to FastRoll.
    /// </summary>
    public float mAcceleration;
    /// <summary>
    /// Units the icons move down per frame in FastRoll, DownRoll and FindRoll; it is not scaled by
    /// Time.deltaTime.
    /// </summary>
    public float mNowCardSpeed;

    /// <summary>
    /// UpRoll stops rising once the accumulated offset mNowUpPos reaches this value, and UpDownRoll
    /// stops dropping once the offset reaches its negative.
    /// </summary>
    public float mArMaxUpPos = 6.0f;
    public float mArBaseUpSpeed = 3.0f;
    public float mArUpPerUpdateSpeed = 0.1f;
    /// <summary>
    /// FindRoll parks the matched icons this far below their rows, and StopRollAni raises them by
    /// mDownPosValue per frame until mNowUpPos has covered this distance; with 30 and 6 that takes
    /// five frames.
    /// </summary>
    public float mDownPos = 30.0f;
    public float mDownPosValue = 6.0f;
    /// <summary>
    /// Each of these three-entry arrays is read at mIndex, so mIndex must stay in 0..2; entry 2 is
    /// the profile that RotParticleAddTime switches to.
    /// </summary>
    public float[] mArMaxFastTime = new float[3];
    public float[] mArMaxDownSpeed = new float[3];
    /// <summary>
    /// Added to mNowCardSpeed on every DownRoll frame. A negative value slows the reel until the
    /// speed is clamped from below by mArMinimumSpeed.
    /// </summary>
    public float[] mArDonwPerUpdateSpeed = new float[3];
    public float[] mArMinimumSpeed = new float[3];
    /// <summary>
    /// Seconds DownRoll runs before the reel switches to FindRoll, counted from the zero that
    /// FastRoll sets when it hands over.
    /// </summary>
    public float[] mArDownTime = new float[3];

    /// <summary>
    /// Chooses which icon set every move and card change applies to: false uses mSlotItem with its
    /// four overlay arrays, true uses mNewSlotIcon through RouletteSlot.
    /// </summary>
    public bool bNewIconUse;
    /// <summary>
    /// When set, SetCardRoll replaces card 15 in the strip with the turn-wild index passed to it.
    /// </summary>
    public bool bTurnWildUse;

    /// <summary>
    /// Length of the used part of mCardRoll. mNowCardPos wraps at this value in both directions, so
    /// it must be at least 1 and at most 40.
    /// </summary>
    public int mCardUseCount = 34;
    /// <summary>
    /// Index i is the same reel position in mSlotItem, mSlotEffect, mBonus, mScatter, mWild and
    /// mJackpot; every move writes the same localPosition to all of them.
    /// </summary>
    public UISprite[] mSlotItem = new UISprite[4];
    public GameObject[] mSlotEffect = new GameObject[4];
    public Transform[] mBonus = new Transform[4];
    public Transform[] mScatter = new Transform[4];
    public Transform[] mWild = new Transform[4];
    public Transform[] mJackpot = new Transform[4];
    /// <summary>
    /// Card strip read at mNowCardPos whenever an icon wraps; only the first mCardUseCount entries
    /// are ever read.
    /// </summary>
    public int[] mCardRoll = new int[40];

    public GameObject[] mNewSlotIcon = new GameObject[4];
    /// <summary>
    /// Filled by the new-icon branch of FindRoll with the index of the icon that landed in rows 0,
    /// 1 and 2; RealLineEffect reads it.
    /// </summary>
    public int[] mFindIconPos = new int[3];
    public int mFirstCardIndex = -1; // 당첨 패턴 위치에 Matching 되는 첫번째 인덱스

    #region Don't Change
    /// <summary>
    /// Copy of the strip, written by SetCardRoll.
    /// </summary>
    private int[] mSaveCardRoll = new int[40];
    /// <summary>
    /// mRotParticleFirst lets RotParticleAddTime act only once; StageClear and ReSetNowTime arm it
    /// again.
    /// </summary>
    [NonSerialized]
    private bool mRotParticleFirst;
    public bool mNormalRotFirst;
    /// <summary>
    /// Accumulated vertical offset. It holds the rise in UpRoll and UpDownRoll and the raise in
    /// StopRollAni, and only StageClear and UpDownRoll set it back to 0.
    /// </summary>
    private float mNowUpPos = 0.0f;
    /// <summary>
    /// Gate for leaving FastRoll; SetCardSetting sets it and StageClear clears it.
    /// </summary>
    private bool mCardSetting = false;
    /// <summary>
    /// Strip index of the card last loaded into a wrapping icon. It goes up when an icon wraps at
    /// the bottom and down when one wraps at the top.
    /// </summary>
    private int mNowCardPos = 0;

    /// <summary>
    /// Number of icons that have wrapped since FindRoll last restarted its search; values 0 to 2
    /// pick which entry of mCurCardNum is loaded next.
    /// </summary>
    private int mFindCard = 0;
    /// <summary>
    /// Row heights: row 0 is at y 0, and the others are the local y of the children Roulette_2..4,
    /// read in Awake. Icons loop over the span from -mIcon2SizeY to mIcon4SizeY.
    /// </summary>
    [NonSerialized]
    public float mIcon1SizeY = 0;
    public float mIcon2SizeY = 0;
    private float mIcon3SizeY = 0;
    private float mIcon4SizeY = 0;

    /// <summary>
    /// Seconds spent so far in FastRoll or DownRoll.
    /// </summary>
    private float mNowTime = 0;
    /// <summary>
    /// Speed-profile index into the three-entry arrays.
    /// </summary>
    private int mIndex = 0;
    private RoulettePanel roulettePanel;

    private bool mFrameEffect = false;
    #endregion
    #region MonoBehaviour Implementations
    private void Awake()
    {
        // The heights of rows 1 to 3 come from the scene layout of these children, so moving the
        // children changes where icons wrap and where they stop.
        GameObject roulette2 = MethodExtension.FindChildGameObject(gameObject, "Roulette_2");
        GameObject roulette3 = MethodExtension.FindChildGameObject(gameObject, "Roulette_3");
        GameObject roulette4 = MethodExtension.FindChildGameObject(gameObject, "Roulette_4");

        mIcon1SizeY = 0;
        mIcon2SizeY = MethodExtension.GetLocalPositionY(roulette2.transform);
        mIcon3SizeY = MethodExtension.GetLocalPositionY(roulette3.transform);
        mIcon4SizeY = MethodExtension.GetLocalPositionY(roulette4.transform);
    }

    // Use this for initialization
    void Start () {
		// Full rise step for the first UpRoll; UpDownRoll restores this value each time it ends.
		mAcceleration = mArBaseUpSpeed;
		mState = 0;								
        // This runs before mCurCardNum is created, so SetCurCardNum, ChangeColor and SetCardAni,
        // which read that array, must wait until Start has run.
        StageClear(0, bNewIconUse);
		mCurCardNum = new int[4];							//릴당 4개
		roulettePanel = transform.parent.gameObject.GetComponent<RoulettePanel>();
    }
	
	// Update is called once per frame
	void Update () {
		// Normal order after StartRoll is 1 rise, 8 drop below the start, 2 full speed, 3 slow
		// down, 4 search, 9 settle and 5 stopped. Moves are made per frame, so the reel's speed
		// depends on the frame rate; only the FastRoll and DownRoll timers use Time.deltaTime.
		switch(mState)
		{
			case 0: break;										//회전상태- 없음 (대기시간 or 필요없는 시간)
			case 1: UpRoll(); break;							//미리 올라옴
			case 2: FastRoll(); break;							//가속
			case 3: DownRoll(); break;							//속도늦추면서 내려옴
			case 4: FindRoll(); break;							//당첨카드 찾기
			case 5: break;
			case 6: EffectRoll(); break;
			case 7: LineEffect(); break;
			case 8: UpDownRoll(); break;						//올라갔다가 내려옴
			case 9: StopRollAni(); break;						//카드 조정

		}
	}

	public int RollItemState
	{
		set{ mState = value; }
		get{ return mState; }
	}

	/// <summary>
	/// Resets the reel for a new round on speed profile nIndex, which must be 0..2. bNewIconUse is
	/// written only when bNewIcon is true, so passing false leaves an earlier true in place and
	/// still resets the legacy overlays.
	/// </summary>
	public void StageClear(int nIndex, bool bNewIcon)
	{
		mIndex = nIndex;
		// FastRoll overwrites this value before RollingCard reads it.
		mNowCardSpeed = mArMaxFastTime[mIndex];
		mNowUpPos = 0.0f;

		mRotParticleFirst = true;
		mNormalRotFirst = true;								
		mFindCard = 0;
		mCardSetting = false;
		mNowTime = 0.0f;
		mFrameEffect = false;
		if (!bNewIcon)													
		{
			for(int i = 0; i < 4; ++i)
			{
				IconBonus iconBonus = mBonus[i].gameObject.GetComponent<IconBonus>();
				iconBonus.StageClear();
				
				IconScatter iconScatter = mScatter[i].gameObject.GetComponent<IconScatter>();
				iconScatter.StageClear();

				IconWild iconWild = mWild[i].gameObject.GetComponent<IconWild>();
				iconWild.StageClear();

				IconJackpot iconJackpot = mJackpot[i].gameObject.GetComponent<IconJackpot>();
				iconJackpot.StageClear();
			}
		}
		else
		{
			bNewIconUse = bNewIcon;
		}

		mState = 0;
		mFirstCardIndex = -1;
	}
	
    /// <summary>
    /// Entry 0 of the strip becomes nFirst and entries 1..13 are drawn at random from
    /// RouletteIconEffect.m_RollIndex; the first four entries are then shown on the four icons.
    /// Entries from 14 on keep their old values.
    /// </summary>
    public void CardSet(int nFirst)
    {
		for (int i = 0; i < 14; ++i)
		{
			mCardRoll[i] = nFirst;
			// Unity's integer Random.Range excludes its upper bound, so this picks indices 0 to
			// m_RollCntIdx - 2; a count of 10 gives 0..8.
			int Index = UnityEngine.Random.Range(0, RouletteIconEffect.m_RollCntIdx - 1);
			nFirst = RouletteIconEffect.m_RollIndex[Index];
		}

		for(int i = 0; i < 4; ++i)
		{
			int nCardNum = mCardRoll[i];

			if (!bNewIconUse )
			{
                SlotItem slotItem = mSlotItem[i].gameObject.GetComponent<SlotItem>();
                slotItem.ChangeCardImage(nCardNum);

                IconBonus iconBonus = mBonus[i].gameObject.GetComponent<IconBonus>();
                iconBonus.ChangeCardImage(nCardNum);

                IconScatter iconScatter = mScatter[i].gameObject.GetComponent<IconScatter>();
                iconScatter.ChangeCardImage(nCardNum);

                IconWild iconWild = mWild[i].gameObject.GetComponent<IconWild>();
                iconWild.ChangeCardImage(nCardNum);

                IconJackpot iconJackpot = mJackpot[i].gameObject.GetComponent<IconJackpot>();
                iconJackpot.ChangeCardImage(nCardNum);
			}
			else
			{
                mNewSlotIcon[i].GetComponent<RouletteSlot>().SetCardSetting(nCardNum);
			}
		}

    }

    /// <summary>
    /// Returns icon 1 of whichever icon set is active.
    /// </summary>
    public GameObject GetStageIcon()
    {
        if (bNewIconUse)
        {
            return mNewSlotIcon[1];
        }
        else
        {
            return mSlotItem[1].gameObject;
        }
    }

    /// <summary>
    /// arCardKind must hold at least min(nUseCount, 40) entries. Positions past nUseCount are set
    /// to 0 in both copies of the strip.
    /// </summary>
    public void SetCardRoll(int nUseCount, int[] arCardKind, int nTurnWildIndex)
    {
        mCardUseCount = nUseCount;
		for (int i = 0; i < 40; ++i)
		{
			if (i < nUseCount)
			{
				mCardRoll[i] = arCardKind[i];

				// Card 15 is replaced only when turn-wild is on and the index is positive; with an
				// index of 18, every 15 in the input is stored as 18.
				if (bTurnWildUse && mCardRoll[i] == 15 && nTurnWildIndex > 0)
					mCardRoll[i] = nTurnWildIndex;

				mSaveCardRoll[i] = mCardRoll[i];
			}
			else
			{
				mCardRoll[i] = 0;
				mSaveCardRoll[i] = 0;
			}
		}
    }
	

    /// <summary>
    /// While armed, jumps straight to the full-speed spin on profile 2 and restarts the timer.
    /// Later calls do nothing until StageClear or ReSetNowTime arms it again.
    /// </summary>
    public void RotParticleAddTime()
    {
        if (mRotParticleFirst)
        {
            mRotParticleFirst = false;
            mIndex = 2;
            mState = 2;
            mNowTime = 0;
        }
    }

    /// <summary>
    /// Acts only on its first call after StageClear. It arms the flag again and calls
    /// RotParticleAddTime, so the switch to profile 2 happens even if RotParticleAddTime already
    /// ran this round.
    /// </summary>
    public void ReSetNowTime()
    {
        if (mNormalRotFirst)
        {
            mNormalRotFirst = false;
            mRotParticleFirst = true;
            RotParticleAddTime();
        }
    }

    /// <summary>
    /// Restarts the timer that FastRoll and DownRoll share.
    /// </summary>
    public void SetNowTimeToZero()
    {
        mNowTime = 0;
    }
    // 슬롯머신 이펙트를 표현하기 위한 변수 입니다. 찾으려는 당첨카드 3개를 셋팅합니다.
	public int[] mCurCardNum;
    /// <summary>
    /// Slot 3 is set to -1. FindRoll reads only slots 0 to 2, placing slot 0 lowest.
    /// </summary>
    public void SetCurCardNum(int nFirstCard, int nSecondCard, int nThirdCard)
    {
        mCurCardNum[0] = nFirstCard;
        mCurCardNum[1] = nSecondCard;
        mCurCardNum[2] = nThirdCard;
        mCurCardNum[3] = -1;
    }

    public void SetCardSetting(bool bSet)
    {
        mCardSetting = bSet;
    }

	/// <summary>
	/// nNum is a row (0..2) mapped to an icon through mFindIconPos, which only the new-icon branch
	/// of FindRoll fills.
	/// </summary>
	public void RealLineEffect(int nNum, bool bPlay)
	{
		mNewSlotIcon[mFindIconPos[nNum]].GetComponent<RouletteSlot>().RealLineEffect(bPlay);
	}

    /// <summary>
    /// ChangeColor and SetCardAni use the same row lookup: nNum 0 uses height 0, 2 uses mIcon3SizeY
    /// and any other value uses mIcon2SizeY. The icon whose y lies within 5 units of that height is
    /// chosen, and if several do, the highest index wins. An nNum of 3 or more, or no icon in
    /// range, changes nothing.
    /// </summary>
    public void NewIconChangeColor( int nNum, float Alpha )
    {
        int nValue = -1;
        float fIconY = 0.0f;

        if ( nNum == 2)
        {
            fIconY = mIcon3SizeY;
        }
        else if (nNum == 0)
        {
            fIconY = mIcon1SizeY;
        }
        else
        {
            fIconY = mIcon2SizeY;
        }

        for( int i=0;i<4;++i)
        {
            Vector3 Icon = mNewSlotIcon[i].transform.localPosition;

            if (Icon.y - 5.0f <= fIconY && Icon.y + 5.0f >= fIconY)
            {
                nValue = i;
            }
        }

        if (nNum >= 3)
            return;

        if (nValue == -1)
            return;

        mNewSlotIcon[nValue].GetComponent<RouletteSlot>().ChangeColor( Alpha );
    }

    /// <summary>
    /// Tints the legacy icon in row nNum and the overlay that matches the card expected in that
    /// row. It searches mSlotItem whatever bNewIconUse is.
    /// </summary>
    public void ChangeColor(int nNum, Color ncolor, bool bShowEffect = true)
    {
        int nValue = -1;
        float fIconY = 0.0f;

        if (nNum == 2)
        {
            fIconY = mIcon3SizeY;
        }
        else if (nNum == 0)
        {
            fIconY = mIcon1SizeY;
        }
        else
        {
            fIconY = mIcon2SizeY;
        }
		
        for (int i = 0; i < 4; ++i)
        {
            Vector3 Icon = mSlotItem[i].transform.localPosition;

            if (Icon.y - 5.0f <= fIconY && Icon.y + 5.0f >= fIconY)
            {
                nValue = i;
            }
        }

        if (nNum >= 3)
            return;

        if (nValue == -1)
            return;
        
        mSlotItem[nValue].color = ncolor;
        
		// A white tint on a card of 7 or more also turns on that icon's effect overlay and copies
		// the icon's card image into it, unless bShowEffect is false.
		if (ncolor == Color.white && mCurCardNum[nNum] >= 7 && bShowEffect)
        {
			mSlotEffect[nValue].SetActive(true);
			mSlotEffect[nValue].GetComponent<SlotItem>().ChangeCardImage(mSlotItem[nValue].GetComponent<SlotItem>().GetCardNum());
        }

        if (mCurCardNum != null)
        {
            // The overlay to tint follows the card expected in mCurCardNum: 12 tints the jackpot,
            // 13 the scatter (legacy set only, after stopping its alpha animation), 14 the bonus
            // and 15 the wild.
            if (mCurCardNum[nNum] == 12)
            {
                IconJackpot iconJackpot = mJackpot[nValue].gameObject.GetComponent<IconJackpot>();
                iconJackpot.mJackpot.color = ncolor;
            }
            else if (mCurCardNum[nNum] == 13 && !bNewIconUse)
            {
                IconScatter iconScatter = mScatter[nValue].gameObject.GetComponent<IconScatter>();
                iconScatter.mScatter.GetComponent<ColorAlphaChange>().StopAniPlay();
                iconScatter.mScatter.color = ncolor;
            }
            else if (mCurCardNum[nNum] == 14)
            {
                IconBonus iconBonus = mBonus[nValue].gameObject.GetComponent<IconBonus>();
                iconBonus.mBonus.color = ncolor;
            }
            else if (mCurCardNum[nNum] == 15)
            {
                IconWild iconWild = mWild[nValue].gameObject.GetComponent<IconWild>();
                iconWild.mWild.color = ncolor;
            }
        }
    }

    /// <summary>
    /// Starts or stops the animation of the overlay that matches the row's expected card (13, 14,
    /// 15 or 12); other cards change nothing. It searches mSlotItem whatever bNewIconUse is.
    /// </summary>
    public void SetCardAni(int nNum, bool bTrue)
    {
        int nValue = -1;
        float fIconY = 0.0f;

        if (nNum == 2)
        {
            fIconY = mIcon3SizeY;
        }
        else if (nNum == 0)
        {
            fIconY = mIcon1SizeY;
        }
        else
        {
            fIconY = mIcon2SizeY;
        }

        for (int i = 0; i < 4; ++i)
        {
            Vector3 Icon = mSlotItem[i].transform.localPosition;

            if (Icon.y - 5.0f <= fIconY && Icon.y + 5.0f >= fIconY)
            {
                nValue = i;
            }
        }

        if (nNum >= 3)
            return;

        if (nValue == -1)
            return;

        if (mCurCardNum[nNum] == 13)
        {
            IconScatter iconScatter = mScatter[nValue].gameObject.GetComponent<IconScatter>();
            if (bTrue)
            {
                iconScatter.AniPlay();
            }
            else
            {
                iconScatter.StopAniPlay();
            }
        }
        else if (mCurCardNum[nNum] == 14)
        {
            IconBonus iconBonus = mBonus[nValue].gameObject.GetComponent<IconBonus>();
            if (bTrue)
            {
                iconBonus.AniPlay();
            }
            else
            {
                iconBonus.StopAniPlay();
            }
        }
        else if (mCurCardNum[nNum] == 15)
        {
            IconWild iconWild = mWild[nValue].gameObject.GetComponent<IconWild>();
            if (bTrue)
            {
                iconWild.AniPlay();
            }
            else
            {
                iconWild.StopAniPlay();
            }
        }
        else if (mCurCardNum[nNum] == 12)
        {
            IconJackpot iconJackpot = mJackpot[nValue].gameObject.GetComponent<IconJackpot>();
            if (bTrue)
            {
                iconJackpot.AniPlay();
            }
            else
            {
                iconJackpot.StopAniPlay();
            }
        }

    }

    /// <summary>
    /// Does nothing while the new icon set is in use.
    /// </summary>
    public void ShowSlotEffect(bool bshow)
    {
        if (!bNewIconUse)
        {
            for (int i = 0; i < 4; i++)
            {
                mSlotEffect[i].SetActive(bshow);
            }
        }
    }

    public void SetFrameEffect(bool bEffect)
    {
        mFrameEffect = bEffect;
    }

    public bool GetFrameEffect()
    {
        return mFrameEffect;
    }


    public int GetSlotSpeedIndex()
    {
        return mIndex;
    }

    /// <summary>
    /// Values of 1 or more are stored as exactly 1; lower values, negatives included, are used as
    /// given.
    /// </summary>
    public void ChangeIconAlpha(float fValue)
    {
        Color c;

        if (fValue < 1.0f)
        {
            for (int i = 0; i < 4; ++i)
            {
                c = mSlotItem[i].color;
                c.a = fValue;
                mSlotItem[i].color = c;
            }
        }
        else
        {
            for (int i = 0; i < 4; ++i)
            {
                c = mSlotItem[i].color;
                c.a = 1.0f;
                mSlotItem[i].color = c;
            }
        }
    }

	/// <summary>
	/// nPos 0 gives "SlotItem_1".
	/// </summary>
	private void FindChildName(int nPos, ref string nChildName)
	{
		nChildName = "SlotItem_"+(nPos+1);
	}

    #endregion
    #region State
    /// <summary>
    /// Starts only from state 0 or 7; in any other state it still hides this reel's stop effect and
    /// slot effects. After a stop (state 5), StageClear or RollItemState must set 0 or 7 before
    /// this call starts the reel again.
    /// </summary>
    public void StartRoll()
	{
		if (mState == 0 || mState == 7)
		{
			mNowCardSpeed = mArBaseUpSpeed;
			mState = 1;
		}
		// The stop-effect list is indexed by mRollIndex - 1; an empty list or a null entry is only
		// logged.
		if (roulettePanel.mStopRollEffect.Length > 0 && roulettePanel.mStopRollEffect[mRollIndex - 1] != null)
		{
			roulettePanel.mStopRollEffect[mRollIndex - 1].SetActive(false);
		}
		else
		{
			BriredorDebug.Log(mRollIndex + "roulettePanel is null.");
		}
        ShowSlotEffect(false);
	}
	
	/// <summary>
	/// The timer is not cleared when DownRoll hands over, and FindRoll does not read it.
	/// </summary>
	public void DownRoll()
	{
        mNowTime += Time.deltaTime;

        if (mArDownTime[mIndex] <= mNowTime)
        {
            mState = 4;
            return;
        }

        // The speed changes by the per-update value and is clamped from below; starting at 20 with
        // -0.5 and a minimum of 5, it reaches 5 after 30 frames and stays there.
        mNowCardSpeed += mArDonwPerUpdateSpeed[mIndex];
        if (mNowCardSpeed <= mArMinimumSpeed[mIndex])
        {
            mNowCardSpeed = mArMinimumSpeed[mIndex];
        }
		RollingCard ();
	}

    /// <summary>
    /// Drops the reel after UpRoll. The step grows by mArUpPerUpdateSpeed and is subtracted from
    /// mNowUpPos until the offset reaches -mArMaxUpPos or the step reaches mArBaseUpSpeed; then
    /// both are reset and FastRoll takes over.
    /// </summary>
    public void UpDownRoll()
    {
		Debug.Log("Enter UpDown Roll");
		if (-mArMaxUpPos >= mNowUpPos)
		{
			Debug.Log("Go to FastRoll()");
			mNowUpPos = 0;
			mAcceleration = mArBaseUpSpeed;
			mState = 2;
			return;
        }
        else
		{
			if (mAcceleration >= mArBaseUpSpeed)
			{
				Debug.Log("Acceleration has been over ArBaseUpSpeed. Go To FastRoll()");
				mNowUpPos = 0;
				mAcceleration = mArBaseUpSpeed;
				mState = 2;
                return;
            }
			else
			{
				mAcceleration += mArUpPerUpdateSpeed;
				mNowUpPos -= mAcceleration;
			}
		}
        Debug.Log("UpDownRoll Setting");
		if (!bNewIconUse)
		{
			int cardNum = 0;
			float fValue = 0.0f;

			for (int i = 0; i < 4; ++i)
			{
				SlotItem slotItem = mSlotItem[i].gameObject.GetComponent<SlotItem>();
				Vector3 pos = mSlotItem[i].transform.localPosition;
				// mNowUpPos starts from the value UpRoll left, so icons keep moving up while it is
				// positive and move down only once it turns negative.
				pos.y += mNowUpPos;

				IconBonus iconBonus = mBonus[i].gameObject.GetComponent<IconBonus>();
				IconScatter iconScatter = mScatter[i].gameObject.GetComponent<IconScatter>();
				IconWild iconWild = mWild[i].gameObject.GetComponent<IconWild>();
				IconJackpot iconJackpot = mJackpot[i].gameObject.GetComponent<IconJackpot>();

				// Moving up, an icon that passes the top height re-enters below row 0 at (y -
				// mIcon4SizeY) - mIcon2SizeY and takes the previous strip card; with heights 100
				// and 300, a y of 310 becomes -90.
				if (pos.y > mIcon4SizeY)
				{
					fValue = pos.y - mIcon4SizeY;
                    pos.y = fValue - mIcon2SizeY;

                    mNowCardPos--;
					
					// Wraps backwards to the last used card, so 0 becomes mCardUseCount - 1.
					if(mNowCardPos < 0)
					{
						mNowCardPos = mCardUseCount-1;
					}

					cardNum = mCardRoll[mNowCardPos];

					slotItem.ChangeCardImage(cardNum);
					iconBonus.ChangeCardImage(cardNum);
					iconScatter.ChangeCardImage(cardNum);
					iconWild.ChangeCardImage(cardNum);
					iconJackpot.ChangeCardImage(cardNum);
				}
                mSlotItem[i].transform.localPosition = pos;
                mBonus[i].transform.localPosition = pos;
                mScatter[i].transform.localPosition = pos;
                mWild[i].transform.localPosition = pos;
                mJackpot[i].transform.localPosition = pos;
            }
		}
		else
		{
			int cardNum = 0;
			float fValue = 0.0f;

			for (int i = 0; i < 4; ++i)
			{
				Vector3 pos = mNewSlotIcon[i].transform.localPosition;
				pos.y += mNowUpPos;

				if (pos.y > mIcon4SizeY)
				{
					fValue = pos.y - mIcon4SizeY;
					pos.y = fValue - mIcon2SizeY;

					mNowCardPos--;
					if (mNowCardPos < 0)
					{
						mNowCardPos = mCardUseCount - 1;
                    }
					cardNum = mCardRoll[mNowCardPos];
					mNewSlotIcon[i].GetComponent<RouletteSlot>().SetCardSetting(cardNum);
				}

				mNewSlotIcon[i].transform.localPosition = pos;

			}
		}
    }
	/// <summary>
	/// 롤러가 돌아가게 만들기
	/// </summary>
	public void UpRoll()
	{
		// Lifts the reel before the spin. The step shrinks by mArUpPerUpdateSpeed and is added to
		// mNowUpPos until the offset reaches mArMaxUpPos or the step runs out; then state 8 takes
		// over with a zero step.
		Debug.Log("Enter UpRoll()");
		ShowSlotEffect(false);
		if (mArMaxUpPos <= mNowUpPos)
		{
			Debug.Log("Go To UpDownRoll()");
			mAcceleration = 0;
			mState = 8;
			return;
        }
        else
		{
			if (mAcceleration <= 0.0f)
			{
				Debug.Log("Acceleration has been under 0 circumstance. Go To UpDonwRoll()");
				mAcceleration = 0;
				mState = 8;
                return;
            }
            else
			{
				mAcceleration -= mArUpPerUpdateSpeed;
				mNowUpPos += mAcceleration;
			} 
		}
		Debug.Log("UpRoll pos Setting");
		if (!bNewIconUse)
		{
			int cardNum = 0;
			float fValue = 0.0f;

            for (int i = 0; i < 4; ++i)
            {
                SlotItem slotItem = mSlotItem[i].gameObject.GetComponent<SlotItem>();
                Vector3 pos = mSlotItem[i].transform.localPosition;
                // Each frame adds the whole accumulated offset, not the step. With a base of 3 and
                // a step of 0.1, the offsets 2.9, 5.7 and 8.4 move an icon 17 units over three
                // frames, and the fourth frame sees 8.4 ≥ 6 and switches to state 8.
                pos.y += mNowUpPos;

                IconBonus iconBonus = mBonus[i].gameObject.GetComponent<IconBonus>();
                IconScatter iconScatter = mScatter[i].gameObject.GetComponent<IconScatter>();
                IconWild iconWild = mWild[i].gameObject.GetComponent<IconWild>();
                IconJackpot iconJackpot = mJackpot[i].gameObject.GetComponent<IconJackpot>();

                if (pos.y > mIcon4SizeY)
                {
                    fValue = pos.y - mIcon4SizeY;
                    pos.y = fValue - mIcon2SizeY;

                    mNowCardPos--;
                    if (mNowCardPos < 0)
                    {
                        mNowCardPos = mCardUseCount - 1;
                    }

                    cardNum = mCardRoll[mNowCardPos];

                    slotItem.ChangeCardImage(cardNum);
                    iconBonus.ChangeCardImage(cardNum);
                    iconScatter.ChangeCardImage(cardNum);
                    iconWild.ChangeCardImage(cardNum);
                    iconJackpot.ChangeCardImage(cardNum);
                }

                mSlotItem[i].transform.localPosition = pos;
                mBonus[i].transform.localPosition = pos;
                mScatter[i].transform.localPosition = pos;
                mWild[i].transform.localPosition = pos;
                mJackpot[i].transform.localPosition = pos;

            }
		}
		else
		{
			int cardNum = 0;
			float fValue = 0.0f;

			for (int i = 0; i < 4; ++i)
			{
				Vector3 pos = mNewSlotIcon[i].transform.localPosition;
				pos.y += mNowUpPos;

				if (pos.y > mIcon4SizeY)
				{
					fValue = pos.y - mIcon4SizeY;
					pos.y = fValue - mIcon2SizeY;

					mNowCardPos--;
					if (mNowCardPos < 0)
					{
						mNowCardPos = mCardUseCount - 1;
                    }

					cardNum = mCardRoll[mNowCardPos];
					mNewSlotIcon[i].GetComponent<RouletteSlot>().SetCardSetting(cardNum);
				}

				mNewSlotIcon[i].transform.localPosition = pos;
			}
		}
    }

    /// <summary>
    /// Spins at mArMaxDownSpeed until the profile's time has passed and SetCardSetting(true) has
    /// been called; without that call it keeps spinning past the time. The timer restarts for
    /// DownRoll, and no move happens on the frame that switches.
    /// </summary>
    public void FastRoll()
    {
		mNowTime += Time.deltaTime;
		if (mArMaxFastTime[mIndex] <= mNowTime && mCardSetting)
		{
			mNowTime = 0;
			mState = 3;
			return;
		}
		mNowCardSpeed = mArMaxDownSpeed[mIndex];						//떨어지는 중

		RollingCard();

    }

    /// <summary>
    /// Keeps the reel running while loading the targets. The first three icons that wrap in at the
    /// top after a restart get mCurCardNum[0], [1] and [2] with card indices 0, 1 and 2, so they
    /// stack with [0] lowest; later wraps take strip cards and index -1.
    /// </summary>
    public void FindRoll()
    {
		// The slowdown applies only when the speed is zero or below; otherwise the speed left by
		// DownRoll is kept.
		if (mNowCardSpeed <= 0)
		{
			mNowCardSpeed += mArDonwPerUpdateSpeed[mIndex];
			if (mNowCardSpeed <= mArMinimumSpeed[mIndex])
			{
				mNowCardSpeed = mArMinimumSpeed[mIndex];
			}
		}

		if (!bNewIconUse)
		{
			int cardNum = 0;
			float fValue = 0.0f;
			Vector3 pos;
			
			int i4FindRollCounts = 0;

			// After more than four wraps without a stop, the search starts again.
			if (mFindCard > 4)
			{
				mFindCard = 0;
				mFirstCardIndex = -1;
			}
			
			for (int i = 0; i < 4; ++i)
			{
				SlotItem slotItem = mSlotItem[i].gameObject.GetComponent<SlotItem>();
				pos = mSlotItem[i].transform.localPosition;
				pos.y -= mNowCardSpeed;

				IconBonus iconBonus = mBonus[i].gameObject.GetComponent<IconBonus>();
				IconScatter iconScatter = mScatter[i].gameObject.GetComponent<IconScatter>();
				IconWild iconWild = mWild[i].gameObject.GetComponent<IconWild>();
				IconJackpot iconJackpot = mJackpot[i].gameObject.GetComponent<IconJackpot>();

				if (pos.y <= -mIcon2SizeY)
				{
					fValue = pos.y + mIcon2SizeY;
					pos.y = mIcon4SizeY + fValue;

					mNowCardPos++;
					if (mNowCardPos >= mCardUseCount)
					{
						mNowCardPos -= mCardUseCount;
					}

					if (mFindCard < 3)
					{
						cardNum = mCurCardNum[mFindCard];

						if (mFirstCardIndex < 0)
						{
							mFirstCardIndex = i;
						}
						slotItem.SetCardIndex(mFindCard);
					}
					else
					{
						cardNum = mCardRoll[mNowCardPos];
						slotItem.SetCardIndex(-1);
						// If the icon holding the first target wraps again, it has left the reel,
						// so the search restarts.
						if (mFirstCardIndex == i)
						{
							mFindCard = 0;
							mFirstCardIndex = -1;
						}
					}

					slotItem.ChangeCardImage(cardNum);
					iconBonus.ChangeCardImage(cardNum);
					iconScatter.ChangeCardImage(cardNum);
					iconWild.ChangeCardImage(cardNum);
					iconJackpot.ChangeCardImage(cardNum);

					mFindCard++;
				}

				mSlotItem[i].transform.localPosition = pos;
				mBonus[i].transform.localPosition = pos;
				mScatter[i].transform.localPosition = pos;
				mWild[i].transform.localPosition = pos;
				mJackpot[i].transform.localPosition = pos;
		    }

			// Checked once all three targets are placed and the first of them has come down to row
			// 0 or below.
			if (mFirstCardIndex >= 0 && mFindCard >= 3)
			{
				if (mSlotItem[mFirstCardIndex].gameObject.GetComponent<SlotItem>().transform.localPosition.y <= 0)
				{
					// Targets are placed mDownPos below their final heights. Strip icons go to
					// mIcon4SizeY - mDownPos, and a target counts only if it lies in its row band
					// and shows the expected card; for example, card 1 between 0 and mIcon2SizeY
					// goes to mIcon2SizeY - mDownPos.
					Vector3[] Item_pos = new Vector3[4];

					for (int i = 0; i < 4; ++i)
					{
						SlotItem slotItem = mSlotItem[i].gameObject.GetComponent<SlotItem>();
						Item_pos[i] = mSlotItem[i].transform.localPosition;
						
						IconBonus iconBonus = mBonus[i].gameObject.GetComponent<IconBonus>();
						IconScatter iconScatter = mScatter[i].gameObject.GetComponent<IconScatter>();
						IconWild iconWild =mWild[i].gameObject.GetComponent<IconWild>();
						IconJackpot iconJackpot = mJackpot[i].gameObject.GetComponent<IconJackpot>();

						if (slotItem.GetCardIndex() == -1)
						{
							Item_pos[i].y = mIcon4SizeY - mDownPos;
						}
						else if (Item_pos[i].y >= -mIcon2SizeY && Item_pos[i].y <= 0.0f
							&& slotItem.GetCardNum() == mCurCardNum[0])
						{
							Item_pos[i].y = -mDownPos;
							i4FindRollCounts++;
						}
						else if (Item_pos[i].y >= 0f && Item_pos[i].y <= mIcon2SizeY
							&& slotItem.GetCardNum() == mCurCardNum[1])
						{
							Item_pos[i].y = mIcon2SizeY - mDownPos;
							i4FindRollCounts++;

						}
						else if (Item_pos[i].y >= mIcon2SizeY && Item_pos[i].y <= mIcon3SizeY
							&& slotItem.GetCardNum() == mCurCardNum[2])
						{
							Item_pos[i].y = mIcon3SizeY - mDownPos;
							i4FindRollCounts++;
						}

						// The stop effect is shown at this point whether or not the targets
						// matched.
						if (roulettePanel.mStopRollEffect.Length > 0 && roulettePanel.mStopRollEffect[mRollIndex - 1] != null)
						{
							roulettePanel.mStopRollEffect[mRollIndex - 1].SetActive(true);
						}
						else
						{
							BriredorDebug.Log(mRollIndex + "roulettePanel is null");
						}

						// With three matches, every icon jumps to its target and StopRollAni takes
						// over. With fewer, the counters are cleared so that the next wraps
						// restart the search.
						if (i4FindRollCounts <= 2)
						{
							mFindCard = 0;
							mFirstCardIndex = -1;
						}
						else
						{
							for (int j = 0; j < 4; ++j)
							{
								mSlotItem[j].transform.localPosition = Item_pos[j];
								mBonus[j].transform.localPosition = Item_pos[j];
								mScatter[j].transform.localPosition = Item_pos[j];
								mWild[j].transform.localPosition = Item_pos[j];
								mJackpot[j].transform.localPosition = Item_pos[j];
							}
							mState = 9;
						}
					}
				}
			}
		}
		else
		{
			int cardNum = 0;
			float fValue = 0.0f;
			Vector3 pos;
			
			int i4FindRollCounts = 0;

			if (mFindCard > 4)
			{
				mFindCard = 0;
				mFirstCardIndex = -1;
			}

            for (int i = 0; i < 4; ++i)
            {
                pos = mNewSlotIcon[i].transform.localPosition;
                pos.y -= mNowCardSpeed;
                if (pos.y <= -mIcon2SizeY)
                {
                    fValue = pos.y + mIcon2SizeY;
                    pos.y = mIcon4SizeY + fValue;

                    mNowCardPos++;
                    if (mNowCardPos >= mCardUseCount)
                    {
                        mNowCardPos -= mCardUseCount;
                    }

                    if (mFindCard < 3)
                    {
                        cardNum = mCurCardNum[mFindCard];

                        if (mFirstCardIndex < 0)
                        {
                            mFirstCardIndex = i;
                        }
                        mNewSlotIcon[i].GetComponent<RouletteSlot>().SetCardIndex(mFindCard);
                    }
                    else
                    {
                        cardNum = mCardRoll[mNowCardPos];
                        mNewSlotIcon[i].GetComponent<RouletteSlot>().SetCardIndex(-1);

                        if (mFirstCardIndex == i)
                        {
                            mFindCard = 0;
                            mFirstCardIndex = -1;
                        }
                    }

                    mNewSlotIcon[i].GetComponent<RouletteSlot>().SetCardSetting(cardNum);
                    mFindCard++;
                }

                mNewSlotIcon[i].transform.localPosition = pos;
            }

			if (mFirstCardIndex >= 0 && mFindCard >= 3)
			{
				if (mNewSlotIcon[mFirstCardIndex].transform.localPosition.y <= 0)
				{
					Vector3[] mPos;
					mPos = new Vector3[4];
					for (int i = 0; i < 4; ++i)
					{
						mPos[i] = mNewSlotIcon[i].transform.localPosition;

						if (mNewSlotIcon[i].GetComponent<RouletteSlot>().GetCardIndex() == -1)
						{
							mPos[i].y = mIcon4SizeY - mDownPos;
						}
						else if (mPos[i].y >= -mIcon2SizeY && mPos[i].y <= 0.0f
							&& mNewSlotIcon[i].GetComponent<RouletteSlot>().GetCardNum() == mCurCardNum[0])
						{
							// Row-to-icon map read later by RealLineEffect.
							mFindIconPos[0] = i;
							mPos[i].y = -mDownPos;
            				i4FindRollCounts++;
						}
						else if (mPos[i].y >= 0f && mPos[i].y <= mIcon2SizeY
							&& mNewSlotIcon[i].GetComponent<RouletteSlot>().GetCardNum() == mCurCardNum[1])
						{
							mFindIconPos[1] = i;
						    mPos[i].y = mIcon2SizeY - mDownPos;
            				i4FindRollCounts++;
						}
						else if (mPos[i].y >= mIcon2SizeY && mPos[i].y <= mIcon3SizeY
							&& mNewSlotIcon[i].GetComponent<RouletteSlot>().GetCardNum() == mCurCardNum[2])
						{
							mFindIconPos[2] = i;
							mPos[i].y = mIcon3SizeY - mDownPos;
            				i4FindRollCounts++;
						}
						
						if (roulettePanel.mStopRollEffect.Length > 0 && roulettePanel.mStopRollEffect[mRollIndex - 1] != null)
						{
							roulettePanel.mStopRollEffect[mRollIndex - 1].SetActive(true);
						}

						if (i4FindRollCounts <= 2)
						{
							mFindCard = 0;
							mFirstCardIndex = -1;
						}
						else
						{
							for (int j = 0; j < 4; ++j)
							{
								mNewSlotIcon[j].transform.localPosition = mPos[j];
							}

							mState = 9;
						}
					}
				}
			}
		}
    }

    /// <summary>
    /// Raises every icon by mDownPosValue per frame and adds the same amount to mNowUpPos, which is
    /// 0 after UpDownRoll, until the offset reaches mDownPos. With 30 and 6 the icons are raised
    /// five times, and the next frame snaps them to exact rows and sets state 5. The total raise is
    /// the first multiple of mDownPosValue at or above mDownPos.
    /// </summary>
    public void StopRollAni()
    {
        if (!bNewIconUse)
        {
            if (mDownPos <= mNowUpPos)
            {
                Vector3[] pos = new Vector3[4];
                for (int i = 0; i < 4; ++i)
                {
                    var slotItem = mSlotItem[i].gameObject.GetComponent<SlotItem>();
                    pos[i] = mSlotItem[i].transform.localPosition;
                    SlotItem slotitem_effect = mSlotEffect[i].gameObject.GetComponent<SlotItem>();
                    // The snap bands are literal numbers, not derived from the mIcon*SizeY
                    // heights. Strip icons go to the top height, and targets showing their
                    // expected card go to row 0, 1 or 2; an icon that matches no case keeps its
                    // position.
                    if (slotItem.GetCardIndex() == -1)
                    {
                        pos[i].y = mIcon4SizeY;
                    }
                    else if (pos[i].y >= -62.0f && pos[i].y <= 62f
                        && slotItem.GetCardNum() == mCurCardNum[0])
                    {
                        pos[i].y = mIcon1SizeY;
                    }
                    else if (pos[i].y > 63.0f && pos[i].y <= 198f
                        && slotItem.GetCardNum() == mCurCardNum[1])
                    {
                        pos[i].y = mIcon2SizeY;
                    }
                    else if (pos[i].y > 199f && pos[i].y <= 334f
                        && slotItem.GetCardNum() == mCurCardNum[2])
                    {
                        pos[i].y = mIcon3SizeY;
                    }

                    mSlotItem[i].transform.localPosition = pos[i];
                    slotitem_effect.ChangeCardImage(slotItem.GetCardNum());
                    mSlotEffect[i].transform.localPosition = pos[i];
                    mBonus[i].transform.localPosition = pos[i];
                    mScatter[i].transform.localPosition = pos[i];
                    mWild[i].transform.localPosition = pos[i];
                    mJackpot[i].transform.localPosition = pos[i];
                }
                mState = 5;
            }
            else
            {
                mNowUpPos += mDownPosValue;
				Vector3 pos;

                for (int i = 0; i < 4; ++i)
                {
					SlotItem slotItem = mSlotItem[i].gameObject.GetComponent<SlotItem>();
					pos = mSlotItem[i].transform.localPosition;
					pos.y += mDownPosValue;
                    SlotItem slotitem_effect = mSlotEffect[i].gameObject.GetComponent<SlotItem>();

                    mSlotItem[i].transform.localPosition = pos;
                    mSlotEffect[i].transform.localPosition = pos;
                    mBonus[i].transform.localPosition = pos;
                    mScatter[i].transform.localPosition = pos;
                    mWild[i].transform.localPosition = pos;
                    mJackpot[i].transform.localPosition = pos;
                    slotitem_effect.ChangeCardImage(slotItem.GetCardNum());
                }
            }
        }
        else
        {
            if (mDownPos <= mNowUpPos)
            {
                Vector3[] pos = new Vector3[4];

                for (int i = 0; i < 4; ++i)
                {
                    pos[i] = mNewSlotIcon[i].transform.localPosition;
                    if (mNewSlotIcon[i].GetComponent<RouletteSlot>().GetCardIndex() == -1)
                    {
                        pos[i].y = mIcon4SizeY;
                    }
                    else if (pos[i].y >= -62.0f && pos[i].y <= 62.0f
                        && mNewSlotIcon[i].GetComponent<RouletteSlot>().GetCardNum() == mCurCardNum[0])
                    {
                        pos[i].y = mIcon1SizeY;
                    }
                    else if (pos[i].y > 63.0f && pos[i].y <= 198.0f
                        && mNewSlotIcon[i].GetComponent<RouletteSlot>().GetCardNum() == mCurCardNum[1])
                    {
                        pos[i].y = mIcon2SizeY;
                    }
                    else if (pos[i].y > 199f && pos[i].y <= 334f
                        && mNewSlotIcon[i].GetComponent<RouletteSlot>().GetCardNum() == mCurCardNum[2])
                    {
                        pos[i].y = mIcon3SizeY;
                    }
                    mNewSlotIcon[i].transform.localPosition = pos[i];
                }

                mState = 5;
            }
            else
            {
                mNowUpPos += mDownPosValue;

                for (int i = 0; i < 4; ++i)
                {
					Vector3 pos = mNewSlotIcon[i].transform.localPosition;
					pos.y += mDownPosValue;

                    mNewSlotIcon[i].transform.localPosition = pos;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Moves every icon of the active set down by mNowCardSpeed. An icon that reaches -mIcon2SizeY
    /// re-enters at the top, keeping its overshoot, and takes the next strip card; with heights 100
    /// and 300 and a speed of 10, a y of -95 becomes -105 and then 300 - 5 = 295.
    /// </summary>
    private void RollingCard()
	{
		if (!bNewIconUse)
		{
			int cardNum = 0;
			float fValue = 0.0f;
			for (int i = 0; i < 4; ++i)
			{
				SlotItem slotItem = mSlotItem[i].gameObject.GetComponent<SlotItem>();
				IconBonus iconBonus = mBonus[i].gameObject.GetComponent<IconBonus>();
				IconScatter iconScatter = mScatter[i].gameObject.GetComponent<IconScatter>();
				IconWild iconWild = mWild[i].gameObject.GetComponent<IconWild>();
				IconJackpot iconJackpot = mJackpot[i].gameObject.GetComponent<IconJackpot>();
				Vector3 pos = mSlotItem[i].transform.localPosition;

				pos.y -= mNowCardSpeed;

				if (pos.y <= -mIcon2SizeY)
				{
					fValue = pos.y + mIcon2SizeY;
					pos.y = mIcon4SizeY + fValue;

                    mNowCardPos++;
                    // Wraps forward by subtracting the count, so 34 with a count of 34 becomes 0.
                    if (mNowCardPos >= mCardUseCount)
                    {
                        mNowCardPos -= mCardUseCount;
                    }

                    cardNum = mCardRoll[mNowCardPos];
                    
                    slotItem.ChangeCardImage(cardNum);
					iconBonus.ChangeCardImage(cardNum);
					iconScatter.ChangeCardImage(cardNum);
					iconWild.ChangeCardImage(cardNum);
					iconJackpot.ChangeCardImage(cardNum);
				}
                
                mSlotItem[i].transform.localPosition = pos;
				mBonus[i].transform.localPosition = pos;
                mScatter[i].transform.localPosition = pos;
                mWild[i].transform.localPosition = pos;
                mJackpot[i].transform.localPosition = pos;
			}
		}
		else
		{
			int cardNum = 0;
			float fValue = 0.0f;
			for (int i = 0; i < 4; ++i)
			{
				Vector3 pos = mNewSlotIcon[i].transform.localPosition;
				pos.y -= mNowCardSpeed;

				if (pos.y <= -mIcon2SizeY)
				{
					fValue = pos.y + mIcon2SizeY;
					pos.y = mIcon4SizeY + fValue;

					mNowCardPos++;
                    if (mNowCardPos >= mCardUseCount)
					{
                        mNowCardPos -= mCardUseCount;
                    }

					cardNum = mCardRoll[mNowCardPos];
					Debug.Log("nCardNum[" + i + "] : " + cardNum);
					mNewSlotIcon[i].GetComponent<RouletteSlot>().SetCardSetting(cardNum);
				}
				mNewSlotIcon[i].transform.localPosition = pos;
            }
		}
    }

	public void EffectRoll()
	{
	}

	public void AllLineEffect()
	{
	}

	public void LineEffect()
	{
	}
}
