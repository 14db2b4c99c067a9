/*
 * Shows a win amount on its label, formatted by ChipUtils.
 */
using UnityEngine;

public class WinNumberView : MonoBehaviour
{
	public UILabel label;

	public void SetNumber(double number)
	{
		label.text = ChipUtils.ChipToString(number);
	}
}
