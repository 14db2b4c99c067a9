/*
 * Turns the table's socket messages into seat updates. The message name arrives first and its JSON
 * second. Each handled name is mapped with LitJson to its packet and passed to one private
 * handler, which finds the seat by userid and drives its user, chip and player-info objects. Seats
 * enter dicPlayerUserData on sit and leave it on stand. The static fields outlive the scene, so
 * Awake resets them. IsPlaying turns true at betStop and deal and false at betStart and result,
 * and CheckGotoLobby lets the user leave only while it is false.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Reads the table's socket replies (BlackjackReceiveSocket) and hands them on to the seats and to
/// the BlackjackUiController events. listUserData holds the table's seats, index 1 to 5.
/// </summary>
public class BlackjackGameController : GameObjectSingleton<BlackjackGameController>
{
	/// <summary>
	/// Static, so Awake sets it back to false for every new table scene.
	/// </summary>
	public static bool IsPlaying;
	public static int UserPosIndex;
	public static double RebetChip;
	public static double RebetJackpotChip;

	public List<BlackjackUserData> listUserData = new List<BlackjackUserData>();
	public BlackjackUser dealer;
	public UILabel labelJackpot;

	public List<int> socket_success_list = new List<int>();
	public List<int> socket_failure_list = new List<int>();

	/// <summary>
	/// Keyed by userid and holding only seated users; as a static it would keep the last table's
	/// seats if Awake did not clear it.
	/// </summary>
	static Dictionary<string, BlackjackUserData> dicPlayerUserData = new Dictionary<string, BlackjackUserData>();

	public static BlackjackUserData GetUserData
	{
		// Null while the local user has no seat, which makes every data == GetUserData test below
		// false.
		get { return GetUserDataForId(GlobalVariables.userLoginID); }
	}

	public static List<BlackjackUserData> GetListUserData
	{
		get { return Instance.listUserData; }
	}

	public static Dictionary<string, BlackjackUserData> GetDicPlayerUserData
	{
		get { return dicPlayerUserData; }
	}

	public static BlackjackUserData GetUserDataForId(string userid)
	{
		BlackjackUserData data;
		// A null userid becomes the empty key, because Dictionary throws on a null key; an unknown
		// id leaves data null.
		dicPlayerUserData.TryGetValue(userid ?? string.Empty, out data);
		return data;
	}

	public static string GetConvertChipValue(double chips)
	{
		return BlackjackTableButtonView_Normal.GetConvertChipValue(chips);
	}

	protected override void Awake()
	{
		base.Awake();
		IsPlaying = false;
		UserPosIndex = 0;
		dicPlayerUserData.Clear();
		GlobalVariables.gameType = GamePlayType.Blackjack;
		GlobalVariables.backButtonType = BackButtonType.BlackjackLobby;
		// When not logged in, userLoginID keeps the value it already had.
		if (GlobalVariables.IsLogin)
			GlobalVariables.userLoginID = GameInfoManager.Instance.UserInfo.userid;
		// Both listeners are removed in OnDestroy, so a destroyed controller gets no more
		// messages.
		EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackReceiveSocket, onReceiveSocket);
		EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackJackpotAmount, onJackpotAmount);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackReceiveSocket, onReceiveSocket);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackJackpotAmount, onJackpotAmount);
	}

	void onJackpotAmount(EventManager.EVENTTYPE type, params object[] pars)
	{
		// pars[0] must be a boxed double, or the unboxing cast throws; N0 rounds to whole units
		// with group separators, e.g. 1234.6 shows as 1,235 in an English culture.
		labelJackpot.text = ((double)pars[0]).ToString("N0");
	}

	public bool CheckGotoLobby()
	{
		return !IsPlaying;
	}

	public void BlackjackGoToLobby()
	{
		LoadingUIController.Instance.LoadingUIRoot.SetActive(true);
		LoadingUIController.Instance.LoadingUIRoot.GetComponent<LobbyLoading>().BlackjackLobbyLoadingStart();
	}

	void onReceiveSocket(EventManager.EVENTTYPE type, params object[] pars)
	{
		// pars[0] is the message name and pars[1] is its JSON; names not listed below are ignored.
		string json = (string)pars[1];
		switch ((string)pars[0])
		{
			case "enterRoom":
				EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackCheckSit, true);
				break;
			case "sit":
				onSit(JsonMapper.ToObject<Socket_Sit>(json));
				break;
			case "betStart":
				IsPlaying = false;
				EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackUserBetStart);
				break;
			case "betStop":
				IsPlaying = true;
				EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackUserBetStop);
				break;
			case "bet":
				onBet(JsonMapper.ToObject<Socket_Bet>(json));
				break;
			case "deal":
				onDeal(JsonMapper.ToObject<Socket_Deal>(json));
				break;
			case "card":
				onCard(JsonMapper.ToObject<Socket_Card>(json));
				break;
			case "userTurn":
				onUserTurn(JsonMapper.ToObject<Socket_Userturn>(json));
				break;
			case "action":
				onAction(JsonMapper.ToObject<Socket_Action>(json));
				break;
			case "insurancestart":
				EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackInsuranceChoice, true);
				break;
			case "insurancestop":
				EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackInsuranceChoice, false);
				break;
			case "insurance":
				onInsurance(JsonMapper.ToObject<Socket_Insurance>(json));
				break;
			case "betdouble":
				// Only the userid is read here, and an unknown user is ignored.
				BlackjackUserData doubled = GetUserDataForId(JsonMapper.ToObject<SocketBase>(json).userid);
				if (doubled != null)
					doubled.user.BetDoubleChip();
				break;
			case "result":
				onResult(JsonMapper.ToObject<Socket_Result>(json));
				break;
		}
	}

	/// <summary>
	/// pos 0 is the user standing up.
	/// </summary>
	void onSit(Socket_Sit sit)
	{
		BlackjackUserData data;
		if (sit.pos > 0)
		{
			// pos must match some seat's index; the sitting user's dictionary entry is replaced
			// with this seat.
			data = listUserData.Find(d => d.index == sit.pos);
			data.user.SetUser(sit, sit.userid == GlobalVariables.userLoginID);
			data.user.isMine = sit.userid == GlobalVariables.userLoginID;
			data.isSit = true;
			dicPlayerUserData[sit.userid] = data;
		}
		else
		{
			data = GetUserDataForId(sit.userid);
			// A stand-up from a user with no seat changes nothing and raises no event.
			if (data == null)
				return;
			data.user.sitNumber = 0;
			data.isSit = false;
			dicPlayerUserData.Remove(sit.userid);
		}
		// Listeners get the seat in both cases, and its isSit tells sitting from standing.
		EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackUserSit, data);
	}

	/// <summary>
	/// chips is the seat's new total for the bet type; a total of 0 clears the seat's bets.
	/// </summary>
	void onBet(Socket_Bet bet)
	{
		BlackjackUserData data = GetUserDataForId(bet.userid);
		if (data == null)
			return;
		if (bet.chips <= 0)
			data.user.ClearChips();
		else
			data.user.BetChip(bet.chips, bet.betType == BlackjackUserChipController.settle_type.jackpot);
		// This is a reference comparison, true only for the local user's seat.
		if (data == GetUserData)
			EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackUserBetting);
	}

	/// <summary>
	/// A deal for more than the seat has on the table is a rebet: the chips are laid down again.
	/// </summary>
	void onDeal(Socket_Deal deal)
	{
		BlackjackUserData data = GetUserDataForId(deal.userid);
		if (data == null)
			return;
		// E.g. 100 main and 0 jackpot on the table against a deal of 100 and 50: 100 < 150, so
		// both stakes are laid again; equal totals lay nothing.
		if (data.userChip.beted_chip + data.userChip.beted_jackpot_chip < deal.chips + deal.jackpotChips)
			data.user.StartCoroutine(data.user.RebetChip(deal.chips, deal.jackpotChips));
		IsPlaying = true;
		if (data == GetUserData)
			EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackUserDeal);
	}

	void onCard(Socket_Card card)
	{
		// The id "dealer" picks the dealer; any other id must be seated, or the card and its
		// remaining-count event are dropped.
		BlackjackUser user = card.userid == "dealer" ? dealer : null;
		if (user == null)
		{
			BlackjackUserData data = GetUserDataForId(card.userid);
			if (data == null)
				return;
			user = data.user;
		}
		EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackCardRemain, card.remain);
		user.UICard.SetActive(true);
		// The seat's gameMode and splitMode are read now, as the card arrives, and passed along
		// with it.
		user.StartCoroutine(user.card_devide_end(card, user.isDealer, user.gameMode, user.splitMode));
	}

	/// <summary>
	/// The seat whose turn it is shows its timer; on the user's own turn split is offered when the
	/// server allows it and double on the first two cards.
	/// </summary>
	void onUserTurn(Socket_Userturn turn)
	{
		foreach (BlackjackUserData seat in dicPlayerUserData.Values)
			seat.playerInfo.ShowTimer(seat.user.userid == turn.userid);
		BlackjackUserData data = GetUserDataForId(turn.userid);
		if (data != null && data == GetUserData)
			EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackUserTurn, turn.split == 1, data.user.cards_front.Count == 2 && data.user.gameMode == BlackjackUser.GameMode.normal);
	}

	void onAction(Socket_Action action)
	{
		BlackjackUserData data = GetUserDataForId(action.userid);
		if (data == null)
			return;
		// The timer hides for any action, including one not named below.
		data.playerInfo.ShowTimer(false);
		switch (action.action)
		{
			case "hit":
				data.playerInfo.ShowUserStateUI(BlackjackPlayerInfo.UserStateUI.Hit);
				break;
			case "stand":
				data.playerInfo.ShowUserStateUI(BlackjackPlayerInfo.UserStateUI.Stand);
				// Standing on the front hand of a split moves play to the back hand; other stands
				// end here.
				if (data.user.gameMode == BlackjackUser.GameMode.split && data.user.splitMode == BlackjackUser.SplitMode.front)
					data.user.split_to_back();
				break;
			case "split":
				data.playerInfo.ShowUserStateUI(BlackjackPlayerInfo.UserStateUI.Split);
				data.user.Split();
				data.cardPlayer.Split();
				break;
			case "double":
				data.playerInfo.ShowUserStateUI(BlackjackPlayerInfo.UserStateUI.Double);
				// Double only shows its state; the doubled stake comes with the separate betdouble
				// message.
				break;
		}
		if (data == GetUserData)
			EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackUserAction);
	}

	void onInsurance(Socket_Insurance insurance)
	{
		BlackjackUserData data = GetUserDataForId(insurance.userid);
		// Any answer other than taking insurance is dropped, and nothing is shown.
		if (data == null || insurance.answer != Socket_Insurance.Answer.insurance)
			return;
		data.user.BetInsurance();
		data.playerInfo.ShowUserStateUI(BlackjackPlayerInfo.UserStateUI.Insurance);
	}

	/// <summary>
	/// Each seat's hands (one, or two after a split) are settled and its balance shown; the round
	/// then ends and the table's jackpot is asked again.
	/// </summary>
	void onResult(Socket_Result result)
	{
		foreach (Socket_Result.Result_2 seat in result.result)
		{
			BlackjackUserData data = GetUserDataForId(seat.userid);
			if (data == null)
				continue;
			// i is the hand index: 0 for the front hand and 1 for the back hand after a split.
			for (int i = 0; i < seat.result.Length; i++)
			{
				switch (seat.result[i].result)
				{
					case Socket_Result.Result_2.Result_3.ResultType.win:
						data.user.win(seat.balance, i);
						break;
					case Socket_Result.Result_2.Result_3.ResultType.push:
						data.user.push(seat.balance, i);
						break;
					// Every result that is neither win nor push settles as a loss.
					default:
						data.user.lose(seat.balance, i);
						break;
				}
			}
			data.user.balance = seat.balance;
			data.playerInfo.SetResult(seat.balance);
			data.playerInfo.SetRoyalCombo(seat.combo);
			// Only the local user's balance is copied into the shared user info.
			if (data == GetUserData)
				GameInfoManager.Instance.UserInfo.balance = seat.balance;
		}
		// The dealer's result runs once, after every seat has settled.
		dealer.StartCoroutine(dealer.result_direction(true));
		IsPlaying = false;
		EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackUserResult);
		EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackCallJackpotAmount);
	}
}
