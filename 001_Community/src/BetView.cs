using Baccarat;
using UnityEngine;

/// <summary>
/// The local user's bet on one spot of the table.
/// </summary>
public class BetView : MonoBehaviour
{
	public Location location;
	public UILabel label;

	public void Bet(UserData user)
	{
		gameObject.SetActive(true);
		double money = location == Location.Player ? user.player : location == Location.Banker ? user.banker : location == Location.Tie ? user.tie
			: location == Location.PlayerPair ? user.pp : location == Location.BankerPair ? user.bp : user.jackpot;
		label.text = ChipUtils.ChipToString(money);
	}

	public void ClearChip()
	{
		label.text = "0";
		gameObject.SetActive(false);
	}
}
