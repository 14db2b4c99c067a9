/*
 * Popup for a table reset; both answers clear the scoreboard and close the popup, but only OK
 * sends the reset.
 */
using UnityEngine;

public class TableResetPopupView : MonoBehaviour {
	public UILabel chipLabel;

	// Use this for initialization
	public void Init() {
		// The cast binds before the multiply, so a min bet of 12.5 becomes 12 and shows "120
		// chips".
		chipLabel.text = (int)GlobalVariables.CurMinBet*10 +" chips";
	}
	
	public void OnResetOk() {
		SocketDBManager.Instance.SendTableReset();
		GameInfoManager.Instance.CurTableInfo.table.scoreboard.Clear();
		GameController.Instance.bigRoadMarker.Reset();
		gameObject.SetActive(false);
	}

	public void OnResetCancel() {
		GameInfoManager.Instance.CurTableInfo.table.scoreboard.Clear();
		gameObject.SetActive(false);
		TablePopupUIController.Instance.JoinView(true);
	}
}
