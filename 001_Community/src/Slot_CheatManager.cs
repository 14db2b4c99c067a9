/*
 * Debug-only buttons that set flags on DBManager.Instance: free spin, bonus game, five in a row,
 * jackpot and ultimate win. Every method returns at once when GlobalVariables.loginPacket.debug is
 * 0, so in that case the popup can neither be opened nor used.
 */
using UnityEngine;

public class Slot_CheatManager : MonoBehaviour
{
    public GameObject m_CheatPopup;

    public void OpenCheatPopup()
    {
        if (GlobalVariables.loginPacket.debug == 0)
            return;
        m_CheatPopup.SetActive(true);
    }

    public void CloseCheatPopup()
    {
        if (GlobalVariables.loginPacket.debug == 0)
            return;
        m_CheatPopup.SetActive(false);
    }

    public void TouchEvnet_CheatFreeSpin()
    {
        if (GlobalVariables.loginPacket.debug == 0)
            return;
        BriredorDebug.Log("FREE SPIN CHEAT!!!!!");
        // Each handler closes the popup before setting its flag; CloseCheatPopup repeats the debug
        // check.
        CloseCheatPopup();
        DBManager.Instance.bFreeSpin = true;
    }
    public void TouchEvent_CheatBonusGame()
    {
        if (GlobalVariables.loginPacket.debug == 0)
            return;
        CloseCheatPopup();
        DBManager.Instance.bBonusTest = true;
    }

    public void TouchEvent_CheatFiveInRow()
    {
        if (GlobalVariables.loginPacket.debug == 0)
            return;
        CloseCheatPopup();
        DBManager.Instance.bFiveInRow = true;
    }

    public void TouchEvent_CheatJackpot()
    {
        if (GlobalVariables.loginPacket.debug == 0)
            return;
        CloseCheatPopup();
        DBManager.Instance.bCheatJackpot = true;
    }

    public void TouchEvent_UltimateWin()
    {
        if (GlobalVariables.loginPacket.debug == 0)
            return;
        CloseCheatPopup();
        DBManager.Instance.bCheatUltimate = true;
    }
}
