/*
 * Shows or hides a marker on the player or banker side, and remembers which side was set last so
 * that a win or a payout can clear it.
 */
using UnityEngine;

public class MaxBettingUserMark : MonoBehaviour {

	public GameObject PlayerDefault;
	public GameObject BankerDefault;
	private Baccarat.HandType curHand;


	public void SetPipingUser(Baccarat.HandType hand, bool isShow) {
		// In Speed mode only showing is skipped, and curHand keeps its old value; hiding still
		// goes through.
		if (isShow && GlobalVariables.curGameMode == Baccarat.GameMode.Speed) {
			return;
		}

		curHand = hand;
		if (curHand == Baccarat.HandType.Player) {
			PlayerDefault.SetActive(isShow);
		} else {
			BankerDefault.SetActive(isShow);
		}
	}

	public void Winner(Baccarat.HandType hand) {
		if (curHand == Baccarat.HandType.Player) {
			if (hand == Baccarat.HandType.Player) {
				PlayerDefault.SetActive(false);
			}
		} else {
			if (hand == Baccarat.HandType.Banker) {
				BankerDefault.SetActive(false);
			}
		}
	}

	public void Payout() {
		PlayerDefault.SetActive(false);
		BankerDefault.SetActive(false);
	}
}
