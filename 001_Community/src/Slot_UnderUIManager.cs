/*
 * Singleton for the bottom slot bar: it shows bet, line and jackpot labels and turns button input
 * on and off, while the bet and line state lives on SlotGameManager.Instance. Bet buttons step
 * m_BetIndex between m_MinBetIndex and m_MaxBetIndex with wraparound and copy m_Betting at that
 * index into m_BetPoint. Line buttons step m_CurLine between 1 and m_MaxLine and redraw lines
 * through mWinnerLine. SetBetInfo calls SetBetPoint on SlotGameManager, and the line handlers call
 * it directly.
 */
using UnityEngine;

public class Slot_UnderUIManager : MonoBehaviour
{
    /// <summary>
    /// Indexes into m_Button: Spin is 0, AutoSpin 1, MaxBet 2; AllButtonActive needs at least the
    /// first two entries.
    /// </summary>
    enum BtnType : int
    {
        Spin        = 0,
        AutoSpin,
        MaxBet,
    }

    public static Slot_UnderUIManager Instance = null;

    /// <summary>
    /// SetBetInfo writes indexes 1 and 2 of this array.
    /// </summary>
    public GameObject[] m_JackpotCoin;
    public Transform m_TotalBet;
    public GameObject m_WinCount;
    public Transform m_WinCountNum;

    public GameObject m_BetNum;
    public GameObject m_BetPlus;
    public GameObject m_BetMinus;

    public GameObject m_LineNum;
    public GameObject m_LinePlus;
    public GameObject m_LineMinus;

    public GameObject m_FreeSpin;
    public UILabel m_FreeSpinNum;
    public UILabel m_FreeSpinWinNum;
    public UILabel m_FreeSpinTotalNum;    

    public GameObject[] m_Button;
    public GameObject m_MaxBetOn;

    void Awake()
    {
        Instance = this;
    }

    public void SetBetInfo(double betMoney)
    {
        // "N0" prints a whole number with group separators, e.g. 12500 becomes "12,500" under an
        // en-US style culture.
        m_BetNum.GetComponent<UILabel>().text = betMoney.ToString("N0");

        // Jackpot 정보 업데이트
        string tempBet = (betMoney * UserInfo.Instance.m_MajorJackpot).ToString("N0");
        // Each jackpot label is the bet times a multiplier from UserInfo, e.g. bet 100 with
        // m_MajorJackpot 500 shows 50,000; index 1 gets the major amount, index 2 the minor.
        Slot_UnderUIManager.Instance.m_JackpotCoin[1].GetComponent<UILabel>().text = tempBet;

        tempBet = (betMoney * UserInfo.Instance.m_MinorJackpot).ToString("N0");
        Slot_UnderUIManager.Instance.m_JackpotCoin[2].GetComponent<UILabel>().text = tempBet;


        // Every bet change routed through here also triggers SetBetPoint.
        SlotGameManager.Instance.SetBetPoint();
    }

    public void SetLineInfo(int line)
    {
        m_LineNum.GetComponent<UILabel>().text = line.ToString("N0");
    }

    /// <summary>
    /// Colliders switch for every m_Button entry, the four bet and line buttons and the pay-table
    /// button, but only bet, line, pay table, AutoSpin and Spin get a matching visual state.
    /// </summary>
    public void AllButtonActive(bool enabled)
    {
        for (int i = 0; i < m_Button.Length; ++i)
            m_Button[i].GetComponent<BoxCollider>().enabled = enabled;

        m_BetPlus.GetComponent<BoxCollider>().enabled = enabled;
        m_BetMinus.GetComponent<BoxCollider>().enabled = enabled;
        m_LinePlus.GetComponent<BoxCollider>().enabled = enabled;
        m_LineMinus.GetComponent<BoxCollider>().enabled = enabled;

        PayTableManager.Instance.m_PayTableButton.GetComponent<BoxCollider>().enabled = enabled;

        m_Button[(int)BtnType.AutoSpin].GetComponent<BoxCollider>().enabled = enabled;
        m_Button[(int)BtnType.Spin].GetComponent<BoxCollider>().enabled = enabled;

        if (!enabled)
        {
            // The visual state follows the flag: Disabled when input is off, Normal when it is on.
            m_BetPlus.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            m_BetMinus.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            m_LinePlus.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            m_LineMinus.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);

            PayTableManager.Instance.m_PayTableButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            
            m_Button[(int)BtnType.AutoSpin].GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            m_Button[(int)BtnType.Spin].GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
        }
        else
        {
            m_BetPlus.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            m_BetMinus.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            m_LinePlus.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            m_LineMinus.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);

            PayTableManager.Instance.m_PayTableButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);

            m_Button[(int)BtnType.AutoSpin].GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            m_Button[(int)BtnType.Spin].GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        }
        
    }

    /// <summary>
    /// Compares bet amounts rather than indexes, so any index whose amount equals the top one
    /// counts, and lineIdx must equal m_MaxLine; betIdx must be a valid index into m_Betting.
    /// </summary>
    public void SetMaxBet(int betIdx, int lineIdx)
    {
        if (SlotGameManager.Instance.m_Betting[betIdx] == SlotGameManager.Instance.m_Betting[SlotGameManager.Instance.m_MaxBetIndex] && lineIdx == SlotGameManager.Instance.m_MaxLine)
            m_MaxBetOn.SetActive(true);
        else
            m_MaxBetOn.SetActive(false);
    }

    public void TouchEvent_BetPlus()
    {
        SoundManager.PlayCappedSFX("Slot_Bet_Up_Button", "Slot_Button", float.MaxValue, float.MaxValue, Vector3.zero);

        // Past the top the index wraps to the minimum, e.g. with min 0 and max 4, 4 becomes 0.
        SlotGameManager.Instance.m_BetIndex++;
        if (SlotGameManager.Instance.m_BetIndex > SlotGameManager.Instance.m_MaxBetIndex)
            SlotGameManager.Instance.m_BetIndex = SlotGameManager.Instance.m_MinBetIndex;

        // m_BetPoint is always re-read from the table after the index moves.
        SlotGameManager.Instance.m_BetPoint = SlotGameManager.Instance.m_Betting[SlotGameManager.Instance.m_BetIndex];

        // Info, DBManager Set
        SetBetInfo(SlotGameManager.Instance.m_BetPoint);
        SlotGameManager.Instance.SetBetPoint();
    }

    public void TouchEvent_BetMinus()
    {
        SoundManager.PlayCappedSFX("Slot_Bet_Down_Button", "Slot_Button", float.MaxValue, float.MaxValue, Vector3.zero);

        SlotGameManager.Instance.m_BetIndex--;
        // Below the minimum the index wraps to the maximum, e.g. with min 0 and max 4, 0 becomes
        // 4.
        if (SlotGameManager.Instance.m_BetIndex < SlotGameManager.Instance.m_MinBetIndex)
            SlotGameManager.Instance.m_BetIndex = SlotGameManager.Instance.m_MaxBetIndex;

        SlotGameManager.Instance.m_BetPoint = SlotGameManager.Instance.m_Betting[SlotGameManager.Instance.m_BetIndex];

        // Info, DBManager Set
        SetBetInfo(SlotGameManager.Instance.m_BetPoint);
    }

    /// <summary>
    /// Plays the bet-down sound only and changes no state.
    /// </summary>
    public void TouchBetButton()
    {
        SoundManager.PlayCappedSFX("Slot_Bet_Down_Button", "Slot_Button", float.MaxValue, float.MaxValue, Vector3.zero);
    }

    public void TouchEvent_LinePlus()
    {
        SoundManager.PlayCappedSFX("Slot_Line_Up_Button", "Slot_Button", float.MaxValue, float.MaxValue, Vector3.zero);

        SlotGameManager.Instance.m_CurLine++;
        if (SlotGameManager.Instance.m_CurLine > SlotGameManager.Instance.m_MaxLine)
        {
            SlotGameManager.Instance.m_CurLine = 1;
            for (int i = 1; i <= SlotGameManager.Instance.m_MaxLine; ++i)
                SlotGameManager.Instance.mWinnerLine.HideLine(i);
        }

        // DrawLine
        SlotGameManager.Instance.mWinnerLine.DrawLine(SlotGameManager.Instance.m_CurLine, SlotGameManager.Instance.m_CurLine);
        // Info, DBManager Set
        SetLineInfo(SlotGameManager.Instance.m_CurLine);
        // SetBetPoint runs after the label update; mLineClickShow is set after every line change.
        SlotGameManager.Instance.SetBetPoint();

        SlotGameManager.Instance.mLineClickShow = true;
    }

    public void TouchEvent_LineMinus()
    {
        SoundManager.PlayCappedSFX("Slot_Line_Down_Button", "Slot_Button", float.MaxValue, float.MaxValue, Vector3.zero);

        // Before the count drops, the current line is hidden and lines 1 to m_CurLine-1 are
        // redrawn.
        SlotGameManager.Instance.mWinnerLine.HideLine(SlotGameManager.Instance.m_CurLine);
        for (int i = 1; i < SlotGameManager.Instance.m_CurLine; ++i)
            SlotGameManager.Instance.mWinnerLine.DrawLine(i, i);
   
        SlotGameManager.Instance.m_CurLine--;
        if (SlotGameManager.Instance.m_CurLine < 1)
        {
            SlotGameManager.Instance.m_CurLine = SlotGameManager.Instance.m_MaxLine;
            for (int i = 1; i <= SlotGameManager.Instance.m_MaxLine; ++i)
                SlotGameManager.Instance.mWinnerLine.DrawLine(i, i);
        }

        // Info, DBManager Set
        SetLineInfo(SlotGameManager.Instance.m_CurLine);
        SlotGameManager.Instance.SetBetPoint();

        SlotGameManager.Instance.mLineClickShow = true;
    }

    // Touch Event
    public void TouchEvent_Spin()
    {
        // Stops any playing effects before the spin sound, then sends a tracking event with an
        // empty value and hands off to SlotGameManager.
        SoundManager.StopSFX();
        SoundManager.PlayCappedSFX("Slot_Spin_Button", "Slot_Button", float.MaxValue, float.MaxValue, Vector3.zero);

        AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.inslot_spin_button, string.Empty);

        SlotGameManager.Instance.OnClickSpinBtn();
    }

    /// <summary>
    /// Sets the top bet and all lines (m_CurLine works the total out again) and draws no lines.
    /// </summary>
    public void TouchEvent_MaxBet()
    {
        SlotGameManager.Instance.m_BetIndex = SlotGameManager.Instance.m_MaxBetIndex;

        SlotGameManager.Instance.m_BetPoint = SlotGameManager.Instance.m_Betting[SlotGameManager.Instance.m_BetIndex];

        // Info Set
        SetBetInfo(SlotGameManager.Instance.m_BetPoint);

        // The line count is set after SetBetInfo, so the SetBetPoint call inside SetBetInfo ran
        // while m_CurLine still held its earlier value; no call follows here.
        SlotGameManager.Instance.m_CurLine = SlotGameManager.Instance.m_MaxLine;
 
        // Info Set
        SetLineInfo(SlotGameManager.Instance.m_CurLine);
    }
}
