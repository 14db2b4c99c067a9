/*
 * Shared static slot state and handlers for slot events. Register attaches six handlers to
 * EventManager and Unregister detaches the same six. A spin starts with the reel-start event,
 * which disables the spin button and sends the spin request. The reply is stored in lastSpin and
 * starts the reels. ShowResult then turns the stopped spin's packet into effects and money.
 * SpinEnd either brings the button back or starts the next auto or free spin. Free spin progress
 * (freeSpining, freeSpinCount, freeSpinTotal) carries across spins here and is reset by the free
 * spin start and end events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The slot's shared state and the place where its events meet. SlotGameManager registers the
/// listeners for the life of the stage scene.
/// </summary>
public static class SlotGameController
{
	/// <summary>
	/// Latest balance, taken from a spin result or a finished bonus round.
	/// </summary>
	public static double userMoney;
	public static int curLineNum;
	public static int curBetIndex;
	public static int minBetIndex;
	public static int maxBetIndex;
	public static int freeSpinCount;
	public static double curBetMoney;
	public static double curTotalBetMoney;
	public static bool autoSpinCheck;
	public static bool muteAudio;
	public static bool freeSpining;
	public static float reelTime = 0.8f;
	public static SlotStageName currentStageName = SlotStageName.Lasvegas;
	public static ArrayList LineInfo;
	/// <summary>
	/// Set from each spin reply just before the reels start.
	/// </summary>
	public static SpinPacket lastSpin;
	/// <summary>
	/// Sum of the wins in the current free spin run; it is reset to 0 when a run starts.
	/// </summary>
	static double freeSpinTotal;
	/// <summary>
	/// Server error code for a balance too low to spin; SpinRefused opens the coin shop on it.
	/// </summary>
	const int NotEnoughBalance = 3001;

	/// <summary>
	/// The six pairs here must match those in Unregister, or a handler stays attached after the
	/// stage scene is gone.
	/// </summary>
	public static void Register()
	{
		EventManager.RegisterListener(EventManager.EVENTTYPE.SlotReelStart, OnSlotReelStart);
		EventManager.RegisterListener(EventManager.EVENTTYPE.SlotShowPayLine, OnSlotShowPayLine);
		EventManager.RegisterListener(EventManager.EVENTTYPE.SlotWebCommunications, OnSlotWebCommunication);
		EventManager.RegisterListener(EventManager.EVENTTYPE.SlotGameResult, OnSlotGameResult);
		EventManager.RegisterListener(EventManager.EVENTTYPE.SlotGameFreeSpin, OnSlotGameFreeSpin);
		EventManager.RegisterListener(EventManager.EVENTTYPE.SlotBonusGame, OnSlotBonusGame);
	}

	public static void Unregister()
	{
		EventManager.UnregisterListener(EventManager.EVENTTYPE.SlotReelStart, OnSlotReelStart);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.SlotShowPayLine, OnSlotShowPayLine);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.SlotWebCommunications, OnSlotWebCommunication);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.SlotGameResult, OnSlotGameResult);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.SlotGameFreeSpin, OnSlotGameFreeSpin);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.SlotBonusGame, OnSlotBonusGame);
	}

	/// <summary>
	/// Raises events that hide every box effect and clear all pay lines, so the listeners do the
	/// actual work.
	/// </summary>
	public static void ClearSlotEffect()
	{
		EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotBoxEffect, new object[] { (int)SlotBoxType.HideAllBox });
		EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotShowPayLine, new object[] { payLineOption.clearAllLine });
	}

	static void OnSlotReelStart(EventManager.EVENTTYPE type, params object[] pars)
	{
		// The spin button goes off before the spin request is sent; SpinEnd or SpinRefused turns
		// it back on.
		SlotGameManager.Instance.SetSpinBtn(false);
		EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotPlayBGM, new object[] { (int)SlotBGMType.Play, (int)currentStageName, freeSpining });
		EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotWebCommunications, new object[] { (int)SlotCallBackType.SendSlotSpin });
	}

	/// <summary>
	/// The pay lines the line buttons show, drawn by the slot page's lines.
	/// </summary>
	static void OnSlotShowPayLine(EventManager.EVENTTYPE type, params object[] pars)
	{
		WinnerLine lines = SlotGameManager.Instance.mWinnerLine;
		switch ((payLineOption)pars[0])
		{
			case payLineOption.payLinePlus:
				// The pay line number is passed as both arguments of DrawLine.
				lines.DrawLine((int)pars[1], (int)pars[1]);
				break;
			case payLineOption.payLineMinus:
				lines.HideLine((int)pars[1]);
				break;
			case payLineOption.clearAllLine:
				for (int i = 1; i < lines.mLines.Length; i++)
					lines.HideLine(i);
				break;
			case payLineOption.drawAllLine:
				for (int i = 1; i <= SlotGameData.stageMaxLine; i++)
					lines.DrawLine(i, i);
				break;
		}
	}

	static void OnSlotWebCommunication(EventManager.EVENTTYPE type, params object[] pars)
	{
		switch ((SlotCallBackType)(int)pars[0])
		{
			// The bet range is set from the start packet before the start screen is shown.
			case SlotCallBackType.RecvSlotStart:
				SetBetRange((SlotStartPacket)pars[1]);
				SlotGameManager.Instance.ShowStart((SlotStartPacket)pars[1]);
				break;
			case SlotCallBackType.RecvSlotSpin:
				lastSpin = (SpinPacket)pars[1];
				SlotGameManager.Instance.StartReels(lastSpin);
				break;
		}
	}

	/// <summary>
	/// The bet table is the level's (SlotGameData); the server's min and max bet bound it and its
	/// last line bet (or the running free spin's bet) is the current one, on every line.
	/// </summary>
	static void SetBetRange(SlotStartPacket packet)
	{
		double[] bettingMoney = SlotGameData.bettingMoney;
		// A min bet that is not in the table gives IndexOf -1, which is raised to 0, so the
		// table's first entry becomes the minimum.
		minBetIndex = System.Math.Max(0, System.Array.IndexOf(bettingMoney, (double)packet.min_bet));
		// A max bet that is not in the table falls back to the last entry.
		maxBetIndex = System.Array.IndexOf(bettingMoney, (double)packet.max_bet);
		if (maxBetIndex < 0)
			maxBetIndex = bettingMoney.Length - 1;
		// During a running free spin the free spin's bet is kept; otherwise the last line bet is
		// used.
		double bet = packet.free_spin_info == null ? packet.last_line_bet : packet.free_spin_info.bet_money;
		// The bet's index is clamped into the min to max range, and a missing bet (-1) becomes
		// minBetIndex. Example: with the table {10, 20, 50, 100}, min 20 (index 1), max 50 (index
		// 2) and last bet 100 (index 3), the index is clamped to 2, so the bet is 50.
		curBetIndex = System.Math.Min(System.Math.Max(System.Array.IndexOf(bettingMoney, bet), minBetIndex), maxBetIndex);
		curBetMoney = bettingMoney[curBetIndex];
		curLineNum = SlotGameData.stageMaxLine;
		// The total bet is the line bet times the lines, for example 50 × 25 = 1250.
		curTotalBetMoney = curBetMoney * curLineNum;
	}

	/// <summary>
	/// The reels have stopped: the cells are boxed, the win shown and celebrated, the balance
	/// updated, free spins, jackpots and the bonus round raised, and the next spin made possible.
	/// </summary>
	public static void ShowResult(SpinPacket packet)
	{
		userMoney = packet.balance;
		// A null normal_match becomes an empty list, so no line boxes are drawn.
		List<SpinPacket.Normal> lines = new List<SpinPacket.Normal>(packet.normal_match ?? new SpinPacket.Normal[0]);
		for (int i = 0; i < lines.Count; i++)
			EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotBoxEffect, new object[] { (int)SlotBoxType.DrawNormalBox, lines, i });
		if (packet.scatter_match != null && packet.scatter_match.Length > 0)
			EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotBoxEffect, new object[] { (int)SlotBoxType.DrawScatterBox, Cells(packet.scatter_match) });
		if (packet.bonus_match != null && packet.bonus_match.columns != null)
			EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotBoxEffect, new object[] { (int)SlotBoxType.DrawBonusBox, Cells(packet.bonus_match.columns) });
		EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotGameResult, new object[] { (int)ResultType.LineGameMoney, packet.win_money_sum });
		SlotGameManager.Instance.ShowWin(packet.win_money_sum);
		SlotGameManager.Instance.ShowJackpot(packet.grand_jackpot_amount);
		// Reads _inst directly, so the singleton's Instance getter cannot create a
		// SlotUIController here.
		if (SlotUIController._inst != null)
			SlotUIController.SetJackPotLabel(packet.grand_jackpot_amount);
		EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotAddEarnMoneyOnTopUI, packet.balance, packet.win_money_sum);
		// Set when any jackpot matched; below, this makes the result return without ending the
		// spin.
		SlotGameManager.Instance.mJackpotEffect = packet.jackpot_match != null && packet.jackpot_match.Length > 0;
		if (SlotGameManager.Instance.mJackpotEffect)
			EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotGameResult, new object[] { ResultType.GrandJackpotEffect, packet.win_money_sum });

		// Within a run, the wins add up and the remaining count comes from the server, so a spin
		// that retriggers can raise it.
		if (freeSpining)
		{
			freeSpinTotal += packet.win_money_sum;
			freeSpinCount = packet.freespin_count;
			EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotGameFreeSpin, new object[] { (int)FreeSpinType.FreeSpinRemainCount, freeSpinCount });
			EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotGameFreeSpin, new object[] { (int)FreeSpinType.FreeSpinWinTotal, packet.win_money_sum, freeSpinTotal });
			SlotGameManager.Instance.ShowFreeSpin(freeSpinCount, packet.win_money_sum, freeSpinTotal);
		}
		// Only one follow-up happens, in this order. Free spins won outside a run open the start
		// popup, and a run that reaches 0 opens its result popup. A jackpot returns with the spin
		// left open. A bonus match starts the bonus effect, a win plays one of two effects, and
		// otherwise the spin simply ends.
		if (!freeSpining && packet.freespin_count > 0)
		{
			freeSpinCount = packet.freespin_count;
			EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotGameFreeSpin, new object[] { FreeSpinType.StartFreeSpinPopupOpen, freeSpinCount });
		}
		else if (freeSpining && freeSpinCount <= 0)
			EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotGameFreeSpin, new object[] { FreeSpinType.ResultFreeSpinPopupOpen, packet.free_spin_information.total_count, freeSpinTotal });
		else if (SlotGameManager.Instance.mJackpotEffect)
			return;
		else if (packet.bonus_match != null && packet.bonus_match.columns != null)
			SlotGameManager.Instance.SendMessage("BonusGameEffect");
		else if (packet.win_money_sum > 0 && WinEffSystem.Instance != null)
		{
			// SpinEnd is not called here; OnSlotGameResult calls it when AfterWinMoneyEffect
			// arrives.
			WinEffSystem.Instance.gameObject.SetActive(true);
			WinEffSystem.Instance.WinMoneyResultAniStart(packet.win_money_sum, curTotalBetMoney);
		}
		else if (packet.win_money_sum > 0 && SlotGameManager.Instance.m_NewWinEff != null)
		{
			// With this effect, the spin ends at once instead of waiting for AfterWinMoneyEffect.
			SlotGameManager.Instance.ShowWinEffect(packet.win_money_sum, curTotalBetMoney);
			SpinEnd();
		}
		else
			SpinEnd();
	}

	/// <summary>
	/// Turns [column, row] pairs into flat indices (column - 1) * 3 + row with three cells per
	/// column, so [2, 1] gives 4.
	/// </summary>
	static ArrayList Cells(int[][] cells)
	{
		ArrayList list = new ArrayList();
		foreach (int[] cell in cells)
			list.Add((cell[0] - 1) * 3 + cell[1]);
		return list;
	}

	/// <summary>
	/// The buttons come back, or the next spin starts while auto or free spins run.
	/// </summary>
	static void SpinEnd()
	{
		// Example: during a run with 3 free spins left the next spin starts; with 0 left and auto
		// spin off, the button comes back.
		if (autoSpinCheck || (freeSpining && freeSpinCount > 0))
			SlotGameManager.Instance.OnClickSpinBtn();
		else
			SlotGameManager.Instance.SetSpinBtn(true);
	}

	/// <summary>
	/// The server refused the spin: auto spin stops and the buttons come back; a balance refusal
	/// opens the coin shop, as too few coins do before a spin.
	/// </summary>
	public static void SpinRefused(int errorCode)
	{
		// Only code 3001 opens the coin shop; any other code just stops auto spin and restores the
		// button.
		if (errorCode == NotEnoughBalance)
			CommonManager.Instance.m_TopView.TouchEvent_CoinShop();
		// The auto stop button and SlotUIController's auto state are reset only while auto spin
		// was on.
		if (autoSpinCheck && Slot_AutoSpin.Instance != null)
			Slot_AutoSpin.Instance.m_AutoStop.SetActive(false);
		if (autoSpinCheck && SlotUIController._inst != null)
			SlotUIController.AutoStop();
		autoSpinCheck = false;
		SlotGameManager.Instance.SetSpinBtn(true);
	}

	static void OnSlotGameResult(EventManager.EVENTTYPE type, params object[] pars)
	{
		if ((ResultType)(int)pars[0] == ResultType.AfterWinMoneyEffect)
			SpinEnd();
	}

	/// <summary>
	/// A bonus round has ended: its money is in the balance and the slot plays on.
	/// </summary>
	static void OnSlotBonusGame(EventManager.EVENTTYPE type, params object[] pars)
	{
		// pars[2] is the new balance as a boxed double and goes to both userMoney and the
		// manager's coins; pars[1] is passed to the top UI with it.
		userMoney = SlotGameManager.Instance.mMyCoins = (double)pars[2];
		EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotAddEarnMoneyOnTopUI, pars[2], pars[1]);
		SpinEnd();
	}

	static void OnSlotGameFreeSpin(EventManager.EVENTTYPE type, params object[] pars)
	{
		switch ((FreeSpinType)(int)pars[0])
		{
			// A run starts: the flag is set and the total reset, and SpinEnd spins at once while
			// freeSpinCount is above 0.
			case FreeSpinType.StartFreeSpinGame:
				freeSpining = true;
				freeSpinTotal = 0;
				SlotGameManager.Instance.ShowFreeSpin(freeSpinCount, 0, 0);
				SpinEnd();
				break;
			// A run ends with the count cleared, so SpinEnd spins again only when auto spin is on.
			case FreeSpinType.EndFreeSpinGame:
				freeSpining = false;
				freeSpinCount = 0;
				SlotGameManager.Instance.ShowFreeSpin(0, 0, 0);
				SpinEnd();
				break;
		}
	}
}
