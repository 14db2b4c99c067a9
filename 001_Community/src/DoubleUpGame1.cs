/*
 * Runs a double-up round in which the player picks black or red and the server decides the
 * outcome. Start sends the enter request, and each colour touch locks the buttons and sends the
 * pick. RecvPlayResult, reached through SendMessage from DoubleUpGameManager, plays the card
 * animations, then either marks a win in the history grid and unlocks input, or ends the game.
 * TouchEvent_Collect, also bound to Backspace and Escape, passes the winnings to SlotGameManager
 * and flags the round as finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DoubleUpGame1 : MonoBehaviour
{
    public GameObject[] m_PlayCard;
    public GameObject[] m_WinCard;

    public GameObject[] m_Button;

    public GameObject[] m_CollectButton;
    public GameObject[] m_WinEffect;

    public GameObject m_GameOver;

    public static DoubleUpGame1 Instance = null;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 1 for black, 2 for red; indexes m_PlayCard directly and m_WinEffect after subtracting one.
    /// </summary>
    int m_SelectIndex;
    /// <summary>
    /// Wins so far in this session; selects the row in the m_WinCard grid and enables payout on
    /// collect.
    /// </summary>
    int m_WinCount;

    bool m_bTouchWait = false;
    bool m_bGameOver = false;

    // Use this for initialization
    void Start()
    {
        Initionalize();
    }

    // Update is called once per frame
    void Update()
    {

        // The back keys collect, subject to the same waiting check as the collect button.
        if (Input.GetKeyUp(KeyCode.Backspace) ||
            Input.GetKeyUp(KeyCode.Escape))
        {
            TouchEvent_Collect();
        }
    }

    void Initionalize()
    {
        int i = 0;
        SetTouchInit();
        m_CollectButton[0].SetActive(true);
        m_CollectButton[1].SetActive(false);
        NetWork.Instance.SendDoubleUpEnter();
    }

    void ProcessGame()
    {
        int i = 0;

        m_bTouchWait = true;

        for (i = 0; i < m_Button.Length; i++)
        {
            m_Button[i].GetComponent<BoxCollider>().enabled = false;     
        }
    }

    /// <summary>
    /// Handles the server outcome. On a win, the pending next amount becomes the double-up coin. On
    /// a loss, the other colour's card is highlighted: picking black shows red, and picking red
    /// shows black.
    /// </summary>
    void RecvPlayResult(bool bSuccess)
    {
        m_PlayCard[0].GetComponent<Animation>().Play("CardSelect");

        if (bSuccess)
        {
            DoubleUpSoundController.Instance.Play("Win");

            // DoubleUpGameManager.RecvGamePlayInfo sends this message before it overwrites
            // m_WinGetMoney, so this reads the amount offered for this pick.
            SlotGameManager.Instance.m_DoubleUpCoin = (int)DoubleUpGameManager.Instance.m_WinGetMoney;

            m_PlayCard[m_SelectIndex].GetComponent<Animation>().Play("ColorSelect");
            StartCoroutine(SetJackpotBall());
        }
        else
        {
            DoubleUpSoundController.Instance.Play("Lose");

            if (m_SelectIndex == 1)
                m_PlayCard[2].GetComponent<Animation>().Play("ColorSelect");

            else if (m_SelectIndex == 2)
                m_PlayCard[1].GetComponent<Animation>().Play("ColorSelect");

            StartCoroutine(StartGameOver());
        }
    }

    void ResetCard()
    {
        m_PlayCard[0].GetComponent<Animation>().Play("CardReset");
        m_PlayCard[m_SelectIndex].GetComponent<Animation>().Play("ColorReset");
    }

    IEnumerator SetJackpotBall()
    {
        yield return new WaitForSeconds(1.5f);

        ResetCard();

        // Row m_WinCount, column m_SelectIndex: with m_HistoryKind 3, a red pick as the third win
        // lights index 2 * 3 + 2 = 8.
        m_WinCard[m_WinCount * DoubleUpGameManager.Instance.m_HistoryKind + m_SelectIndex].SetActive(true);


        m_WinCount++;

        yield return new WaitForSeconds(0.5f);

        m_WinEffect[m_SelectIndex - 1].SetActive(true);

        yield return new WaitForSeconds(1.5f);

        m_WinEffect[m_SelectIndex - 1].SetActive(false);

        SetTouchInit();
    }

    void JackpotAniStart()
    {
        long[] betweenBetweenPattern = { 0, 200, 227, 200, 227 };
        BigmanVibrateManager.vibrate_start(betweenBetweenPattern, 0);

        DoubleUpSoundController.Instance.Stop("BGM");

        Slot_SoundController.Instance.Play("Minor");

        DoubleUpGameManager.Instance.m_JackpotAni.SetActive(true);
        DoubleUpGameManager.Instance.m_JackpotCoin.InitNumber(DoubleUpGameManager.Instance.m_JackpotMoney);
    }
    /// <summary>
    /// After a loss, resets the cards, swaps to the second collect button and re-enables only the
    /// first button's collider. It sets m_bGameOver to block further picks, shows the game-over
    /// panel, and collects automatically 2.5 seconds later.
    /// </summary>
    IEnumerator StartGameOver()
    {
        yield return new WaitForSeconds(1.5f);

        ResetCard();
        m_CollectButton[0].SetActive(false);
        m_CollectButton[1].SetActive(true);

        m_Button[0].GetComponent<BoxCollider>().enabled = true;

        m_bTouchWait = false;
        m_bGameOver = true;

        yield return new WaitForSeconds(0.5f);
        m_GameOver.SetActive(true);

        yield return new WaitForSeconds(2.5f);
        TouchEvent_Collect();
        m_GameOver.SetActive(false);
    }

    void SetTouchInit()
    {
        m_bTouchWait = false;

        for (int i = 0; i < m_Button.Length; i++)
        {
            m_Button[i].GetComponent<BoxCollider>().enabled = true;
        }
    }

    public void TouchEvent_Black()
    {
        if (m_bTouchWait || m_bGameOver)
            return;

        m_SelectIndex = 1;
        ProcessGame();

        NetWork.Instance.SendDoubleUpInfo(m_SelectIndex);

    }

    public void TouchEvent_Red()
    {
        if (m_bTouchWait || m_bGameOver)
            return;

        m_SelectIndex = 2;
        ProcessGame();

        NetWork.Instance.SendDoubleUpInfo(m_SelectIndex);
    }

    /// <summary>
    /// Pays m_NowGetMoney only when there has been at least one win and the game is not lost. For
    /// example, one win followed by collect pays the current amount, while a win followed by a loss
    /// pays zero.
    /// </summary>
    public void TouchEvent_Collect()
    {
        if (m_bTouchWait)
            return;

        if (!m_bGameOver && m_WinCount > 0)
        {
            SlotGameManager.Instance.m_DoubleUpCoin = (int)DoubleUpGameManager.Instance.m_NowGetMoney;
        }
        else
        {
            SlotGameManager.Instance.m_DoubleUpCoin = 0;
        }

        MainFadeInOut mMFO = gameObject.GetComponent<MainFadeInOut>();
        mMFO.mbTwoToOne = true;

        DoubleUpGameManager.Instance.m_bEnd = true;
    }

    /// <summary>
    /// Stops the vibration, sound and jackpot panel that JackpotAniStart turned on, then collects.
    /// </summary>
    public void TouchEvent_JackpotClose()
    {
        BigmanVibrateManager.vibrate_stop();
        Slot_SoundController.Instance.Stop("Minor");
        DoubleUpGameManager.Instance.m_JackpotAni.SetActive(false);
        TouchEvent_Collect();
    }
}
