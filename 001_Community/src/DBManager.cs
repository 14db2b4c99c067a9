/*
 * Sends every server request of the game. Each public method names one URI and its parameters and
 * calls Send, which posts them through a CookieWeb coroutine on this object. Send hands the reply,
 * mapped by Parse, to the callback. A failed call, or a reply carrying error_code, never reaches
 * the callback: it is logged and, for the spin request only, passed on to
 * SlotGameController.SpinRefused. The public b-prefixed flags go out with the next SendSpin only.
 */
using System;
using LitJson;
using UnityEngine;

public class DBManager : GameObjectSingleton<DBManager>
{
	[System.NonSerialized]
	public bool bFreeSpin = false;
	[System.NonSerialized]
	public bool bBonusTest = false;
	[System.NonSerialized]
	public bool bFiveInRow = false;
	[System.NonSerialized]
	public bool bCheatJackpot = false;
	[System.NonSerialized]
	public bool bCheatUltimate = false;

	public void SendLogin<T>(Action<T> callback)
	{
		// Login is the only request that passes true for setCookie; it sends the device's unique
		// identifier as userid, with service type 2 and login type 0.
		Send<string>("/account/login", (text) =>
		{
			// server_time counts seconds from the Unix epoch, so 86400 gives a login_Time one day
			// after it.
			GlobalVariables.loginPacket = JsonMapper.ToObject<LoginPacket>(text);
			GlobalVariables.login_Time = new DateTime(1970, 1, 1).AddSeconds(GlobalVariables.loginPacket.server_time);
			UserInfo.Instance.RecvLogin();
			// The same text is parsed again into T for the caller, after UserInfo has taken in the
			// login.
			callback(Parse<T>(text));
		}, true, "userid", SystemInfo.deviceUniqueIdentifier, "user_service_type_id", 2, "user_login_type_id", 0);
	}

	public void OnPushGameStart(int pushIndex)
	{
		// The callback is null, so the reply is only checked, logged on error and dropped.
		Send<DataBase>("/account/push", null, false, "push_index", pushIndex);
	}

	public void Status(Action<PririlinUserInfo> callback)
	{
		Send("/account/status", callback, false);
	}

	public void GetTimeBonus(Action<TimeBonusInfo> callback)
	{
		Send("/account/time-bonus", callback, false);
	}

	public void GetStarPointInfo(Action<PririlinUserInfo> callback)
	{
		Send("/account/star-point", callback, false);
	}

	/// <summary>
	/// param defaults to 0 and is sent even when the caller leaves it out.
	/// </summary>
	public void GetSharepostInfo<T>(Action<T> callback, int type, int param = 0)
	{
		Send("/account/sharepost", callback, false, "type", type, "param", param);
	}

	public void GetRollingBanner(Action<JsonData> callback)
	{
		Send("/lobby/banner", callback, false);
	}

	public void GetPayload<T>(Action<T> callback, string productID)
	{
		Send("/store/payload", callback, false, "product_id", productID);
	}

	public void BuyProduct(Action<PririlinUserInfo> callback, string productID, string purchaseToken)
	{
		Send("/store/buy", callback, false, "product_id", productID, "purchase_token", purchaseToken);
	}

	public void CheckTutorial<T>(Action<T> callback)
	{
		Send("/account/tutorial", callback, false);
	}

	public void CheckSpinTutorial<T>(Action<T> callback)
	{
		Send("/account/spin-tutorial", callback, false);
	}

	public void GetSlotStart(Action<SlotStartPacket> callback, int stage)
	{
		Send("/slotgame/start", callback, false, "game_id", stage);
	}

	public void SendSpin(Action<SpinPacket> callback, int lines, double bet)
	{
		// The only request with a refused handler; bool values go out as their ToString text, e.g.
		// false as False.
		Send("/slotgame/spin", callback, SlotGameController.SpinRefused, false, "bet_line", lines, "bet_money", bet, "free_spin", bFreeSpin, "five_in_row", bFiveInRow,
			"bonus_game", bBonusTest, "free_jackpot", bCheatJackpot, "ultimate", bCheatUltimate);
		// By now the flags' text is already in the request, so resetting them changes nothing
		// sent; they apply to this one spin whether or not it succeeds.
		bFreeSpin = bFiveInRow = bBonusTest = bCheatJackpot = bCheatUltimate = false;
	}

	public void dynamicPop<T>(Action<T> callback, int type)
	{
		Send("/popup/dynamic", callback, false, "type", type);
	}

	public void DynamicBuy<T>(Action<T> callback, int serviceType, string productID, string receipt)
	{
		Send("/store/dynamic-buy", callback, false, "user_service_type_id", serviceType, "product_id", productID, "purchase_token", receipt);
	}

	public void GetStaticList<T>(Action<T> callback, int serviceType)
	{
		Send("/store/static-list", callback, false, "user_service_type_id", serviceType);
	}

	public void GetStarMallListReward(Action<StarMallListItem[]> callback, int category)
	{
		Send("/starmall/rewards", callback, false, "category", category);
	}

	public void GetStarMallDetail(Action<StarMallListItem> callback, int voucherID)
	{
		Send("/starmall/detail", callback, false, "voucher_id", voucherID);
	}

	public void BuyVoucher(Action<VoucherBuyResult> callback, string voucherID, string firstName, string lastName, string email, string price)
	{
		Send("/starmall/buy", callback, false, "voucher_id", voucherID, "first_name", firstName, "last_name", lastName, "user_email", email, "price", price);
	}

	public void GetStarMallListWallet(Action<StarMallListItem[]> callback, int type)
	{
		Send("/starmall/wallet", callback, false, "type", type);
	}

	public void GetStarMallWalletDetail(Action<StarMallListItem> callback, string voucherID, int index)
	{
		Send("/starmall/wallet-detail", callback, false, "voucher_id", voucherID, "index", index);
	}

	public void CancelReward(Action<VoucherBuyResult> callback, string voucherID, int index, string reason, string price)
	{
		Send("/starmall/cancel", callback, false, "voucher_id", voucherID, "index", index, "reason", reason, "price", price);
	}

	public void BankruptBonus(Action<BankruptBonusData> callback)
	{
		Send("/account/bankrupt-bonus", callback, false);
	}

	public void GetTableBetGroupInfo(Action<TableBetGroupInfomation[]> callback)
	{
		Send("/table/bet-group", callback, false);
	}

	public void lobbyTables(Action<BaccaratLobbyData> callback, int gameMode, int betGroup)
	{
		Send("/baccarat/lobby", callback, false, "game_mode", gameMode, "bet_group", betGroup);
	}

	public void GetChipInfo(Action<Baccarat.ChipInfomation[]> callback)
	{
		Send("/baccarat/chip", callback, false);
	}

	public void GetJackpotInfo(Action<BaccaratJackpotInfo> callback)
	{
		// The bet group is read from GlobalVariables when the call is made and cast to int.
		Send("/baccarat/jackpot", callback, false, "bet_group", (int)GlobalVariables.curBetGroup);
	}

	public void GetTableScore(Action<TableScoreInfo> callback)
	{
		Send("/baccarat/table-score", callback, false, "tablenum", GlobalVariables.SelectedTableID);
	}

	public void TableJoin(Action<EnterTableInfo> callback, int tableNum)
	{
		Send("/baccarat/join", callback, false, "tablenum", tableNum);
	}

	public void blackjackLobbyTables(Action<BlackjackLobbyData> callback, int betGroup)
	{
		Send("/blackjack/lobby", callback, false, "bet_group", betGroup);
	}

	public void blackjackGetBestTable(Action<blackJackEnterTableInfo> callback, int betGroup)
	{
		Send("/blackjack/best-table", callback, false, "bet_group", betGroup);
	}

	public void BlackjackTableJoin(Action<blackJackEnterTableInfo> callback, int tableNum)
	{
		Send("/blackjack/join", callback, false, "tablenum", tableNum);
	}

	public void blackjackGetJackpotInfo(Action<blackJackJackpotInfo> callback)
	{
		Send("/blackjack/jackpot", callback, false);
	}

	public void GetBonusGameData<T>(Action<T> callback, int gameID)
	{
		// Uses the same URI as GetMiniGamePlay, but sends game_id only, with no seq.
		Send("/minigame/play", callback, false, "game_id", gameID);
	}

	public void GetBonusGameCommit<T>(Action<T> callback, int gameID, int restart)
	{
		Send("/minigame/commit", callback, false, "game_id", gameID, "restart", restart);
	}

	public void BonusGameRetry<T>(Action<T> callback, int gameID, int storeType, string productID, string receipt, int count)
	{
		Send("/minigame/retry", callback, false, "game_id", gameID, "store_type", storeType, "product_id", productID, "receipt", receipt, "count", count);
	}

	public void GetBonusGameInfo<T>(Action<T> callback, int gameID)
	{
		Send("/minigame/info", callback, false, "game_id", gameID);
	}

	public void GetMiniGamePlay<T>(Action<T> callback, int gameID, int seq)
	{
		Send("/minigame/play", callback, false, "game_id", gameID, "seq", seq);
	}

	public void CollectMiniGame<T>(Action<T> callback, int gameID)
	{
		Send("/minigame/collect", callback, false, "game_id", gameID);
	}

	void Send<T>(string uri, Action<T> callback, bool setCookie, params object[] pars)
	{
		// This short form has no refused handler, so failures are only logged.
		Send(uri, callback, null, setCookie, pars);
	}

	/// <summary>
	/// Posts the name and value pairs to one URI of the server; a reply holding error_code is logged
	/// and not handed on, but to refused (its error_code, 0 when the server was not reached).
	/// </summary>
	void Send<T>(string uri, Action<T> callback, Action<int> refused, bool setCookie, params object[] pars)
	{
		// Each request gets its own CookieWeb and reads the host when it is made.
		CookieWeb web = new CookieWeb();
		web.Host = ServerAddress.Instance.Address;
		web.URI = uri;
		// pars alternates name and value: an odd count reads past the end, and a null value throws
		// on ToString; e.g. "tablenum", 7 adds tablenum with the text 7.
		for (int i = 0; i < pars.Length; i += 2)
		{
			web.AddParam((string)pars[i], pars[i + 1].ToString());
		}

		// The coroutine runs on this object, so the reply is lost if the object is destroyed or
		// deactivated first.
		StartCoroutine(web.WebCallProc((code, text) =>
		{
			// The error test is a plain substring search: an OK reply holding error_code anywhere
			// in its text takes the error path.
			if (code == CookieWeb.ReturnCode.OK && text.Contains("error_code") == false)
			{
				if (callback != null)
				{
					callback(Parse<T>(text));
				}
			}
			else
			{
				BriredorDebug.LogError("DBManager " + uri + " : " + text);
				// With an OK code, the text is read as JSON and its error_code is cast to int, so
				// {"error_code": 12} gives 12; a failed call gives 0.
				if (refused != null)
					refused(code == CookieWeb.ReturnCode.OK ? (int)JsonMapper.ToObject(text)["error_code"] : 0);
			}
		}, setCookie));
	}

	/// <summary>
	/// string returns the text unchanged, JsonData returns the untyped tree, and any other T is a
	/// LitJson mapping of the text onto that type.
	/// </summary>
	static T Parse<T>(string text)
	{
		if (typeof(T) == typeof(string))
		{
			return (T)(object)text;
		}
		if (typeof(T) == typeof(JsonData))
		{
			return (T)(object)JsonMapper.ToObject(text);
		}
		return JsonMapper.ToObject<T>(text);
	}
}
