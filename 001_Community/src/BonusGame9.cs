/*
 * Runs a pick-style bonus round whose outcomes are fixed in advance by
 * BonusGameController.m_BonusData. Initionalize resets the board, and StartGame then copies the
 * first score and hit flag of each stage into per-pick arrays. Each TouchEvent_ButtonN stores its
 * button index and calls ProcessGame, which disables that button and starts StartAni to reveal the
 * next precomputed score and add it to the running total. m_bTouchWait blocks input while a reveal
 * runs. After the last pick, GameOver sets m_BGameOver and later sends GameResult to the
 * controller's bonus script.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BonusGame9 : MonoBehaviour
{
    private int m_State;
    public GameObject[] m_Button;
    public GameObject[] m_ButtonIcon;
    public GameObject[] m_ButtonResult;
    /// <summary>
    /// Per-button number displays; an entry only receives a number when the score revealed on that
    /// button is positive.
    /// </summary>
    public NewDigitalNumber[] m_ButtonScore;
    public GameObject[] m_ButtonCollect;
    /// <summary>
    /// Shows m_Score, the running sum of every revealed score.
    /// </summary>
    public GameObject m_TotalWineNum;

    /// <summary>
    /// Number of picks in the round, equal to the stage count in the bonus data; when m_SelectCount
    /// reaches it, the round ends.
    /// </summary>
    int m_PickCount = 0;
    bool m_bSelect = false;
    /// <summary>
    /// Index of the button last touched, 0 to 13; a TouchEvent handler sets it before ProcessGame
    /// and StartAni read it.
    /// </summary>
    int m_TouchIndex = -1;
    /// <summary>
    /// Picks made so far; m_SelectCount - 1 indexes the outcome revealed next, so outcomes come out
    /// in pick order whichever button is touched.
    /// </summary>
    int m_SelectCount = 0;
    /// <summary>
    /// Per-pick values, each sized to m_PickCount by StartGame.
    /// </summary>
    double[] m_EarnedScore;
    int[] m_IconIndex;
    bool[] m_Hit;

    /// <summary>
    /// True from a touch until its reveal coroutine finishes, so only one reveal runs at a time.
    /// </summary>
    bool m_bTouchWait = false;
    bool m_BGameOver = false;
    double m_Score = 0;

    public float m_DelayTimeEffect;
    public float m_DelayTimeScore;
    public float m_DelayTimeCollect;

    /// <summary>
    /// Must run before any touch, because StartGame allocates the outcome arrays. The reset loop
    /// walks m_ButtonIcon and uses the same index into m_ButtonResult, m_ButtonCollect and
    /// m_Button, so those arrays need at least as many entries.
    /// </summary>
    public void Initionalize()
    {
        BriredorDebug.Log("Bonus Initionalize");

        m_PickCount = 0;
        m_bSelect = false;
        m_SelectCount = 0;
        m_BGameOver = false;
        m_Score = 0;

        for (int i = 0; i < m_ButtonIcon.Length; i++)
        {
            m_ButtonIcon[i].SetActive(true);
            m_ButtonResult[i].SetActive(false);
            m_ButtonCollect[i].SetActive(false);
            m_Button[i].GetComponent<BoxCollider>().enabled = true;
            m_Button[i].GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        }

        for (int i = 0; i < m_ButtonScore.Length; i++)
        {
            m_ButtonScore[i].DestroyNum();
        }

        m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(m_Score);

        StartGame();
    }

    void Update()
    {
    }

    void StartGame()
    {
        int i = 0;

        // Reads data held by BonusGameController, which must be filled before Initionalize runs.
        MiniGamePlayEntity data = BonusGameController.m_BonusData;

        List<StageEntity> stage = data.ListStage;

        List<int> standard = data.ListStandardScore;

        // One pick per stage: with 5 stages the player makes 5 picks, and the fifth one ends the
        // round.
        m_PickCount = stage.Count;

        BriredorDebug.Log("m_PickCount = " + m_PickCount);

        m_EarnedScore = new double[m_PickCount];
        m_IconIndex = new int[m_PickCount];
        m_Hit = new bool[m_PickCount];

        BriredorDebug.Log("m_PickCount >>> " + m_PickCount);

        for (i = 0; i < m_PickCount; ++i)
        {
            StageEntity mSE_ = stage[i];

            List<double> Scores = mSE_.Scores;
            List<bool> Hits = mSE_.Hits;
            // Only the first score and the first hit flag of each stage are used.
            m_EarnedScore[i] = Scores[0];

            m_Hit[i] = Hits[0];

            // A zero score maps to m_PickCount, one past the last pick index. A nonzero score is
            // truncated to int and looked up in the standard list: with standard [10, 20, 50], a
            // score of 20.0 gives 1, and a score absent from the list gives -1 from IndexOf.
            if (m_EarnedScore[i] == 0)
            {
                m_IconIndex[i] = m_PickCount;
            }
            else
            {
                m_IconIndex[i] = standard.IndexOf((int)m_EarnedScore[i]);
            }
            BriredorDebug.Log("m_IconIndex >>> " + m_IconIndex[i]);
        }
        BriredorDebug.Log("data.EarnedMoney >> " + data.EarnedMoney);
    }

    /// <summary>
    /// Reveals the outcome for the current pick on the touched button. It disables the button and
    /// stops its animation, then waits m_DelayTimeEffect and shows the result. A number appears
    /// only for positive scores; after m_DelayTimeScore the score is added to the total.
    /// </summary>
    IEnumerator StartAni()
    {
        m_Button[m_TouchIndex].GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
        m_Button[m_TouchIndex].GetComponent<Animation>().Stop();
        yield return new WaitForSeconds(m_DelayTimeEffect);

        m_ButtonResult[m_TouchIndex].SetActive(true);

        for (int i = 0; i < m_PickCount; ++i)
        {
            BriredorDebug.Log("before m_EarnedSocre[m_SelectCount - 1] : " + (m_SelectCount - 1) + ", " + m_EarnedScore[i]);
        }

        if (m_EarnedScore[m_SelectCount - 1] > 0)
        {
            BriredorDebug.Log("m_EarnedSocre[m_SelectCount - 1] : " + (m_SelectCount - 1) + ", " + m_EarnedScore[m_SelectCount - 1]);
            m_ButtonScore[m_TouchIndex].InitNumber(m_EarnedScore[m_SelectCount - 1]);
        }

        yield return new WaitForSeconds(m_DelayTimeScore);

        m_Score += m_EarnedScore[m_SelectCount - 1];
        m_TotalWineNum.GetComponent<NewDigitalNumber>().InitNumber(m_Score);

        // On the last pick the collect marker appears on the touched button and GameOver starts.
        // GameOver sets m_BGameOver before its first yield, so touches stay blocked even though
        // m_bTouchWait is cleared below.
        if (m_SelectCount == m_PickCount)
        {
            m_ButtonCollect[m_TouchIndex].SetActive(true);
            yield return new WaitForSeconds(m_DelayTimeCollect);
            StartCoroutine(GameOver(m_DelayTimeScore));
        }
        m_bTouchWait = false;
    }

    /// <summary>
    /// Records a pick: it counts the pick, sets m_bTouchWait and turns off the touched button's
    /// collider so that button cannot be picked again, then starts the reveal.
    /// </summary>
    void ProcessGame()
    {
        m_State = 1;
        m_bSelect = true;
        m_bTouchWait = true;
        m_SelectCount++;
        m_Button[m_TouchIndex].gameObject.GetComponent<BoxCollider>().enabled = false;

        if(m_bSelect)
        {
            StartCoroutine(StartAni());
            m_bSelect = false;
        }
    }

    /// <summary>
    /// Marks the round over at once, then after the given delay calls GameResult on the
    /// controller's bonus script through SendMessage.
    /// </summary>
    IEnumerator GameOver(float delay)
    {
        m_BGameOver = true;
        yield return new WaitForSeconds(delay);
        BonusGameController.Instance.m_BonusGameScript.SendMessage("GameResult");
    }

    /// <summary>
    /// All fourteen handlers differ only in the index they store, 0 for Button1 up to 13 for
    /// Button14. Each one ignores touches during a reveal or after the round ends, and plays the
    /// pick sound.
    /// </summary>
    public void TouchEvent_Button1()
    {

        if (m_bTouchWait || m_BGameOver)
            return;
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue);
        m_TouchIndex = 0;
        ProcessGame();
    }

    public void TouchEvent_Button2()
    {

        if (m_bTouchWait || m_BGameOver)
            return;
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue);
        m_TouchIndex = 1;
        ProcessGame();
    }

    public void TouchEvent_Button3()
    {

        if (m_bTouchWait || m_BGameOver)
            return;
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue);
        m_TouchIndex = 2;
        ProcessGame();
    }

    public void TouchEvent_Button4()
    {

        if (m_bTouchWait || m_BGameOver)
            return;
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue);
        m_TouchIndex = 3;
        ProcessGame();
    }

    public void TouchEvent_Button5()
    {

        if (m_bTouchWait || m_BGameOver)
            return;
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue);
        m_TouchIndex = 4;
        ProcessGame();
    }

    public void TouchEvent_Button6()
    {

        if (m_bTouchWait || m_BGameOver)
            return;
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue);
        m_TouchIndex = 5;
        ProcessGame();
    }

    public void TouchEvent_Button7()
    {

        if (m_bTouchWait || m_BGameOver)
            return;
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue);
        m_TouchIndex = 6;
        ProcessGame();
    }

    public void TouchEvent_Button8()
    {

        if (m_bTouchWait || m_BGameOver)
            return;
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue);
        m_TouchIndex = 7;
        ProcessGame();
    }

    public void TouchEvent_Button9()
    {

        if (m_bTouchWait || m_BGameOver)
            return;
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue);
        m_TouchIndex = 8;
        ProcessGame();
    }

    public void TouchEvent_Button10()
    {

        if (m_bTouchWait || m_BGameOver)
            return;
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue);
        m_TouchIndex = 9;
        ProcessGame();
    }

    public void TouchEvent_Button11()
    {

        if (m_bTouchWait || m_BGameOver)
            return;
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue);
        m_TouchIndex = 10;
        ProcessGame();
    }

    public void TouchEvent_Button12()
    {

        if (m_bTouchWait || m_BGameOver)
            return;
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue);
        m_TouchIndex = 11;
        ProcessGame();
    }

    public void TouchEvent_Button13()
    {

        if (m_bTouchWait || m_BGameOver)
            return;
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue);
        m_TouchIndex = 12;
        ProcessGame();
    }

    public void TouchEvent_Button14()
    {

        if (m_bTouchWait || m_BGameOver)
            return;
        SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue);
        m_TouchIndex = 13;
        ProcessGame();
    }
}
