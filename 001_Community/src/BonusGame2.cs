/*
 * Runs a twelve-button pick bonus round whose outcomes come from server-supplied stage data in
 * pick order. A touch handler checks mTouchWait and mGameOver, records the button and calls
 * ProcessGame. ProcessGame shows the outcome icon on that button, starts SetTouchAni for the
 * curtain and dancer display, and sets mState to 1 with mSelect raised. FixedUpdate then starts
 * StartAni to reveal the score and update the total. On the next fixed step it checks whether the
 * last pick was made and, if so, starts GameOver. The per-pick icon index chooses the icon child,
 * the dancer and the success or collect branch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BonusGame2 : MonoBehaviour 
{
    private enum ButtonAniType
    {
        Default = 0,
        Select = 1,
    }

    private int mState;
    public GameObject[] m_Button;
    public GameObject[] m_ButtonIcon;
    public GameObject[] m_ButtonResult;
    public NewDigitalNumber[] m_ButtonScore;
    public GameObject m_Curtain;
    public GameObject[] m_Dancer;
    public GameObject m_DancerEffect;
    public GameObject m_ResultCollect;	
    int 			mPickCount;
    bool			mSelect;
    int				mSelectIndex = -1;
    int 			mSelectCount;
    int				mTouchIndex = -1;
    double[] 		mEarnedScore;
    int[]			mIconIndex;
    bool			mTouchWait;
    bool            mGameOver;
    double          mScore;

    /// <summary>
    /// Indexed by icon index + 1, so entry 0 is the collect case and a standard-score position of 0
    /// to 4 maps to entries 1 to 5.
    /// </summary>
    string[] mButtonIconString = new string[] { "Collect", "Success01", "Success02", "Success03", "Success04", "Success05" };
    public float m_AniDuration;
	public GameObject m_TotalWineNum;
    GameObject Buttons;

    /// <summary>
    /// Hides the icons, results, dancers and collect marker, re-enables the button colliders,
    /// resets the counters and the total, then loads the pick data.
    /// </summary>
    private void Initionalize() 
    {
        int i = 0;

        BriredorDebug.Log("Bonus Initionalize");

        i = 0;
        // The same index is used for m_Button, so m_Button needs at least as many entries as
        // m_ButtonIcon.
        for (; i < m_ButtonIcon.Length; i++)
        {
            if (m_ButtonIcon[i].GetComponentInChildren<UISprite>() != null)
            {
                // Only the first UISprite found under each icon is hidden; ProcessGame later turns
                // on the child that matches the outcome.
                m_ButtonIcon[i].GetComponentInChildren<UISprite>().gameObject.SetActive(false);
            }
            m_Button[i].GetComponent<BoxCollider>().enabled = true;
        }

        i = 0;
        for (; i < m_ButtonResult.Length; i++)
        {
            m_ButtonResult[i].SetActive(false);
            m_ButtonScore[i].DestroyNum();
        }

        m_ResultCollect.SetActive( false );

        i = 0;
        for ( ; i < m_Dancer.Length; i++ )
        {
            m_Dancer[i].SetActive( false );
        }

        m_DancerEffect.SetActive( false );

        mPickCount = 0;
        mSelect = false;

        mSelectIndex = -1;
        mSelectCount = 0;
        mTouchIndex = -1;
        mTouchWait  = false;
        mGameOver = false;
        mScore      = 0;
        m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(mScore);

        StartGame();
    }

    /// <summary>
    /// The work is split over two fixed steps: state 1 starts the reveal, and state 2 checks for
    /// the end of the round and then lowers mSelect.
    /// </summary>
    void FixedUpdate()
    {
        if ( mSelect == true )
        {
            switch ( mState )
            {
                case 1:
                    StartCoroutine(StartAni());
                    mState = 2;
                    break;

                case 2:
                    BriredorDebug.Log("mSelectCount >" + mSelectCount);
                    BriredorDebug.Log("mPickCount >" + mPickCount);
                    if (mSelectCount == mPickCount)
                    {
                        // The wait begins right after StartAni is started, and StartAni's two 0.5
                        // s waits fall inside this 3.5 s delay.
                        StartCoroutine(GameOver(3.5f));
                    }
                    mSelect = false;
                    break;
            }
        }
    }

    void StartGame() 
    {
        int i =0;
        MiniGamePlayEntity data = BonusGameController.m_BonusData;
        List<StageEntity> games = data.ListStage;
        List<int> mStandardScore = data.ListStandardScore;

        // One pick for each stage entry; only the first score of each is used.
        mPickCount = games.Count;
        mEarnedScore = new double[mPickCount];
        mIconIndex = new int[mPickCount];

        BriredorDebug.Log("m_PickCount >>> " + mPickCount);

        i =0;
        for (; i < mPickCount; i++)
        {
            StageEntity tGames = games[i];

            List<double> mScores = tGames.Scores;
            List<bool> mHits = tGames.Hits;

            mEarnedScore[i] = mScores[0];
			BriredorDebug.Log("m_EarnedScore >>> " + mEarnedScore[i]);

            // List.IndexOf returns -1 for a score missing from the standard list, and adding 1
            // turns that into index 0, the collect icon and dancer.
            mIconIndex[i] = mStandardScore.IndexOf((int)mEarnedScore[i]);

            BriredorDebug.Log("m_IconIndex >>> " + mIconIndex[i]);
        }

        BriredorDebug.Log("data.EarnedMoney >> " + data.EarnedMoney);
    }

    /// <summary>
    /// Waits, shows the score on the touched button when it is above zero, waits again and then
    /// adds the score to the total.
    /// </summary>
    IEnumerator StartAni() 
    {
        yield return new WaitForSeconds(0.5f);

        // mSelectCount was incremented in ProcessGame, so mSelectCount - 1 is the pick being
        // revealed.
        if (mEarnedScore[mSelectCount - 1] > 0)
        {
            m_ButtonResult[mTouchIndex].SetActive(true);
            m_ButtonScore[mTouchIndex].InitNumber(mEarnedScore[mSelectCount - 1]);
        }
        yield return new WaitForSeconds(0.5f); 

        mScore = mScore + mEarnedScore[mSelectCount - 1];
        m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(mScore);
    }

   void ProcessGame() 
    {

        // Disabling the collider stops the same button from being picked again this round.
        m_Button[mTouchIndex].GetComponent<BoxCollider>().enabled = false;
        mState = 1;
        mSelect = true;
        // With an icon index of 2, this finds the child named "Success03"; with -1 it finds
        // "Collect".
        GameObject tButtonIcon = MethodExtension.FindChildGameObject(m_ButtonIcon[mTouchIndex], mButtonIconString[mIconIndex[mSelectCount] + 1]);   
		tButtonIcon.SetActive (true);
        m_ButtonIcon[mTouchIndex].GetComponent<Animation>().Play();
        BriredorDebug.Log("m_IconIndex[m_SelectCount] >> " + mIconIndex[mSelectCount]);

        // The current count is passed before the increment, so the coroutine keeps this pick's
        // index even after mSelectCount changes.
        StartCoroutine(SetTouchAni(m_AniDuration, mSelectCount));
        mSelectCount++;
    }

    /// <summary>
    /// Plays the curtain, shows the dancer for the outcome and plays the fail or success sound,
    /// then closes the curtain after duration seconds and lets touches through again.
    /// </summary>
    IEnumerator SetTouchAni(float duration, int selectCnt)
    {
        Animation curtainAni = m_Curtain.GetComponent<Animation>();

        curtainAni.Play("CurtainStart");

        BriredorDebug.Log("m_IconIndex[selectCnt] + 1 >>> " + (mIconIndex[selectCnt] + 1));


        // The coroutine runs up to its first yield as soon as it is started, so touches are
        // blocked before the handler returns.
        mTouchWait = true;

        m_Dancer[mIconIndex[selectCnt] + 1].SetActive(true);
        m_DancerEffect.SetActive(true);
        

        // Zero means the collect case: the fail sound plays and the collect result appears after a
        // further second, making that pick's block last 1 s longer.
        if (mIconIndex[selectCnt] + 1 == 0)
        {
            SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_Fail, "BonusStage", float.MaxValue, float.MaxValue, new Vector3(0f, 0f, 0f)); 
            yield return new WaitForSeconds(1.0f);
            m_ResultCollect.SetActive(true);
        }
        else
        {
            SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_Success, "BonusStage", float.MaxValue, float.MaxValue, new Vector3(0f, 0f, 0f));
        }

        yield return new WaitForSeconds( duration );

        curtainAni.Play("CurtainBack");
        m_Dancer[mIconIndex[selectCnt] + 1].SetActive(false);
        // Only here are touches accepted again, so the next pick waits for the full duration.
        mTouchWait = false;
    }

    /// <summary>
    /// Sets mGameOver before the wait, so touches stop at once; after the delay it sends
    /// "GameResult" to the controller's bonus script.
    /// </summary>
    IEnumerator GameOver(float delay) 
    {
        mGameOver = true;
        yield return new WaitForSeconds(delay);

        BonusGameController.Instance.m_BonusGameScript.SendMessage("GameResult");
    }

    /// <summary>
    /// The twelve handlers differ only in the button index they record.
    /// </summary>
    public void TouchEvent_Button1() 
    {
        if (mTouchWait == true  || mGameOver == true )
        {
            return;
        }
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage");
        mTouchIndex = 0;
        ProcessGame();
    }

    public void TouchEvent_Button2() 
    {
        if (mTouchWait == true  || mGameOver == true )
        {
            return;
        }
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage");
        mTouchIndex = 1;
        ProcessGame();
    }

    public void TouchEvent_Button3() 
    {
        if (mTouchWait == true  || mGameOver == true )
        {
            return;
        }
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage");
        mTouchIndex = 2;
        ProcessGame();
    }

    public void TouchEvent_Button4() 
    {
        if (mTouchWait == true  || mGameOver == true )
        {
            return;
        }
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage");
        mTouchIndex = 3;
        ProcessGame();
    }

    public void TouchEvent_Button5() 
    {
        if (mTouchWait == true  || mGameOver == true )
        {
            return;
        }
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage");
        mTouchIndex = 4;
        ProcessGame();
    }

    public void TouchEvent_Button6() 
    {
        if (mTouchWait == true  || mGameOver == true )
        {
            return;
        }
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage");
        mTouchIndex = 5;
        ProcessGame();
    }

    public void TouchEvent_Button7() 
    {
        if (mTouchWait == true  || mGameOver == true )
        {
            return;
        }
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage");
        mTouchIndex = 6;
        ProcessGame();
    }

    public void TouchEvent_Button8() 
    {
        if (mTouchWait == true  || mGameOver == true )
        {
            return;
        }
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage");
        mTouchIndex = 7;
        ProcessGame();
    }

    public void TouchEvent_Button9() 
    {
        if (mTouchWait == true  || mGameOver == true )
        {
            return;
        }
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage");
        mTouchIndex = 8;
        ProcessGame();
    }

    public void TouchEvent_Button10() 
    {
        if (mTouchWait == true  || mGameOver == true )
        {
            return;
        }
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage");
        mTouchIndex = 9;
        ProcessGame();
    }

    public void TouchEvent_Button11() 
    {
        if (mTouchWait == true  || mGameOver == true )
        {
            return;
        }
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage");
        mTouchIndex = 10;
        ProcessGame();
    }

    public void TouchEvent_Button12() 
    {
        if (mTouchWait == true  || mGameOver == true )
        {
            return;
        }
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusStage");
        mTouchIndex = 11;
        ProcessGame();
    }
} 
