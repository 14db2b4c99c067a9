using UnityEngine;

/// <summary>
/// The pay lines shown over the reels, indexed by line number from 1, as SlotLine colours them.
/// </summary>
public class WinnerLine : MonoBehaviour
{
	public SlotLine[] mLines;

	public void DrawLine(int nLine, int nColorIndex)
	{
		mLines[nLine].LineSetUp(nLine, nColorIndex);
	}

	public void HideLine(int nLine)
	{
		mLines[nLine].StageClear();
	}
}
