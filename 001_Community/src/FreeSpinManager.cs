/*
 * Singleton that listens for SlotGameFreeSpin events from EventManager and opens the matching
 * free-spin dialog. It registers in Start and unregisters in OnDestroy. pars[0] picks the case;
 * the start popup reads its spin count from pars[1], and the result popup reads its count from
 * pars[1] and earned money from pars[2].
 */
using UnityEngine;
using Common.Utils;

public class FreeSpinManager : MonoBehaviour
{
    public FreeSpinStartDlg mFreeSpinStartDlg;
    public FreeSpinDlg mFreeSpinResultDlg;

    public static FreeSpinManager Instance = null;
    
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        EventManager.RegisterListener(EventManager.EVENTTYPE.SlotGameFreeSpin, OnSlotGameFreeSpin);
    }
    void OnDestroy()
    {
        EventManager.UnregisterListener(EventManager.EVENTTYPE.SlotGameFreeSpin, OnSlotGameFreeSpin);
    }
    private void OnSlotGameFreeSpin(EventManager.EVENTTYPE type, params object[] pars)
    {
        // These casts unbox, so pars[1] must hold a boxed int and pars[2] a boxed double, or an
        // InvalidCastException is thrown.
        FreeSpinType state = (FreeSpinType)pars[0];        

        switch (state)
        {          
            case FreeSpinType.StartFreeSpinPopupOpen :            
                int pFreeSpinCount = (int)pars[1];
                mFreeSpinStartDlg.gameObject.SetActive(true);
                mFreeSpinStartDlg.SetFreeSpinCnt(pFreeSpinCount);
                break;
            case FreeSpinType.ResultFreeSpinPopupOpen :
                int pResultFreeSpinCount = (int)pars[1];
                double pEarnedMoney = (double)pars[2];
                mFreeSpinResultDlg.gameObject.SetActive(true);
                // Amount and count are assigned before SetUp and PlaySound are called; other
                // FreeSpinType values do nothing.
                mFreeSpinResultDlg.mEarnedMoney = pEarnedMoney;
                mFreeSpinResultDlg.mFreeSpinCount = pResultFreeSpinCount;
                mFreeSpinResultDlg.SetUp();
                mFreeSpinResultDlg.PlaySound();
                break;
        }
    }
}
