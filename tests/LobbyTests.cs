using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// The lobby's bars, popup hub and common screens, built as the first scene holds them, against the
/// game-server stand-in.
public class LobbyTests : EngineTest, IDisposable
{
	readonly GameServer server = new GameServer(3);
	GameServer.Account account;
	GameObject anchor, top, under, popups;
	CommonTopView topView;
	CommonUnderView underView;
	CommonPopupView popupView;

	public LobbyTests()
	{
		GlobalVariables.SID = "";
		GlobalVariables.gameType = GamePlayType.GameSelect;
		GlobalVariables.backButtonType = BackButtonType.GameSelectScene;
		GlobalVariables.starclass = GlobalVariables.oldstarclass = 1;
		GlobalVariables.isHotDealTime = false;
		Application.LoadLevel("MainScene");
		EngineLoop.Frame();
		Make<ServerAddress>("ServerAddress").Address = server.Address;
		Make<EventManager>("EventManager");
		Make<SQLiteReader>("SQLiteReader");
		Make<GameInfoManager>("GameInfoManager");
		Make<DBManager>("DBManager");
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)) UnityEngine.Object.DontDestroyOnLoad(go);
		EngineLoop.Frame();
		bool login = false;
		DBManager.Instance.SendLogin<DataBase>(reply => login = true);
		RunUntil(() => login);
		GlobalVariables.loginPacket.tutorial = 11;
		account = server.Find(SystemInfo.deviceUniqueIdentifier);
	}

	public void Dispose()
	{
		server.Dispose();
	}

	static GameObject Go(GameObject root, string path)
	{
		Transform t = root.transform;
		foreach (string part in path.Split('/'))
		{
			Transform child = t.Find(part);
			if (child == null)
			{
				child = new GameObject(part).transform;
				child.SetParent(t, false);
			}
			t = child;
		}
		return t.gameObject;
	}

	static T Add<T>(GameObject root, string path) where T : Component
	{
		return Go(root, path).AddComponent<T>();
	}

	static UILabel Label(GameObject root, string path)
	{
		GameObject go = Go(root, path);
		return go.GetComponent<UILabel>() ?? go.AddComponent<UILabel>();
	}

	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static ClockSystem Clock(GameObject root, string path)
	{
		ClockSystem clock = Add<ClockSystem>(root, path);
		clock.clockText = Label(root, path);
		return clock;
	}

	static GameObject Inactive(GameObject root, string path)
	{
		GameObject go = Go(root, path);
		go.SetActive(false);
		return go;
	}

	static void Click(GameObject go)
	{
		UICamera.Notify(go, "OnClick", null);
	}

	/// The top bar (Comm_Top), the bottom bar and the popup hub with its screens, under the scene's UI root.
	void BuildLobby()
	{
		var root = new GameObject("UI Root (2D)");
		root.SetActive(false);
		anchor = Go(root, "Camera/Anchor");

		top = Go(anchor, "Comm_Top");
		topView = top.AddComponent<CommonTopView>();
		topView.coin = Label(top, "BuyCoins/Label_coin");
		topView.levelText = Label(top, "Level/Label_level");
		topView.expBar = Add<UISlider>(top, "Level/ExpBar");
		topView.BackButton = Add<UIButton>(top, "BackButton").gameObject;
		topView.increase = Inactive(top, "increase");
		Label(top, "increase/Label");
		topView.decrease = Go(top, "decrease");
		topView.starPointObject = Go(top, "StarPoint");
		topView.starPointObject.AddComponent<Slot_StarPointInfo>().m_StarPointGauge = Add<UISlider>(top, "StarPoint/Gauge");
		topView.starPoint = Label(top, "StarPoint/Label_starPoint");
		topView.buyCoinSuccessAni = Inactive(top, "buyCoinSuccessAni");
		topView.BuyCoinsHotDeal = Go(top, "BuyCoinsHotDeal");
		Clock(top, "BuyCoinsHotDeal/Label_DealTime");
		Label(top, "BuyCoinsHotDeal/Label_Deal");
		topView.BuyCoinsBigSale = Add<Animator>(top, "BuyCoins/BigSale");
		topView.BuyCoinsHotDealAni = topView.BuyCoinsHotDeal.AddComponent<Animator>();
		topView.BuyCoinHotDealCountTen = Add<Animation>(top, "BuyCoinsHotDeal/CountTen");
		MakeAnimation(Go(top, "Button_socialLevel"), "up");
		Inactive(top, "Button_socialLevel/effect_up");
		for (int i = 1; i <= 6; i++) Inactive(top, "Button_socialLevel/Sprite_vip_level0" + i);

		under = Go(anchor, "Comm_Under");
		underView = under.AddComponent<CommonUnderView>();
		underView.bonusTimer = Label(under, "BonusTime/Label_time");
		underView.bonusTimeButton = Inactive(under, "BonusTime/Button_collect");
		Add<UIButton>(under, "ButtonDailyStamp");
		Inactive(under, "ButtonDailyStamp/Disable");
		Go(under, "ButtonDailyStamp/Active");
		underView.newMailCntBalloon = Inactive(under, "MailBalloon");

		popups = Go(anchor, "Comm_Popup");
		popups.AddComponent<CashStoreScripts>();
		popupView = popups.AddComponent<CommonPopupView>();
		popups.AddComponent<CommonPopupManager>();
		popups.AddComponent<DynamicPopup>();
		foreach (string name in new[] { "starMallView", "dailyBonus", "dailySpinBonus", "sevenBonus", "starClass", "setting", "sendGift", "socialFriends", "FBConnect", "ErrorPopup", "Loading", "DeepLinkReceiveFailPop", "DeepLinkReceiveSuccessPop", "RateUs", "Welcome" })
			Set(popupView, name, Inactive(popups, name));
		Label(popups, "ErrorPopup/Label");
		popupView.dailyBonus.AddComponent<DailyStamp>();
		popupView.dailySpinBonus.AddComponent<DailySpin>();
		GameObject levelUp = Inactive(popups, "LevelUp");
		Set(popupView, "popuopLevelup", levelUp);
		Set(popupView, "labelLevelUpLevel", Label(levelUp, "Label_level"));
		Set(popupView, "btnLeveupShare", Add<UIButton>(levelUp, "Button_share"));
		Add<UIToggle>(levelUp, "Toggle_share").gameObject.AddComponent<UIButton>();
		popupView.levelUpCoinEffect = Inactive(levelUp, "CoinEffect");
		popupView.LevelupTypeButton = Label(levelUp, "Button_ok/Label");
		popupView.newMaxBetText = Label(levelUp, "Label_maxBet");
		popupView.newTimeBonusText = Label(levelUp, "Label_timeBonus");
		popupView.newBenefitsText = Label(levelUp, "Label_benefits");
		popupView.coinShop = BuildCoinShop(Inactive(popups, "BuyCoins"));

		var manager = Make<CommonManager>("CommonManager", false);
		manager.m_TopView = topView;
		manager.m_UnderView = underView;
		manager.m_PopupView = popupView;
		manager.gameObject.SetActive(true);
		root.SetActive(true);
		EngineLoop.Frame();
	}

	static BuyCoinsView BuildCoinShop(GameObject shop)
	{
		Label(shop, "my Class/Label_User level");
		Add<UISprite>(shop, "my Class");
		Label(shop, "Label_subTitle2");
		Label(shop, "Label_BuyCoins");
		Clock(shop, "Label_endTime");
		Go(shop, "Label_endTimetext");
		MakeAnimation(shop, "open");
		for (int i = 1; i <= 6; i++)
		{
			GameObject product = Go(shop, "Item/Product0" + i);
			foreach (string label in new[] { "Label_CoinsNum", "Label_=", "Label_TotalCoins", "Label_vippoint", "Button_Buy/Label_Gold" }) Label(product, label);
			Add<UIButton>(product, "Button_Buy");
			Inactive(product, "state/Sprite (MostPopular)");
			Inactive(product, "state/Sprite (BestValue)");
		}
		BuyCoinsView view = shop.AddComponent<BuyCoinsView>();
		view.Button_Close = Add<UIButton>(shop, "Button_Close").gameObject;
		view.Dealer_Img = Add<UITexture>(shop, "Dealer_Img").gameObject;
		return view;
	}

	GameServer.Request Last(string uri)
	{
		lock (server.Requests) return server.Requests.FindLast(r => r.uri == uri);
	}

	/// Runs frames until the server has the request and the client has taken its answer.
	void Answered(string uri, int count = 1)
	{
		RunUntil(() => { lock (server.Requests) return server.Requests.Count(r => r.uri == uri) >= count; });
		System.Threading.Thread.Sleep(100);
		EngineLoop.Run(0.1f);
		System.Threading.Thread.Sleep(100);
		EngineLoop.Run(0.1f);
	}

	[Fact]
	public void TopBarShowsTheStatusReplyAndCountsCoinsUp()
	{
		account.balance = 123456;
		account.level = 3;
		account.exp = 250;
		account.point = 777;
		account.mileage = 30;
		account.max_mileage = 120;
		account.bigman_class = 1;
		BuildLobby();
		RunUntil(() => topView.coin.text == "123,456");

		float interval = SQLiteReader.Instance.GetLevelInfoTable_ExpInterval(3);
		float next = SQLiteReader.Instance.GetLevelInfoTable_Exp(4);
		Assert.Equal("Lv.3", topView.levelText.text);
		Assert.Equal(1f - (next - 250f) / interval, topView.expBar.value, 4);
		Assert.Equal("777", topView.starPoint.text);
		Assert.Equal(0.25f, topView.starPointObject.GetComponent<Slot_StarPointInfo>().m_StarPointGauge.value, 4);

		topView.SetVIPClass(SQLiteReader.Instance.GetStarClassGrade(1));
		Assert.True(Go(top, "Button_socialLevel/Sprite_vip_level0" + SQLiteReader.Instance.GetStarClassGrade(1)).activeSelf);
		Assert.True(Go(top, "Button_socialLevel").GetComponent<Animation>().isPlaying);

		topView.SetMyCoin(133456, 10000);
		Assert.Equal("10,000", Label(top, "increase/Label").text);
		Assert.Equal("125,456", topView.coin.text);
		EngineLoop.Run(0.5f);
		Assert.Equal("133,456", topView.coin.text);
	}

	[Fact]
	public void BackButtonGoesWhereBackButtonTypeSays()
	{
		var loading = Make<LoadingUIController>("LoadingUI", false);
		loading.LoadingUIRoot = Go(loading.gameObject, "LoadingUIRoot");
		loading.LoadingUIRoot.AddComponent<LobbyLoading>().ProgressBar = Add<UISlider>(loading.LoadingUIRoot, "ProgressBar");
		loading.LoadingUIRoot.SetActive(false);
		loading.gameObject.SetActive(true);

		BuildLobby();
		GlobalVariables.backButtonType = BackButtonType.BaccaratLobby;
		topView.SetBackButton();
		Assert.True(loading.LoadingUIRoot.activeSelf);
		RunUntil(() => Application.loadedLevelName == "Lobby");
		EngineLoop.Frame();
		Assert.False(loading.LoadingUIRoot.activeSelf);
		Assert.Equal(1f, loading.LoadingUIRoot.GetComponent<LobbyLoading>().ProgressBar.value);

		BuildLobby();
		GlobalVariables.backButtonType = BackButtonType.GameSelectScene;
		topView.SetBackButton();
		EngineLoop.Frame();
		Assert.Equal("GameSelectScene", Application.loadedLevelName);

		BuildLobby();
		Assert.False(topView.BackButton.GetComponent<UIButton>().isEnabled);
		topView.SetBackButton();
		EngineLoop.Frame();
		Assert.Equal("GameSelectScene", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Comm_Top"));
	}

	[Fact]
	public void BottomBarCountsTheTimeBonusDownAndCollectsItAtZero()
	{
		account.nextTimeBonus = DateTime.UtcNow.AddSeconds(2);
		BuildLobby();
		Answered("/account/status", 2);
		RunUntil(() => underView.bonusTimer.text == "0:00:01");
		Assert.False(underView.bonusTimeButton.activeSelf);
		EngineLoop.Run(2.05f);
		Assert.True(underView.bonusTimeButton.activeSelf);
		Assert.Equal("0:00:00", underView.bonusTimer.text);

		while (DateTime.UtcNow < account.nextTimeBonus) System.Threading.Thread.Sleep(20);
		underView.BonusCollect();
		Answered("/account/time-bonus");
		EngineLoop.Run(0.5f);
		Assert.Equal(101000, account.balance);
		Assert.Equal("101,000", topView.coin.text);
		Assert.Equal("1,000", Label(top, "increase/Label").text);
		Assert.False(underView.bonusTimeButton.activeSelf);
		Assert.StartsWith("0:59:", underView.bonusTimer.text);
	}

	[Fact]
	public void ANewServerDayTurnsTheDailyStampAndSpinsBackOn()
	{
		GlobalVariables.loginPacket.daily_event[0].daily_stamp = 0;
		PlayerPrefs.SetInt("connectNowPop", 1);
		BuildLobby();
		GameObject stamp = Go(under, "ButtonDailyStamp");
		Answered("/account/status", 2);
		Assert.False(stamp.GetComponent<UIButton>().isEnabled);
		Assert.True(Go(stamp, "Disable").activeSelf);

		DateTime midnight = GlobalVariables.login_Time.Date.AddDays(1);
		while (GlobalVariables.login_Time < midnight) EngineLoop.Frame(600f);
		Assert.True(stamp.GetComponent<UIButton>().isEnabled);
		Assert.True(Go(stamp, "Active").activeSelf);
		Assert.False(Go(stamp, "Disable").activeSelf);
		Assert.Equal(1, GlobalVariables.loginPacket.daily_event[0].daily_spin);
		Assert.Equal(0, PlayerPrefs.GetInt("connectNowPop"));

		popupView.ShowDailyBonus();
		Assert.True(popupView.dailyBonus.activeSelf);
	}

	[Fact]
	public void EachShowAndHidePairOfThePopupHubOpensAndClosesItsScreen()
	{
		BuildLobby();
		foreach (string[] pair in new[]
		{
			new[] { "StarMall", "starMallView" }, new[] { "StarClass", "starClass" }, new[] { "Setting", "setting" }, new[] { "SendGift", "sendGift" },
			new[] { "Loading", "Loading" }, new[] { "FBConnect", "FBConnect" }, new[] { "ConnectNow", "FBConnect" }, new[] { "Welcom", "Welcome" },
			new[] { "DeepLinkReceiveFailPop", "DeepLinkReceiveFailPop" }, new[] { "SocialFriends", "FBConnect" }, new[] { "CoinShop", "coinShop" },
		})
		{
			var screen = (typeof(CommonPopupView).GetField(pair[1]).GetValue(popupView) as Component)?.gameObject ?? (GameObject)typeof(CommonPopupView).GetField(pair[1]).GetValue(popupView);
			typeof(CommonPopupView).GetMethod("Show" + pair[0]).Invoke(popupView, null);
			Assert.True(screen.activeSelf, pair[0]);
			typeof(CommonPopupView).GetMethod("Hide" + (pair[0] == "SocialFriends" ? "FBConnect" : pair[0])).Invoke(popupView, null);
			Assert.False(screen.activeSelf, pair[0]);
		}
		popupView.ShowErrorPopupWithMessage("OOPS");
		Assert.Equal("OOPS", Label(popups, "ErrorPopup/Label").text);
		popupView.ErrorPopup.AddComponent<LoginPopupView>();
		popupView.ShowErrorPopup("NO COINS", 7, true);
		Assert.Equal("NO COINS", Label(popups, "ErrorPopup/Label").text);
		popupView.ShowErrorPopup("", 0, false);
		Assert.False(popupView.ErrorPopup.activeSelf);
	}

	[Fact]
	public void TheLevelUpEventOpensTheLevelUpPopupAndClosesItAfterThreeSeconds()
	{
		GlobalVariables.gameType = GamePlayType.Slot;
		BuildLobby();
		var chain = new List<object>();
		EventManager.RegisterListener(EventManager.EVENTTYPE.SlotAfterGamePopup, (type, pars) => chain.Add(pars[0]));
		var info = new LevelUpInfo { new_level = 5, slot_max_bet = 5000, time_bonus = 2000, bonus_coins = 30000 };
		EventManager.InvokeEvent(EventManager.EVENTTYPE.CommonLobbyUserLevelUp, info, true);
		GameObject levelUp = Go(popups, "LevelUp");
		Assert.True(levelUp.activeSelf);
		Assert.Equal("5", Label(levelUp, "Label_level").text);
		Assert.Equal("5000", popupView.newMaxBetText.text);
		Assert.Equal("30000", popupView.newBenefitsText.text);
		Assert.Equal("OK", popupView.LevelupTypeButton.text);
		Assert.False(Go(levelUp, "Toggle_share").GetComponent<UIButton>().isEnabled);
		EngineLoop.Run(2.9f);
		Assert.True(levelUp.activeSelf);
		EngineLoop.Run(0.2f);
		Assert.False(levelUp.activeSelf);
		Assert.Equal(new object[] { AfterGamePopup.AddWinMoney }, chain);
	}

	[Fact]
	public void ClosingTheDailyStampAppliesItsCoinsPointsAndClassOnce()
	{
		GlobalVariables.gameType = GamePlayType.Slot;
		BuildLobby();
		Answered("/account/status", 2);
		DailyStamp stamp = popupView.dailyBonus.GetComponent<DailyStamp>();
		stamp.myBalanceByDailyStamp = 150000;
		stamp.rewardDailyStampBalance = 50000;
		stamp.myPointByDailyStamp = 40;
		stamp.myClassByDailyStamp = 2;
		popupView.dailyBonus.SetActive(true);
		popupView.HideDailyBonus();
		EngineLoop.Run(0.5f);
		Assert.False(popupView.dailyBonus.activeSelf);
		Assert.Equal("150,000", topView.coin.text);
		Assert.Equal(150000, GameInfoManager.Instance.UserInfo.balance);
		Assert.Equal("40", topView.starPoint.text);
		Assert.Equal(2, GlobalVariables.starclass);
		int grade = SQLiteReader.Instance.GetStarClassGrade(2);
		Assert.True(Go(top, "Button_socialLevel/Sprite_vip_level0" + grade).activeSelf);

		topView.SetMyCoinImmediately(1);
		popupView.HideDailyBonus();
		Assert.Equal("1", topView.coin.text);
		Assert.Equal("40", topView.starPoint.text);
		Assert.Equal(0, stamp.myPointByDailyStamp + stamp.myClassByDailyStamp + stamp.myBalanceByDailyStamp);
	}

	/// An offer form as the prefabs hold it: the deal's labels, timer and background under Camera/Deal.
	GameObject OfferForm(string name)
	{
		GameObject form = Inactive(anchor, name);
		form.AddComponent<DynamicPopupForm>();
		foreach (string label in new[] { "Label_price", "Label_gold", "Label_%", "Label_Timer/Timer_Seconds", "Label_Timer/Timer_Minutes", "Label_Timer/Timer_Hours" }) Label(form, "Camera/Deal/" + label);
		Add<UITexture>(form, "Camera/Deal/Texture_bg");
		Add<UIButton>(form, "Camera/Deal/Button_Buy");
		return form;
	}

	static Dictionary<string, object> Offer(int form, string product, double coins, double price, double timer)
	{
		return new Dictionary<string, object>
		{
			{ "form_type", form }, { "product_id", product }, { "currency", "USD" }, { "total_coins", coins }, { "price", price },
			{ "bonus_coins", 20 }, { "timer", timer }, { "loc", 0 },
		};
	}

	[Fact]
	public void OfferPopupsOpenInTurnWithLabelsAndTimersAndBuyingStaysUnpaid()
	{
		BuildLobby();
		var prefabs = Make<PrefabManager>("PrefabManager");
		prefabs.dynamicBuyPopForm2 = OfferForm("Form2");
		prefabs.dynamicBuyPopForm8 = OfferForm("Form8");
		server.Offers.Add(Offer(2, "offer_hot", 2500000, 9.99, 90));
		server.Offers.Add(Offer(8, "offer_big", 7000000, 19.99, 3700));
		foreach (var offer in server.Offers) offer["en_image"] = "http://" + server.Address + "/offer.png";

		topView.TouchEvent_HotDeal();
		Answered("/popup/dynamic");
		Assert.Equal("2", Last("/popup/dynamic").fields["type"]);
		RunUntil(() => GameObject.Find("Form2(Clone)") != null);
		GameObject first = GameObject.Find("Form2(Clone)");
		Assert.Equal("10", Label(first, "Camera/Deal/Label_price").text);
		Assert.Equal("2,500,000", Label(first, "Camera/Deal/Label_gold").text);
		EngineLoop.Run(1.05f);
		Assert.Equal("01:29", Label(first, "Camera/Deal/Label_Timer/Timer_Minutes").text + ":" + Label(first, "Camera/Deal/Label_Timer/Timer_Seconds").text);

		Assert.True(topView.isHotDealOpen);
		first.GetComponent<DynamicPopupForm>().CloseCallback();
		EngineLoop.Frame();
		Assert.Null(GameObject.Find("Form2(Clone)"));
		Assert.False(topView.isHotDealOpen);
		GameObject second = GameObject.Find("Form8(Clone)");
		Assert.NotNull(second);
		EngineLoop.Run(1.05f);
		Assert.Equal("01:01:39", string.Join(":", new[] { "Hours", "Minutes", "Seconds" }.Select(u => Label(second, "Camera/Deal/Label_Timer/Timer_" + u).text)));

		UIButton buy = Go(second, "Camera/Deal/Button_Buy").GetComponent<UIButton>();
		buy.onClick.Add(new EventDelegate(second.GetComponent<DynamicPopupForm>(), "purchase"));
		Click(buy.gameObject);
		Answered("/store/payload");
		Assert.True(CashStoreScripts.Instance.onRequest);
		Assert.Equal("offer_big", CashStoreScripts.Instance.buyID);
		Assert.False(buy.isEnabled);
		EngineLoop.Run(1f);
		Assert.Null(Last("/store/dynamic-buy"));
		Assert.Equal(100000, account.balance);
	}

	[Fact]
	public void TheCoinShopFillsItsSixSlotsFromTheServerAndBuyingStaysUnpaid()
	{
		server.HotDeal = true;
		server.ShopLeftTime = 7200;
		BuildLobby();
		popupView.ShowCoinShop();
		GameObject shop = popupView.coinShop.gameObject;
		Answered("/store/static-list");
		Assert.True(GlobalVariables.isHotDealTime);
		Assert.Equal("HOT DEAL", Label(shop, "Label_BuyCoins").text);
		Assert.True(Go(shop, "Label_endTime").activeSelf);
		GameObject slot6 = Go(shop, "Item/Product06"), slot1 = Go(shop, "Item/Product01");
		Assert.Equal("100,000", Label(slot6, "Label_CoinsNum").text);
		Assert.Equal("+10%", Label(slot6, "Label_=").text);
		Assert.Equal("110,000", Label(slot6, "Label_TotalCoins").text);
		Assert.Equal("4.99", Label(slot6, "Button_Buy/Label_Gold").text);
		Assert.True(Go(slot6, "state/Sprite (MostPopular)").activeSelf);
		Assert.Equal("600,000", Label(slot1, "Label_CoinsNum").text);
		Assert.True(Go(shop, "Button_Close").GetComponent<UIButton>().isEnabled);
		EngineLoop.Run(1.05f);
		Assert.Equal("01h 59m 59s", Label(shop, "Label_endTime").text);

		Click(Go(slot1, "Button_Buy"));
		Assert.False(Go(slot6, "Button_Buy").GetComponent<UIButton>().isEnabled);
		Answered("/store/payload");
		Assert.Equal("coins_pack6", CashStoreScripts.Instance.buyID);
		Assert.True(CashStoreScripts.Instance.onRequest);
		EngineLoop.Run(1f);
		Assert.Null(Last("/store/buy"));
		Assert.Equal(100000, account.balance);

		popupView.HideCoinShop();
		Assert.False(shop.activeSelf);
		Answered("/popup/dynamic");
		Assert.Equal("2", Last("/popup/dynamic").fields["type"]);
	}
}
