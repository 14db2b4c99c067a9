/*
 * Holds the double-up round's money and history and turns server replies into display updates.
 * RecvGameEnter hides the history markers and stops slot sounds. It then parses the JSON reply for
 * the jackpot, current and next amounts and the past results, shows them and starts the BGM.
 * RecvGamePlayInfo parses each pick's reply, updates the balance, forwards the win flag to
 * m_GameScript as RecvPlayResult, and then refreshes the amounts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DoubleUpGameManager : MonoBehaviour
{
    public GameObject m_GameScript;

    /// <summary>
    /// Columns per history row; both SetHistory and DoubleUpGame1 index their marker arrays as row
    /// * m_HistoryKind + result.
    /// </summary>
    public int m_HistoryKind;
    public GameObject[] m_Histroy;

    public GameObject m_Jackpot;
    public GameObject m_NowMoney;
    public GameObject m_WinMoney;

    public double m_JackpotMoney;
    public double m_NowGetMoney;
    public double m_WinGetMoney;

    List<int> m_GameHistory = new List<int>();

    bool m_bDoubleUp;
    bool m_First = true;
    /// <summary>
    /// Set by DoubleUpGame1 when the player collects.
    /// </summary>
    [System.NonSerialized]
    public bool m_bEnd = false;

    [System.NonSerialized]
    public bool m_bCheatWin = false;

    public static DoubleUpGameManager Instance = null;

    public GameObject m_JackpotAni;
    public NewDigitalNumber m_JackpotCoin;

    
    void Awake()
    {
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
    }

	void Initionalize()
    {
        int i = 0;

        for (i = 0; i < m_Histroy.Length; i++)
        {
            m_Histroy[i].SetActive(false);
        }

        Slot_SoundController.Instance.AllStop();

        SlotGameManager.Instance.SetMiniGameMoney(0);
    	
    }

    void RecvGameEnter(string webText)
    {
        Initionalize();

        var encoder = fastJSON.JSON.Instance;
        var d = (Dictionary<string, object>)encoder.Parse(webText);

        // Values arrive as objects and are parsed from their string form; reading a missing key
        // through the dictionary indexer throws.
        m_JackpotMoney = double.Parse(d["double_up_jackpot"].ToString());
        m_NowGetMoney = double.Parse(d["double_up_money"].ToString());
        m_WinGetMoney = double.Parse(d["double_up_next_money"].ToString());

        SetJackpot();
        SetMoney();

        m_GameHistory.Clear();
        if (d.ContainsKey("double_up_last_history"))
        {
            foreach (var obj in (ArrayList)d["double_up_last_history"])
            {
                // Entries are appended to m_GameHistory, which is cleared above on each entry.
                m_GameHistory.Add(int.Parse(obj.ToString()));
            }
        }

        SetHistory();

        DoubleUpSoundController.Instance.Play("BGM");
    }

    void RecvGamePlayInfo(string webText)
    {
        var encoder = fastJSON.JSON.Instance;
        var d = (Dictionary<string, object>)encoder.Parse(webText);

        SlotGameManager.Instance.mMyCoins = double.Parse(d["balance"].ToString());
        m_bDoubleUp = bool.Parse(d["double_up"].ToString());
        // SendMessage runs the receiver before the amounts below change, so the receiver's win
        // handler still sees the previous m_WinGetMoney.
        m_GameScript.SendMessage("RecvPlayResult", m_bDoubleUp);

        if (m_bDoubleUp)
        {
            m_NowGetMoney = double.Parse(d["double_up_money"].ToString());
            m_WinGetMoney = double.Parse(d["double_up_next_money"].ToString());
            SetMoney();
        }
        else
        {
            // A loss sets both displayed amounts to zero.
            m_NowGetMoney = 0;
            m_WinGetMoney = 0;
            SetMoney();

        }
    	
    }

    void SetJackpot()
    {
        m_Jackpot.GetComponent<NewDigitalNumber>().InitNumber(m_JackpotMoney);
    }
    void SetMoney()
    {
        m_NowMoney.GetComponent<NewDigitalNumber>().InitNumber(m_NowGetMoney);
        m_WinMoney.GetComponent<NewDigitalNumber>().InitNumber(m_WinGetMoney);
    }

    void SetHistory()
    {
        int i = 0;

        BriredorDebug.Log("m_GameHistory >>>> " + m_GameHistory.Count);

        for (i = 0; i < m_GameHistory.Count; i++)
        {
            BriredorDebug.Log(" m_GameHistory[i] >> " + m_GameHistory[i]) ;
            // Each past result lights one marker: with m_HistoryKind 3 and history [1, 2], markers
            // 1 and 5 are turned on.
            m_Histroy[i * m_HistoryKind + m_GameHistory[i]].SetActive(true);
        }
    }

    public void TouchEvent_CheatWin()
    {
        NetWork.Instance.bCheatDoubleupWin = true;
    }

}
