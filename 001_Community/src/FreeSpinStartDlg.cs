using UnityEngine;

public class FreeSpinStartDlg : MonoBehaviour
{
	public UILabel mFreeSpinCount;

	public void SetFreeSpinCnt(int count)
	{
		mFreeSpinCount.text = count.ToString();
	}
}
