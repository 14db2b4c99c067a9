/*
 * Resets the three free-spin labels to "0" each time this object is enabled.
 */
using UnityEngine;
														

public class FreeSpinInit : MonoBehaviour
{
    public UILabel WinMoney;
    public UILabel WinTotal;
    public UILabel CurRemainSpin;

    void OnEnable()
    {
        WinMoney.text = "0";
        WinTotal.text = "0";
        CurRemainSpin.text = "0";
    }
}
