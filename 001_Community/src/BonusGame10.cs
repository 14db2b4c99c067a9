/*
 * Runs a five-button pick bonus round whose outcomes come from server-supplied stage data in pick
 * order, not from which button was touched. A touch handler checks the busy flags, records the
 * button index and calls ProcessGame, which raises mSelect and counts the pick. Update sees
 * mSelect on the next frame and starts StartAni, which plays witch, button and cooker animations,
 * shows the score or a collect marker, and adds to the running total. After the last pick,
 * GameOver blocks input and sends "GameResult" to the controller's bonus script. Initionalize must
 * run first, because StartGame sizes the per-pick arrays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BonusGame10 : MonoBehaviour 
{
    /// <summary>
    /// The values of these enums index the clip-name arrays filled in Initionalize, so each value
    /// must match the position of the wanted clip in its Animation component's clip order.
    /// </summary>
    private enum ButtonAniType
    {
        Default = 0,
        Select = 1,
    }

    private enum WitchFaceAniType
    { 
        Defult = 0,
        Success = 1,
        Collect = 2,
        DefaultFinal = 3,
    }

    private enum CookerAniType
    {
        Default = 0,
        Success = 1,
    }

    private int mState;
    public GameObject[] m_Button;
    public NewDigitalNumber[] m_ButtonScore;
    public GameObject[] m_Collect;

    int 			mPickCount;
    bool			mSelect;
    /// <summary>
    /// Picks made so far; after ProcessGame it is one ahead of the current pick's index into the
    /// per-pick arrays.
    /// </summary>
    int 			mSelectCount;
    /// <summary>
    /// Button touched last, 0 to 4 from the handlers; it indexes m_Button, m_ButtonScore and
    /// m_Collect.
    /// </summary>
    int				mTouchIndex = -1;
    /// <summary>
    /// These per-pick arrays are filled by StartGame and indexed by pick order, so the first touch
    /// always reveals entry 0 whichever button it was.
    /// </summary>
    double[] 		mEarnedScore;
    int[]			mIconIndex;
    bool[]          mHit;
    /// <summary>
    /// Set by ProcessGame and cleared only at the end of StartAni, so no new touch is taken while a
    /// reveal is running.
    /// </summary>
    bool			mWait;
    bool            mGameOver;
    double          mScore;

    public Animation m_WitchFaceAnimation;
    public Animation m_WitchMoveAnimation;
    public Animation m_CookerAnimation;

    public GameObject m_TotalWineNum;

    string[] mButtonAniName ;
    string[] mWitchFaceAniName;
    string[] mWitchMoveAniName;
    string[] mCookerAniName;

    public float m_DelayTimeEffect;
    public float m_DelayTimeScore;

    /// <summary>
    /// Resets counters and visuals for a new round, loads pick data through StartGame and plays the
    /// idle animations.
    /// </summary>
    public void Initionalize() 
    {
        int i = 0;

        BriredorDebug.Log("Bonus Initionalize");

        mPickCount = 0;
        mSelect = false;
        mSelectCount = 0;
        mGameOver = false;
        mWait = false;
        mScore = 0;

        m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(mScore);

        StartGame();

        int j = 0;

        // Button clip names are read from the first button only and reused for every button, so
        // all buttons need clips in the same order.
        Animation ani = m_Button[0].GetComponent<Animation>();

        // The clip-name caches are filled only while null, so later calls reuse the names read on
        // the first call.
        if ( mButtonAniName == null )
        {
            mButtonAniName = new string[ani.GetClipCount()];

            foreach ( AnimationState state in ani ) 
            {
                mButtonAniName[j] = state.name;
                BriredorDebug.Log( ">>>idx]>" + j );
                BriredorDebug.Log( ">>>m_ButtonAniName[idx]>" + mButtonAniName[j] );
                j++;
            }
        }

        if ( mWitchFaceAniName == null )
        {
            j = 0;
            mWitchFaceAniName = new string[m_WitchFaceAnimation.GetClipCount()];

            foreach ( AnimationState state in m_WitchFaceAnimation )
            {
                mWitchFaceAniName[j] = state.name;
                j++;
            }
        }

        if ( mWitchMoveAniName == null )
        {
            j = 0;
            mWitchMoveAniName = new string[m_WitchMoveAnimation.GetClipCount()];
            foreach ( AnimationState state in m_WitchMoveAnimation )
            {
                mWitchMoveAniName[j] = state.name;
                j++;
            }
        }

        if ( mCookerAniName == null )
        {
            j = 0;
            mCookerAniName = new string[m_CookerAnimation.GetClipCount()];
            foreach ( AnimationState state in m_CookerAnimation )
            {
                mCookerAniName[j] = state.name;
                j++;
            }
        }


        i = 0;
        for ( ; i < m_Button.Length; i++ ) 
        {
            m_Button[i].GetComponent<BoxCollider>().enabled = true;
            m_Button[i].GetComponent<UIButton>().SetState( UIButtonColor.State.Normal, true );

            m_Button[i].GetComponent<Animation>().Play( mButtonAniName[(int)ButtonAniType.Default] );
            BriredorDebug.Log( ">>>>>" + mButtonAniName[(int)ButtonAniType.Default] );
            m_ButtonScore[i].DestroyNum();
        }



        i = 0;
        for ( ; i < m_Collect.Length; i++ )
        {
            m_Collect[i].SetActive( false );
        }

        // mSelectCount was reset to 0 above, so this plays the first witch-move clip; StartAni
        // moves on one clip per hit.
        m_WitchMoveAnimation.Play(mWitchMoveAniName[mSelectCount]);
        m_WitchFaceAnimation.Play(mWitchFaceAniName[(int)WitchFaceAniType.Defult]);

        m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(mScore);
    }

    /// <summary>
    /// Touch handlers only raise mSelect; the coroutine is started here and the flag is cleared at
    /// once, so it starts once per pick.
    /// </summary>
    void Update() 
    {
        if (mSelect == true)
        {
            StartCoroutine(StartAni());
            mSelect = false;
        } 
    }

    void StartGame() 
    {
        int i =0;
        // Each stage entry is one pick, so mPickCount is the number of entries in ListStage.
        MiniGamePlayEntity data = BonusGameController.m_BonusData;
        List<StageEntity> games = data.ListStage;
        List<int> mStandardScore = data.ListStandardScore;

        mPickCount = games.Count;
        mEarnedScore = new double[mPickCount];
        mIconIndex = new int[mPickCount];
        mHit = new bool[mPickCount];

        BriredorDebug.Log("m_PickCount >>> " + mPickCount);

        i =0;
        for (; i < mPickCount; i++)
        {
            StageEntity tGames = games[i];

            List<double> mScores = tGames.Scores;
            List<bool> mHits = tGames.Hits;

            // Only the first score and first hit flag of each stage are used.
            mEarnedScore[i] = mScores[0];
            mHit[i] = mHits[0];

            BriredorDebug.Log("m_EarnedScore >>> " + mEarnedScore[i]);

            // A zero score gets mPickCount as its icon index; any other score gets its position in
            // the standard-score list after truncation to int, or -1 if absent (150.7 is looked up
            // as 150).
            if (mEarnedScore[i] == 0 )
            {
                mIconIndex[i] = mPickCount;
            }
            else
            {
                mIconIndex[i] = mStandardScore.IndexOf((int)mEarnedScore[i]);
            }

            BriredorDebug.Log("m_IconIndex >>> " + mIconIndex[i]);
        }

        BriredorDebug.Log("data.EarnedMoney >> " + data.EarnedMoney);
    }

    IEnumerator StartAni() 
    {
        // mSelectCount was already incremented by ProcessGame, so the third pick (count 3) reads
        // per-pick entry 2.
        int index = mSelectCount - 1;
        m_Button[mTouchIndex].GetComponent<BoxCollider>().enabled = false;

        // On a hit the button plays its select clip, then after m_DelayTimeEffect the witch moves
        // to the clip for the new pick count.
        if ( mHit[index] )
        {
            m_Button[mTouchIndex].GetComponent<Animation>().Play( mButtonAniName[(int)ButtonAniType.Select] );
            yield return new WaitForSeconds( m_DelayTimeEffect );
            m_WitchMoveAnimation.Play(mWitchMoveAniName[mSelectCount]);

            // The face clip depends on the controller's play count, while the cooker check below
            // depends on the total number of picks from the data.
            if ( index == BonusGameController.Instance.m_PlayCount - 1 )
            {
                m_WitchFaceAnimation.Play(mWitchFaceAniName[(int)WitchFaceAniType.DefaultFinal]);
            }
            else
            {
                m_WitchFaceAnimation.Play(mWitchFaceAniName[(int)WitchFaceAniType.Success]);
            }

            if ( index == mPickCount - 1 )
            {
                m_CookerAnimation.Play(mCookerAniName[(int)CookerAniType.Success]);
            }
        }
        else
        {
            m_WitchFaceAnimation.Play(mWitchFaceAniName[(int)WitchFaceAniType.Collect]);
        }
        // Counting this wait, a hit waits twice m_DelayTimeEffect before its number appears, a
        // miss waits once.
        yield return new WaitForSeconds(m_DelayTimeEffect);

        if (mHit[index] == true)
        {
            m_ButtonScore[mTouchIndex].InitNumber(mEarnedScore[mSelectCount - 1]);
        }
        else
        {
            m_Collect[mTouchIndex].SetActive(true);
        }

        yield return new WaitForSeconds(m_DelayTimeScore);

        // The earned score is added on a miss as well as on a hit.
        mScore = mScore + mEarnedScore[mSelectCount - 1];
        m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(mScore);

        // After the last pick (count equals mPickCount), GameOver starts after one more
        // m_DelayTimeEffect and waits m_DelayTimeScore before sending the result.
        if (mSelectCount == mPickCount) 
        {
            yield return new WaitForSeconds(m_DelayTimeEffect);
            StartCoroutine(GameOver(m_DelayTimeScore));
        }
        // Cleared last, so touches stay blocked through every wait above.
        mWait = false;
    }

    void ProcessGame() 
    {
        mState = 1;
        mSelect = true;
        mWait = true;
        // The count goes up before StartAni runs, which is why StartAni subtracts one.
        mSelectCount++;
    }

    IEnumerator GameOver(float delay) 
    {
        // Set before the wait, so touches stop as soon as the round ends.
        mGameOver = true;
        yield return new WaitForSeconds(delay);

        BonusGameController.Instance.m_BonusGameScript.SendMessage("GameResult");

    }

    /// <summary>
    /// Each handler is the same except for the index it records; a touch is dropped while a reveal
    /// is running or after the game is over.
    /// </summary>
    public void TouchEvent_Button1() 
    {
        if (mWait == true  || mGameOver == true )
        {
            return;
        }
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame");
        mTouchIndex = 0;
        ProcessGame();
    }

    public void TouchEvent_Button2() 
    {
        if (mWait == true   || mGameOver == true )
        {
            return;
        }
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame");
        mTouchIndex = 1;
        ProcessGame();
    }

    public void TouchEvent_Button3() 
    {
        if (mWait == true   || mGameOver == true )
        {
            return;
        }
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame");
        mTouchIndex = 2;
        ProcessGame();
    }

    public void TouchEvent_Button4() 
    {
        if (mWait == true   || mGameOver == true )
        {
            return;
        }
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame");
        mTouchIndex = 3;
        ProcessGame();
    }

    public void TouchEvent_Button5() 
    {
        if (mWait == true   || mGameOver == true )
        {
            return;
        }
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame");
        mTouchIndex = 4;
        ProcessGame();
    }
}
