/*
 * Free spin start dialog: it shows the count, and its start touch raises the free spin start event
 * with SlotGameController.freeSpinCount, then hides the dialog.
 */
using UnityEngine;

public class FreeSpinStartDlg : MonoBehaviour
{
	public UILabel mFreeSpinCount;

	public void SetFreeSpinCnt(int count)
	{
		mFreeSpinCount.text = count.ToString();
	}

	public void TouchEvent_Start()
	{
		EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotGameFreeSpin, new object[] { FreeSpinType.StartFreeSpinGame, SlotGameController.freeSpinCount });
		gameObject.SetActive(false);
	}
}
