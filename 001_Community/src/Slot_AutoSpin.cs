/*
 * Handles the auto-spin buttons. Starting shows the m_AutoStop object and asks SlotGameManager to
 * switch auto on and then spin, while stopping hides the object and clears the manager's mbAuto
 * flag.
 */
using System;
using UnityEngine;

/// <summary>
/// Auto Spin버튼 클릭시 프로세스 처리 클레스
/// </summary>
public class Slot_AutoSpin : MonoBehaviour
{
    public static Slot_AutoSpin Instance = null;

    private void Awake()
    {
        Instance = this;
    }

    public GameObject m_AutoStop;

    /// <summary> 정지버튼 ON </summary>
    public void TouchEvent_AutoSpin()
    {
        // Stops other sound effects first so the button sound plays alone.
        SoundManager.StopSFX();
        SoundManager.PlayCappedSFX("Slot_AutoSpin_Button", "Slot_Button", float.MaxValue, float.MaxValue);
        AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.inslot_auto_spin, String.Empty);
        m_AutoStop.SetActive(true);
        SlotGameManager.Instance.OnClickAutoBtn();
		SlotGameManager.Instance.OnClickSpinBtn();
    }

    /// <summary> 연속스핀 스핀버튼 클릭 </summary>
    public void TouchEvent_StopSpin()
    {
        SoundManager.StopSFX();
        SoundManager.PlayCappedSFX("Slot_AutoSpin_Stop_Button", "Slot_Button", float.MaxValue, float.MaxValue);

        // Same steps as TouchEvent_AutoSpin, except for the sound name and the lack of a tracking
        // event.
        m_AutoStop.SetActive(true);
		SlotGameManager.Instance.OnClickAutoBtn();
        SlotGameManager.Instance.OnClickSpinBtn();
    }

    /// <summary> 정지버튼 OFF </summary>
    public void TOuchEvent_AutoStop()
    {
        SoundManager.PlayCappedSFX("Slot_AutoSpin_Stop_Button", "Slot_Button", float.MaxValue, float.MaxValue);
        AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.inslot_auto_spin_stop, String.Empty);
        m_AutoStop.SetActive(false);
        // Ends auto mode by clearing the flag directly rather than through OnClickAutoBtn.
        SlotGameManager.Instance.mbAuto = false;
    }
}
