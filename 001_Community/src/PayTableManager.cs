/*
 * Singleton for a paged pay table: the open button swaps in the info panel, left and right step
 * through m_PayTablePage with wraparound, and close returns to page 0 and restores the button.
 * Each action first plays its own capped button sound. One page is active at a time, tracked by
 * m_PayTableIndex, and the page array must not be empty.
 */
using UnityEngine;

public class PayTableManager : MonoBehaviour
{
    public static PayTableManager Instance = null;

    public GameObject m_PayTableButton;
    public GameObject m_PayTableInfo;
    public GameObject[] m_PayTablePage;
    int m_PayTableIndex = 0;

    void Awake()
    {
        Instance = this;
    }
    
    public void TouchEvent_PayTable()
    {
        SoundManager.PlayCappedSFX("Slot_PayTable_Button", "Slot_Button", float.MaxValue, float.MaxValue, Vector3.zero);
        m_PayTableButton.SetActive(false);
        m_PayTableInfo.SetActive(true);
    }

    public void TouchEvent_PayTableLeft()
    {
        SoundManager.PlayCappedSFX("Slot_PayTable_Next_Button", "Slot_Button", float.MaxValue, float.MaxValue, Vector3.zero);
        m_PayTablePage[m_PayTableIndex].SetActive(false);
        // Wraps from the first page to the last, e.g. with 4 pages index 0 becomes 3.
        m_PayTableIndex--;
        if (m_PayTableIndex < 0)
            m_PayTableIndex = m_PayTablePage.Length - 1;
        m_PayTablePage[m_PayTableIndex].SetActive(true);
    }
    public void TouchEvent_PayTableRight()
    {
        SoundManager.PlayCappedSFX("Slot_PayTable_Next_Button", "Slot_Button", float.MaxValue, float.MaxValue, Vector3.zero);
        m_PayTablePage[m_PayTableIndex].SetActive(false);
        m_PayTableIndex++;
        // Wraps past the last page to the first, e.g. with 4 pages index 3 becomes 0.
        if (m_PayTableIndex >= m_PayTablePage.Length)
            m_PayTableIndex = 0;
        m_PayTablePage[m_PayTableIndex].SetActive(true);
    }

    public void TouchEvent_PayTableClose()
    {
        SoundManager.PlayCappedSFX("Slot_PayTable_BackToGame_Button", "Slot_Button", float.MaxValue, float.MaxValue, Vector3.zero);
        m_PayTableIndex = 0;

        // All pages go off first so page 0 alone shows on the next open, whichever page was left
        // active.
        foreach (GameObject tempObj in m_PayTablePage)
            tempObj.SetActive(false);

        m_PayTablePage[0].SetActive(true);
        m_PayTableInfo.SetActive(false);
        m_PayTableButton.SetActive(true);
    }

}
