/*
 * Keeps one total per bet spot in chips, and every change redraws the label with the sum of all
 * spots, formatted by ChipUtils.
 */
using Baccarat;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chips a seat has on each spot, and what happens to them at the end of the round.
/// </summary>
public class UserChipView : MonoBehaviour
{
	public int sitIndex;
	public UILabel chipLabel;
	public GameObject winEffect;

	public Dictionary<Location, double> chips = new Dictionary<Location, double>();

	public void Bet(BetUser betInfo)
	{
		// A spot with no bet yet reads as 0, so bets on the same spot add up: 100 then 50 on
		// Player gives 150.
		chips.TryGetValue(betInfo.betType, out double money);
		chips[betInfo.betType] = money + betInfo.betMoney;
		ShowChips();
	}

	public void ClearChip(UserData user)
	{
		chips.Clear();
		ShowChips();
		winEffect.SetActive(false);
	}

	public void NaturalWinner(Location location, double money)
	{
		// A win replaces the spot's amount with the paid money instead of adding to it.
		chips[location] = money;
		ShowChips();
		winEffect.SetActive(true);
	}

	public void RoyalWinner(Location location, double money)
	{
		NaturalWinner(location, money);
	}

	public void Lose(Location location)
	{
		chips.Remove(location);
		ShowChips();
	}

	public void UserWinAnimation(Location location)
	{
		chips.Remove(location);
		ShowChips();
	}

	public void UserWinAnimation()
	{
		chips.Clear();
		ShowChips();
		winEffect.SetActive(true);
	}

	private void ShowChips()
	{
		double total = 0;
		foreach (double money in chips.Values)
			total += money;
		chipLabel.text = ChipUtils.ChipToString(total);
	}
}
