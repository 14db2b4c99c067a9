/*
 * Keeps a seat's stake for each bet kind and rebuilds the matching chip stack from it with
 * ChipUtils.ConvertCoinsToChip. The result coroutines wait one second and then empty the stack of
 * the settled hand, the insurance or the jackpot. Init sets every stake back to zero and empties
 * every stack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A seat's chips on the table: the stakes of each bet kind and the chip stacks that show them.
/// </summary>
public class BlackjackUserChipController : MonoBehaviour
{
	public enum settle_type
	{
		normal,
		jackpot,
	}

	public double beted_chip;
	public double beted_pair_chip;
	public double beted_jackpot_chip;
	public double beted_insurance;
	public double beted_split;
	public double beted_double;

	public List<ChipModel> chipStack = new List<ChipModel>();
	public List<ChipModel> jackpotChipStack = new List<ChipModel>();
	public List<ChipModel> splitChipStack = new List<ChipModel>();
	public List<ChipModel> insuranceChipStack = new List<ChipModel>();

	public void Init()
	{
		beted_chip = 0;
		beted_pair_chip = 0;
		beted_jackpot_chip = 0;
		beted_insurance = 0;
		beted_split = 0;
		beted_double = 0;
		clear_chip();
	}

	/// <summary>
	/// Sets the stake of the kind to chips and lays its stack down.
	/// </summary>
	public void bet_chip(double chips, bool isAnimation, bool isJackpot)
	{
		if (isJackpot)
		{
			beted_jackpot_chip = chips;
			// A fresh list is used each time, so the stack matches the new stake instead of adding
			// to the old one.
			jackpotChipStack = ChipUtils.ConvertCoinsToChip(chips, new List<ChipModel>());
		}
		else
		{
			beted_chip = chips;
			chipStack = ChipUtils.ConvertCoinsToChip(chips, new List<ChipModel>());
		}
	}

	public void clear_chip()
	{
		beted_chip = 0;
		// Only the main and jackpot stakes are zeroed here; the other stakes stay until Init.
		beted_jackpot_chip = 0;
		chipStack.Clear();
		jackpotChipStack.Clear();
		splitChipStack.Clear();
		insuranceChipStack.Clear();
	}

	public IEnumerator StartReBetSetting(double chips, double jackpotChips)
	{
		bet_chip(chips, true, false);
		// The jackpot stack follows the main one 0.3 seconds later.
		yield return new WaitForSeconds(0.3f);
		bet_chip(jackpotChips, true, true);
	}

	public void BettingForSplit()
	{
		// The split hand gets a stack of the same value as the main stake.
		splitChipStack = ChipUtils.ConvertCoinsToChip(beted_chip, new List<ChipModel>());
	}

	public void insurance_betting()
	{
		// Insurance is half the main stake: a stake of 100 gives a stack of 50.
		insuranceChipStack = ChipUtils.ConvertCoinsToChip(beted_chip / 2, new List<ChipModel>());
	}

	public void StartSplitAnim()
	{
		PlayAnimation("ani_chip_split00");
	}

	public void ChangeSplitAnim()
	{
		PlayAnimation("ani_chip_split01");
	}

	/// <summary>
	/// splitIndex 0 is the main (front) hand, 1 the back hand after a split.
	/// </summary>
	public IEnumerator winGetBalance(int splitIndex, bool isBlackjack)
	{
		yield return new WaitForSeconds(1f);
		Stack(splitIndex).Clear();
	}

	public IEnumerator lose(int splitIndex)
	{
		yield return new WaitForSeconds(1f);
		Stack(splitIndex).Clear();
	}

	public IEnumerator push(int splitIndex)
	{
		yield return new WaitForSeconds(1f);
		Stack(splitIndex).Clear();
	}

	public IEnumerator insuranceResultSetting(bool isWin)
	{
		yield return new WaitForSeconds(1f);
		insuranceChipStack.Clear();
	}

	public IEnumerator win_jackpot_get_balance()
	{
		yield return new WaitForSeconds(1f);
		jackpotChipStack.Clear();
	}

	public IEnumerator loseJackpot()
	{
		yield return new WaitForSeconds(1f);
		jackpotChipStack.Clear();
	}

	List<ChipModel> Stack(int splitIndex)
	{
		// Any index other than 0 picks the split stack.
		return splitIndex == 0 ? chipStack : splitChipStack;
	}

	void PlayAnimation(string clip)
	{
		Animation ani = GetComponent<Animation>();
		// Without an Animation component, the clip is skipped.
		if (ani != null)
			ani.Play(clip);
	}
}
