/*
 * Displays the total bet as formatted by ChipUtils; clearing writes a literal zero instead.
 */
using UnityEngine;

public class TotalBetView : MonoBehaviour {
	
	public UILabel label;
	
	public void ClearChip() {
		label.text = "0";
	}
	
	public void Bet(double betMoney) {
		label.text = ChipUtils.ChipToString(betMoney);
	}
}
