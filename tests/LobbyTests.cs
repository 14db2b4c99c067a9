/*
 * Builds the lobby's top bar, bottom bar and popup hub as GameObject trees found or created by
 * path, wires them to a CommonManager, and checks what they show against a GameServer that the
 * client calls over HTTP. The constructor resets globals, loads MainScene, creates the singleton
 * managers, keeps every object alive across scene loads, logs in and looks up this device's
 * account. Each test then sets fields on the account or server before BuildLobby, so the replies
 * carry the values under test. Answered waits on server.Requests under its lock, then pumps frames
 * with real sleeps so each reply is handled, and Dispose releases the server.
 */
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
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own server, accounts and
	/// request log; 3 is passed to its constructor unchanged.
	/// </summary>
	readonly GameServer server = new GameServer(3);
	/// <summary>
	/// The server's record for this device. Tests edit it to shape later replies and read it back
	/// to see what the server applied.
	/// </summary>
	GameServer.Account account;
	/// <summary>
	/// Filled by BuildLobby: the Camera/Anchor node, the three bars under it, and their views
	/// below.
	/// </summary>
	GameObject anchor, top, under, popups;
	CommonTopView topView;
	CommonUnderView underView;
	CommonPopupView popupView;

	public LobbyTests()
	{
		// These statics outlive a test, so they are reset before the scene loads.
		GlobalVariables.SID = "";
		GlobalVariables.gameType = GamePlayType.GameSelect;
		GlobalVariables.backButtonType = BackButtonType.GameSelectScene;
		GlobalVariables.starclass = GlobalVariables.oldstarclass = 1;
		GlobalVariables.isHotDealTime = false;
		// The frame after LoadLevel lets the load finish before the managers are made.
		Application.LoadLevel("MainScene");
		EngineLoop.Frame();
		Make<ServerAddress>("ServerAddress").Address = server.Address;
		Make<EventManager>("EventManager");
		Make<SQLiteReader>("SQLiteReader");
		Make<GameInfoManager>("GameInfoManager");
		Make<DBManager>("DBManager");
		// Every object made so far, the managers included, is kept across scene loads, so the
		// level changes in the back-button test do not destroy them.
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)) UnityEngine.Object.DontDestroyOnLoad(go);
		EngineLoop.Frame();
		bool login = false;
		// RunUntil pumps frames until the login callback fires and fails after 10 s.
		DBManager.Instance.SendLogin<DataBase>(reply => login = true);
		RunUntil(() => login);
		// 11 is the value the tutorial test ends on after its last close, so the other tests start
		// as players who have finished the tutorial.
		GlobalVariables.loginPacket.tutorial = 11;
		account = server.Find(SystemInfo.deviceUniqueIdentifier);
	}

	public void Dispose()
	{
		server.Dispose();
	}

	/// <summary>
	/// Walks the path one segment at a time with Transform.Find and creates any child that is not
	/// there yet, parenting it with worldPositionStays false. Asking again for the same path
	/// returns the same node, so a test can build and then look up with one helper; Go(root,
	/// "Camera/Anchor") makes Camera and then Anchor on first use.
	/// </summary>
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

	/// <summary>
	/// Adds a new component on each call, so two calls on one path put two components on that node.
	/// </summary>
	static T Add<T>(GameObject root, string path) where T : Component
	{
		return Go(root, path).AddComponent<T>();
	}

	/// <summary>
	/// Unlike Add, it reuses a UILabel already on the node, so the label that BuildLobby made is
	/// the same one a test reads later.
	/// </summary>
	static UILabel Label(GameObject root, string path)
	{
		GameObject go = Go(root, path);
		return go.GetComponent<UILabel>() ?? go.AddComponent<UILabel>();
	}

	/// <summary>
	/// Writes an instance field by name, including non-public ones; if the name is not found,
	/// GetField returns null and the call throws.
	/// </summary>
	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>
	/// Puts the ClockSystem and the UILabel it writes to on the same node.
	/// </summary>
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

	/// <summary>
	/// Sends OnClick to the object through UICamera.Notify, as a touch does, so its click handlers
	/// run.
	/// </summary>
	static void Click(GameObject go)
	{
		UICamera.Notify(go, "OnClick", null);
	}

	/// The top bar (Comm_Top), the bottom bar and the popup hub with its screens, under the scene's UI root.
	void BuildLobby()
	{
		// The root starts inactive so no component wakes before every field is set; activating it
		// at the end starts them all together.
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
		// The star point gauge is reached through the Slot_StarPointInfo on StarPoint, which is
		// where the test reads it.
		topView.starPointObject.AddComponent<Slot_StarPointInfo>().m_StarPointGauge = Add<UISlider>(top, "StarPoint/Gauge");
		topView.starPoint = Label(top, "StarPoint/Label_starPoint");
		topView.buyCoinSuccessAni = Inactive(top, "buyCoinSuccessAni");
		topView.BuyCoinsHotDeal = Go(top, "BuyCoinsHotDeal");
		Clock(top, "BuyCoinsHotDeal/Label_DealTime");
		Label(top, "BuyCoinsHotDeal/Label_Deal");
		topView.BuyCoinsBigSale = Add<Animator>(top, "BuyCoins/BigSale");
		topView.BuyCoinsHotDealAni = topView.BuyCoinsHotDeal.AddComponent<Animator>();
		topView.BuyCoinHotDealCountTen = MakeAnimation(Go(top, "BuyCoinsHotDeal/CountTen"), "count");
		MakeAnimation(Go(top, "Button_socialLevel"), "up");
		Inactive(top, "Button_socialLevel/effect_up");
		// Hidden sprites Sprite_vip_level01 to 06; SetVIPClass is expected to show the one for the
		// grade.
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
		// Each name is both the child's path and the CommonPopupView field it is stored in, so the
		// loop fills fifteen fields with hidden screens.
		foreach (string name in new[] { "starMallView", "dailyBonus", "dailySpinBonus", "sevenBonus", "starClass", "setting", "sendGift", "socialFriends", "FBConnect", "ErrorPopup", "Loading", "DeepLinkReceiveFailPop", "DeepLinkReceiveSuccessPop", "RateUs", "Welcome" })
			Set(popupView, name, Inactive(popups, name));
		Label(popups, "ErrorPopup/Label");
		popupView.dailyBonus.AddComponent<DailyStamp>();
		popupView.dailySpinBonus.AddComponent<DailySpin>();
		GameObject levelUp = Inactive(popups, "LevelUp");
		// These level-up fields are written by name through Set, with their spelling as it stands.
		Set(popupView, "popuopLevelup", levelUp);
		Set(popupView, "labelLevelUpLevel", Label(levelUp, "Label_level"));
		Set(popupView, "btnLeveupShare", Add<UIButton>(levelUp, "Button_share"));
		Add<UIToggle>(levelUp, "Toggle_share").gameObject.AddComponent<UIButton>();
		popupView.levelUpCoinEffect = Inactive(levelUp, "CoinEffect");
		popupView.LevelupTypeButton = Label(levelUp, "Button_ok/Label");
		popupView.newMaxBetText = Label(levelUp, "Label_maxBet");
		popupView.newTimeBonusText = Label(levelUp, "Label_timeBonus");
		popupView.newBenefitsText = Label(levelUp, "Label_benefits");
		// The coin shop starts hidden and is stored as its BuyCoinsView component, not as a
		// GameObject.
		popupView.coinShop = BuildCoinShop(Inactive(popups, "BuyCoins"));

		// The manager is made inactive and activated only after its three views are assigned, so
		// it sees them when it starts.
		var manager = Make<CommonManager>("CommonManager", false);
		manager.m_TopView = topView;
		manager.m_UnderView = underView;
		manager.m_PopupView = popupView;
		manager.gameObject.SetActive(true);
		root.SetActive(true);
		// One frame after the root is activated lets the whole lobby start.
		EngineLoop.Frame();
	}

	/// <summary>
	/// Six product slots, Product01 to Product06, each with the labels, buy button and two hidden
	/// badges that the shop fills. BuyCoinsView is added only after the children it uses exist.
	/// </summary>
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

	/// <summary>
	/// Returns the newest request to uri, or null if there is none. The lock is taken because the
	/// server side adds to this list.
	/// </summary>
	GameServer.Request Last(string uri)
	{
		lock (server.Requests) return server.Requests.FindLast(r => r.uri == uri);
	}

	/// Runs frames until the server has the request and the client has taken its answer.
	void Answered(string uri, int count = 1)
	{
		// Waits until count requests to uri have arrived, then twice sleeps 100 ms of real time
		// and runs 0.1 s of engine time, so the reply can come back and be handled. count matters
		// for paths that are asked more than once, such as 2 for the second status request.
		RunUntil(() => { lock (server.Requests) return server.Requests.Count(r => r.uri == uri) >= count; });
		System.Threading.Thread.Sleep(100);
		EngineLoop.Run(0.1f);
		System.Threading.Thread.Sleep(100);
		EngineLoop.Run(0.1f);
	}

	[Fact]
	public void TopBarShowsTheStatusReplyAndCountsCoinsUp()
	{
		// The account is set before BuildLobby, so the status reply carries these values. The coin
		// label counts up, so the test waits for its final text.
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
		// The bar is the done share of level 3: 1 - (exp needed for level 4 - 250) / interval.
		// With 500 needed and an interval of 400, it would read 1 - 250 / 400 = 0.375.
		Assert.Equal(1f - (next - 250f) / interval, topView.expBar.value, 4);
		Assert.Equal("777", topView.starPoint.text);
		// A mileage of 30 out of a max_mileage of 120 gives the gauge 30 / 120 = 0.25.
		Assert.Equal(0.25f, topView.starPointObject.GetComponent<Slot_StarPointInfo>().m_StarPointGauge.value, 4);

		topView.SetVIPClass(SQLiteReader.Instance.GetStarClassGrade(1));
		Assert.True(Go(top, "Button_socialLevel/Sprite_vip_level0" + SQLiteReader.Instance.GetStarClassGrade(1)).activeSelf);
		Assert.True(Go(top, "Button_socialLevel").GetComponent<Animation>().isPlaying);

		// The increase label shows the 10,000 gain at once, while the coin label moves toward
		// 133,456: it reads 125,456 straight after the call and the full value after 0.5 s.
		topView.SetMyCoin(133456, 10000);
		Assert.Equal("10,000", Label(top, "increase/Label").text);
		Assert.Equal("125,456", topView.coin.text);
		EngineLoop.Run(0.5f);
		Assert.Equal("133,456", topView.coin.text);
	}

	[Fact]
	public void TheHotDealButtonCountsDownAndAsksTheServerAgainAtZero()
	{
		// The deal ends 3 s of real time from now, so the status reply carries a running hot deal.
		account.hotDealEnd = DateTime.UtcNow.AddSeconds(3);
		BuildLobby();
		Answered("/account/status", 2);
		GameObject deal = topView.BuyCoinsHotDeal;
		Assert.True(deal.activeSelf);
		Assert.True(topView.BuyCoinHotDealCountTen.isPlaying);
		// About one engine second after the reply, the clock reads 2 s left.
		EngineLoop.Run(1.05f);
		Assert.Equal("00m 02s", Label(deal, "Label_DealTime").text);

		while (DateTime.UtcNow < account.hotDealEnd) System.Threading.Thread.Sleep(20);
		// Once real time has passed the end, the countdown reaches zero and a third status request
		// follows; after it, the deal button is hidden and its count animation is stopped.
		EngineLoop.Run(3f);
		Answered("/account/status", 3);
		Assert.False(deal.activeSelf);
		Assert.False(topView.BuyCoinHotDealCountTen.isPlaying);
	}

	[Fact]
	public void BackButtonGoesWhereBackButtonTypeSays()
	{
		// The loading screen is built inactive so that LoadingUIRoot is set before it starts.
		var loading = Make<LoadingUIController>("LoadingUI", false);
		loading.LoadingUIRoot = Go(loading.gameObject, "LoadingUIRoot");
		loading.LoadingUIRoot.AddComponent<LobbyLoading>().ProgressBar = Add<UISlider>(loading.LoadingUIRoot, "ProgressBar");
		loading.LoadingUIRoot.SetActive(false);
		loading.gameObject.SetActive(true);

		BuildLobby();
		// With a GameController present, back shows the loading root and loads Lobby; after the
		// load the root is hidden and its bar is full.
		Make<GameController>("GameController");
		topView.SetBackButton();
		Assert.True(loading.LoadingUIRoot.activeSelf);
		RunUntil(() => Application.loadedLevelName == "Lobby");
		EngineLoop.Frame();
		Assert.False(loading.LoadingUIRoot.activeSelf);
		Assert.Equal(1f, loading.LoadingUIRoot.GetComponent<LobbyLoading>().ProgressBar.value);

		BuildLobby();
		// With a SlotGameManager present, back leads to MainScene.
		Make<SlotGameManager>("SlotGameManager");
		topView.SetBackButton();
		RunUntil(() => Application.loadedLevelName == "MainScene");

		BuildLobby();
		// With backButtonType set to GameSelectScene, back loads GameSelectScene within one frame.
		GlobalVariables.backButtonType = BackButtonType.GameSelectScene;
		topView.SetBackButton();
		EngineLoop.Frame();
		Assert.Equal("GameSelectScene", Application.loadedLevelName);

		// A lobby built in GameSelectScene has its back button disabled; pressing it leaves the
		// scene unchanged, and Comm_Top is still there.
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
		// The next time bonus is 2 s ahead, and the timer label reads h:mm:ss.
		account.nextTimeBonus = DateTime.UtcNow.AddSeconds(2);
		BuildLobby();
		Answered("/account/status", 2);
		RunUntil(() => underView.bonusTimer.text == "0:00:01");
		Assert.False(underView.bonusTimeButton.activeSelf);
		// At zero the collect button appears and the timer stays at 0:00:00.
		EngineLoop.Run(2.05f);
		Assert.True(underView.bonusTimeButton.activeSelf);
		Assert.Equal("0:00:00", underView.bonusTimer.text);

		while (DateTime.UtcNow < account.nextTimeBonus) System.Threading.Thread.Sleep(20);
		// The collect is sent only once real time has passed the bonus time, so the server grants
		// it: 1,000 coins on top of 100,000 gives 101,000, and the next bonus is under an hour
		// away.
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
		// A daily_stamp of 0 in the login packet leaves the stamp button disabled at the start;
		// connectNowPop is set to 1 so that its reset can be seen.
		GlobalVariables.loginPacket.daily_event[0].daily_stamp = 0;
		PlayerPrefs.SetInt("connectNowPop", 1);
		BuildLobby();
		GameObject stamp = Go(under, "ButtonDailyStamp");
		Answered("/account/status", 2);
		Assert.False(stamp.GetComponent<UIButton>().isEnabled);
		Assert.True(Go(stamp, "Disable").activeSelf);

		// The loop relies on Frame(600f) moving login_Time forward. Crossing the next midnight
		// must re-enable the stamp, set daily_spin to 1 and reset connectNowPop to 0.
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
		// Each pair gives a Show/Hide suffix and the field of the screen it opens. ConnectNow and
		// SocialFriends share the FBConnect screen, and SocialFriends is closed by HideFBConnect.
		foreach (string[] pair in new[]
		{
			new[] { "StarMall", "starMallView" }, new[] { "StarClass", "starClass" }, new[] { "Setting", "setting" }, new[] { "SendGift", "sendGift" },
			new[] { "Loading", "Loading" }, new[] { "FBConnect", "FBConnect" }, new[] { "ConnectNow", "FBConnect" }, new[] { "Welcom", "Welcome" },
			new[] { "DeepLinkReceiveFailPop", "DeepLinkReceiveFailPop" }, new[] { "SocialFriends", "FBConnect" }, new[] { "CoinShop", "coinShop" },
		})
		{
			// coinShop holds a component while the other fields hold GameObjects, so the value is
			// tried as a Component first.
			var screen = (typeof(CommonPopupView).GetField(pair[1]).GetValue(popupView) as Component)?.gameObject ?? (GameObject)typeof(CommonPopupView).GetField(pair[1]).GetValue(popupView);
			typeof(CommonPopupView).GetMethod("Show" + pair[0]).Invoke(popupView, null);
			Assert.True(screen.activeSelf, pair[0]);
			typeof(CommonPopupView).GetMethod("Hide" + (pair[0] == "SocialFriends" ? "FBConnect" : pair[0])).Invoke(popupView, null);
			Assert.False(screen.activeSelf, pair[0]);
		}
		// A RollingBannerLoc event carrying 2 opens the star class screen.
		EventManager.InvokeEvent(EventManager.EVENTTYPE.RollingBannerLoc, 2);
		Assert.True(popupView.starClass.activeSelf);
		popupView.ShowErrorPopupWithMessage("OOPS");
		Assert.Equal("OOPS", Label(popups, "ErrorPopup/Label").text);
		// With a LoginPopupView on it, ShowErrorPopup writes the message; an empty message with 0
		// and false leaves the popup closed.
		popupView.ErrorPopup.AddComponent<LoginPopupView>();
		popupView.ShowErrorPopup("NO COINS", 7, true);
		Assert.Equal("NO COINS", Label(popups, "ErrorPopup/Label").text);
		popupView.ShowErrorPopup("", 0, false);
		Assert.False(popupView.ErrorPopup.activeSelf);
	}

	/// The lobby's rolling banner with its five banner textures; a touch calls link.
	RollingBanner BuildBanner()
	{
		// The banner and its five textures are built inactive and switched on last, so loading
		// starts only after the fields are set. bannerUItex[i - 1] shows location i.
		BuildLobby();
		GameObject go = Inactive(anchor, "RollingBanner");
		RollingBanner banner = go.AddComponent<RollingBanner>();
		banner.Loading_Img = Go(go, "Loading_Img");
		banner.bannerUItex = Enumerable.Range(1, 5).Select(i => Inactive(go, "Banner" + i)).ToArray();
		foreach (GameObject tex in banner.bannerUItex) tex.AddComponent<UITexture>();
		go.AddComponent<UIButton>().onClick.Add(new EventDelegate(banner, "link"));
		go.SetActive(true);
		return banner;
	}

	[Fact]
	public void TheRollingBannerRotatesTheServersBannersAndATouchOpensTheShownOnesScreen()
	{
		RollingBanner banner = BuildBanner();
		GameObject go = banner.gameObject;
		UITexture starMall = banner.bannerUItex[2].GetComponent<UITexture>();
		// Banner3 is in front once it is active, at z 0 and fully opaque. By then the server's
		// locations 2, 3 and 4 are loaded, the loading image is gone, and the texture is 600 wide.
		RunUntil(() => starMall.gameObject.activeSelf && starMall.transform.localPosition.z == 0 && starMall.alpha >= 1);
		Assert.Equal(new[] { 2, 3, 4 }, banner.locList);
		Assert.False(banner.Loading_Img.activeSelf);
		Assert.Equal(600, starMall.mainTexture.width);

		// A touch while Banner3 is in front opens the star mall and nothing else.
		Click(go);
		Assert.True(popupView.starMallView.activeSelf);
		Assert.False(popupView.starClass.activeSelf);
		Assert.False(popupView.coinShop.gameObject.activeSelf);
	}

	/// The locations of the banners that come to the front, in turn, until count have.
	List<int> FrontBanners(RollingBanner banner, int count)
	{
		// The front banner is the first active texture at z 0 with full alpha, and its 1-based
		// index is its location. A location is logged only when it differs from the last one
		// logged, so a banner that stays in front for several frames counts once: fronts 2, 2, 3,
		// 4, 4, 2 log 2, 3, 4, 2.
		UITexture[] tex = banner.bannerUItex.Select(b => b.GetComponent<UITexture>()).ToArray();
		var seen = new List<int>();
		RunUntil(() =>
		{
			UITexture front = tex.FirstOrDefault(t => t.gameObject.activeSelf && t.transform.localPosition.z == 0 && t.alpha >= 1);
			// When no banner is in front, IndexOf gives -1 and loc is 0, but the null check keeps
			// that out of the log.
			int loc = Array.IndexOf(tex, front) + 1;
			if (front != null && (seen.Count == 0 || seen[seen.Count - 1] != loc)) seen.Add(loc);
			return seen.Count == count;
		});
		return seen;
	}

	[Fact]
	public void TheRollingBannersFirstTurnShowsThemInTheServersOrder()
	{
		RollingBanner banner = BuildBanner();
		// The first turn goes through 2, 3 and 4 and then back to 2.
		Assert.Equal(new[] { 2, 3, 4, 2 }, FrontBanners(banner, 4));
	}

	[Fact]
	public void ABannerThatFailsToDownloadIsLeftOutOfTheTurn()
	{
		RollingBanner banner = BuildBanner();
		EngineLoop.Frame();
		// A URL that cannot be downloaded is added with location 5 and loading restarts from 0;
		// the turn must stay as before, with Banner5 hidden.
		banner.urlList.Add("http://127.0.0.1:1/banner.png");
		banner.locList.Add(5);
		banner.StartCoroutine(banner.loadBannerTexture(0));
		Assert.Equal(new[] { 2, 3, 4, 2 }, FrontBanners(banner, 4));
		Assert.False(banner.bannerUItex[4].activeSelf);
	}

	[Fact]
	public void TheLevelUpEventOpensTheLevelUpPopupAndClosesItAfterThreeSeconds()
	{
		// With gameType set to Slot, the level-up close is expected to hand on to
		// SlotAfterGamePopup.
		GlobalVariables.gameType = GamePlayType.Slot;
		BuildLobby();
		var chain = new List<object>();
		EventManager.RegisterListener(EventManager.EVENTTYPE.SlotAfterGamePopup, (type, pars) => chain.Add(pars[0]));
		var info = new SpinPacket.LevelUp { new_level = 5, slot_max_bet = 5000, time_bonus = 2000, bonus_coins = 30000 };
		// The popup shows the new level, max bet and benefits, with its share toggle disabled. It
		// is still up at 2.9 s and gone at 3.1 s, after which the listener gets AddWinMoney once.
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
		// These are the pending values the stamp holds; closing it must apply each of them once.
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

		// The first close zeroes the pending values, so a second close after setting the coins to
		// 1 changes neither the coin nor the point label.
		topView.SetMyCoinImmediately(1);
		popupView.HideDailyBonus();
		Assert.Equal("1", topView.coin.text);
		Assert.Equal("40", topView.starPoint.text);
		Assert.Equal(0, stamp.myPointByDailyStamp + stamp.myClassByDailyStamp + stamp.myBalanceByDailyStamp);
	}

	/// An offer form as the prefabs hold it: the deal's labels, timer and background under Camera/Deal.
	GameObject OfferForm(string name)
	{
		// A hidden template with the deal labels, the timer parts and a buy button wired to
		// purchase. Offers open as copies of it, which is why the tests look for Form2(Clone).
		GameObject form = Inactive(anchor, name);
		var deal = form.AddComponent<DynamicPopupForm>();
		foreach (string label in new[] { "Label_price", "Label_gold", "Label_%", "Label_Timer/Timer_Seconds", "Label_Timer/Timer_Minutes", "Label_Timer/Timer_Hours" }) Label(form, "Camera/Deal/" + label);
		Add<UITexture>(form, "Camera/Deal/Texture_bg");
		Add<UIButton>(form, "Camera/Deal/Button_Buy").onClick.Add(new EventDelegate(deal, "purchase"));
		return form;
	}

	/// <summary>
	/// One offer entry as the server lists it: form_type chooses the template, and timer is in
	/// seconds.
	/// </summary>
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
		// Form 2 runs 90 s and form 8 runs 3,700 s; both get an image served by the test server.
		server.Offers.Add(Offer(2, "offer_hot", 2500000, 9.99, 90));
		server.Offers.Add(Offer(8, "offer_big", 7000000, 19.99, 3700));
		foreach (var offer in server.Offers) offer["en_image"] = "http://" + server.Address + "/offer.png";

		topView.TouchEvent_HotDeal();
		Answered("/popup/dynamic");
		// The request made by the hot-deal touch must carry type 2.
		Assert.Equal("2", Last("/popup/dynamic").fields["type"]);
		RunUntil(() => GameObject.Find("Form2(Clone)") != null);
		GameObject first = GameObject.Find("Form2(Clone)");
		// A price of 9.99 is shown as 10, and 90 s less one second reads 01:29.
		Assert.Equal("10", Label(first, "Camera/Deal/Label_price").text);
		Assert.Equal("2,500,000", Label(first, "Camera/Deal/Label_gold").text);
		EngineLoop.Run(1.05f);
		Assert.Equal("01:29", Label(first, "Camera/Deal/Label_Timer/Timer_Minutes").text + ":" + Label(first, "Camera/Deal/Label_Timer/Timer_Seconds").text);

		Assert.True(topView.isHotDealOpen);
		// Closing the first form clears isHotDealOpen and opens the next offer in the list.
		first.GetComponent<DynamicPopupForm>().CloseCallback();
		EngineLoop.Frame();
		Assert.Null(GameObject.Find("Form2(Clone)"));
		Assert.False(topView.isHotDealOpen);
		GameObject second = GameObject.Find("Form8(Clone)");
		Assert.NotNull(second);
		EngineLoop.Run(1.05f);
		// 3,700 s less one second is 3,699 = 3,600 + 60 + 39, shown as 01:01:39.
		Assert.Equal("01:01:39", string.Join(":", new[] { "Hours", "Minutes", "Seconds" }.Select(u => Label(second, "Camera/Deal/Label_Timer/Timer_" + u).text)));

		UIButton buy = Go(second, "Camera/Deal/Button_Buy").GetComponent<UIButton>();
		// Buying only asks for a payload: the store marks a request in progress for offer_big and
		// disables the button, no dynamic-buy request follows, and the balance stays at 100,000.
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
	public void AFormElevenOfferAtTheHeadShowsAtOnceWithItsTimerAndAnUnknownFormIsSkipped()
	{
		BuildLobby();
		Make<PrefabManager>("PrefabManager").dynamicBuyPopForm11 = OfferForm("Form11");
		// The form 10 offer comes first, but only Form11 has a template; form 11 must still open
		// with its timer running.
		server.Offers.Add(Offer(10, "offer_unknown", 1000000, 4.99, 60));
		server.Offers.Add(Offer(11, "offer_eleven", 3000000, 9.99, 90));

		topView.TouchEvent_HotDeal();
		RunUntil(() => GameObject.Find("Form11(Clone)") != null);
		GameObject form = GameObject.Find("Form11(Clone)");
		EngineLoop.Run(1.05f);
		Assert.Equal("01:29", Label(form, "Camera/Deal/Label_Timer/Timer_Minutes").text + ":" + Label(form, "Camera/Deal/Label_Timer/Timer_Seconds").text);
	}

	[Fact]
	public void TheCoinShopFillsItsSixSlotsFromTheServerAndBuyingStaysUnpaid()
	{
		// HotDeal together with a 7,200 s shop time makes the list reply a hot deal, so the title
		// reads HOT DEAL and the end timer is shown.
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
		// Slot 6 holds 100,000 plus 10%, which is 110,000, for 4.99 with the Most Popular badge;
		// slot 1 holds 600,000.
		Assert.Equal("100,000", Label(slot6, "Label_CoinsNum").text);
		Assert.Equal("+10%", Label(slot6, "Label_=").text);
		Assert.Equal("110,000", Label(slot6, "Label_TotalCoins").text);
		Assert.Equal("4.99", Label(slot6, "Button_Buy/Label_Gold").text);
		Assert.True(Go(slot6, "state/Sprite (MostPopular)").activeSelf);
		Assert.Equal("600,000", Label(slot1, "Label_CoinsNum").text);
		Assert.True(Go(shop, "Button_Close").GetComponent<UIButton>().isEnabled);
		EngineLoop.Run(1.05f);
		// 7,200 s less one second reads 01h 59m 59s.
		Assert.Equal("01h 59m 59s", Label(shop, "Label_endTime").text);

		// Touching slot 1 disables the other buy buttons and asks for a payload for coins_pack6;
		// no buy request follows, so the balance stays at 100,000.
		Click(Go(slot1, "Button_Buy"));
		Assert.False(Go(slot6, "Button_Buy").GetComponent<UIButton>().isEnabled);
		Answered("/store/payload");
		Assert.Equal("coins_pack6", CashStoreScripts.Instance.buyID);
		Assert.True(CashStoreScripts.Instance.onRequest);
		EngineLoop.Run(1f);
		Assert.Null(Last("/store/buy"));
		Assert.Equal(100000, account.balance);

		// Closing the shop then asks for the dynamic popup with type 2.
		popupView.HideCoinShop();
		Assert.False(shop.activeSelf);
		Answered("/popup/dynamic");
		Assert.Equal("2", Last("/popup/dynamic").fields["type"]);
	}

	/// The star mall screen under the popup hub, with its tabs, list item prefab and detail popups.
	StarMall BuildStarMall()
	{
		// The mall reuses BuildLobby's starMallView node. The coming-soon tile is registered in
		// Resources.prefabs, and ITEM is the list tile with its five hidden icons. The detail
		// popup gets four hidden steps and the wallet popup three, each with the labels and inputs
		// that the mall writes or reads.
		GameObject mall = popupView.starMallView;
		var coming = Inactive(anchor, "ITEM_comingsoon");
		Resources.prefabs["Starmall/ITEM_comingsoon"] = coming;
		GameObject item = Go(new GameObject("Prefabs"), "ITEM");
		item.AddComponent<UIButton>();
		Add<UITexture>(item, "Item_img");
		foreach (string label in new[] { "Label_UsePlace", "Label_itemName", "Label_price" }) Label(item, label);
		StarMallItem icons = item.AddComponent<StarMallItem>();
		icons.icon_featured = Inactive(item, "icon_featured");
		icons.icon_popuplar = Inactive(item, "icon_popular");
		icons.icon_soldout = Inactive(item, "icon_soldout");
		icons.icon_used = Inactive(item, "icon_used");
		icons.icon_refunded = Inactive(item, "icon_refunded");

		Label(mall, "StarPoint/Label_point");
		Add<UIGrid>(mall, "02.View Rewards/contents/menu_All/contents/List/Grid");
		Add<UIGrid>(mall, "03.My Wallet/contents/menu_PURCHASED/contents/List/Grid");
		GameObject detail = Inactive(mall, "Detail"), wallet = Inactive(mall, "WalletDetail");
		foreach (string label in new[] { "Item_img", "Label_UsePlace", "Label_itemName", "Label_itemName_big", "Label_UsePlace_big", "Label_price" })
		{
			if (label == "Item_img") { Add<UITexture>(detail, "itemInfo/" + label); Add<UITexture>(wallet, "itemInfo/" + label); }
			else { Label(detail, "itemInfo/" + label); Label(wallet, "itemInfo/" + label); }
		}
		foreach (string label in new[] { "step1/Contents01/ScrollView/grid/Label_itemInfo", "step2/Contents01/ScrollView/Label", "step2/Contents02/ScrollView/Label", "step3/Button_Confirm/Label_gold", "step4/Redemption code/Label_Redemption code", "step4/Redeem this reward by/Label_date" })
			Label(detail, label);
		Add<UIButton>(detail, "step2/Button_next");
		Add<UIToggle>(detail, "step2/Toggle_agree");
		Add<UIButton>(detail, "step3/Button_Confirm");
		foreach (string input in new[] { "Input_firstName", "Input_lastName", "Input_Email", "Input_ConfirmEmail" }) Add<UIInput>(detail, "step3/" + input);
		foreach (string step in new[] { "step1", "step2", "step3", "step4" }) Inactive(detail, step);
		foreach (string label in new[] { "Unused_step1/Redemption code/Label_Redemption code", "Unused_step1/Redeem this reward by/Label_date", "Unused_step1/Contents01/ScrollView/grid/Label", "Unused_step1/Contents02/ScrollView/grid/Label", "Used/Redemption code/Label_Redemption code", "Used/Redeem this reward by/Label_date" })
			Label(wallet, label);
		Add<UIInput>(wallet, "Unused_step2/Input_CS");
		foreach (string step in new[] { "Unused_step1", "Unused_step2", "Used" }) Inactive(wallet, step);

		StarMall starMall = mall.AddComponent<StarMall>();
		starMall.StarmallEvent = Add<UIToggle>(mall, "01.Event").gameObject;
		starMall.ViewReward = Add<UIToggle>(mall, "02.View Rewards").gameObject;
		starMall.MyWallet = Add<UIToggle>(mall, "03.My Wallet").gameObject;
		Go(mall, "01.Event/contents");
		starMall.pListItem = item;
		starMall.popupDetail = detail;
		starMall.walletPopupDetail = wallet;
		starMall.noItemObject = Go(mall, "NoItem");
		starMall.Button_Close = Add<UIButton>(mall, "Button_Close").gameObject;
		return starMall;
	}

	[Fact]
	public void TheStarMallListsRewardsShowsADetailAndBuysAVoucherWithStarPoints()
	{
		// 1,000 points pay for the 500-point spa voucher and leave 500.
		account.point = 1000;
		BuildLobby();
		StarMall mall = BuildStarMall();
		Answered("/account/status", 2);
		popupView.ShowStarMall();
		EngineLoop.Frame();
		Assert.Equal("1,000", mall.starPointLabel.text);
		mall.GoToViewRewards();
		Answered("/starmall/rewards");
		Transform grid = Go(mall.gameObject, "02.View Rewards/contents/menu_All/contents/List/Grid").transform;
		// The rewards list makes seven tiles, the last being the coming-soon tile; reward_item2 is
		// disabled.
		Assert.Equal(7, grid.childCount);
		GameObject spa = grid.Find("reward_item0").gameObject, tour = grid.Find("reward_item2").gameObject;
		Assert.Equal("Spa voucher", Label(spa, "Label_itemName").text);
		Assert.Equal("500", Label(spa, "Label_price").text);
		Assert.True(spa.GetComponent<StarMallItem>().icon_featured.activeSelf);
		Assert.False(tour.GetComponent<UIButton>().isEnabled);
		Assert.Equal("reward_commingSoon", grid.GetChild(6).name);

		// Touching the first tile asks for voucher 1 and opens step 1 with that voucher's texts.
		Click(spa);
		Answered("/starmall/detail");
		Assert.Equal("1", Last("/starmall/detail").fields["voucher_id"]);
		Assert.True(mall.popupDetail.activeSelf && mall.popupDetail_step1.activeSelf);
		Assert.Equal("Spa voucher: about", Label(mall.popupDetail, "step1/Contents01/ScrollView/grid/Label_itemInfo").text);
		Assert.Equal("Spa voucher: terms", Label(mall.popupDetail, "step2/Contents02/ScrollView/Label").text);

		mall.step1tostep2();
		UIToggle agree = Go(mall.popupDetail, "step2/Toggle_agree").GetComponent<UIToggle>();
		// check_toggle is called the way the toggle's change handler would be, with
		// UIToggle.current pointing at the agree toggle.
		agree.value = true;
		UIToggle.current = agree;
		mall.check_toggle();
		Assert.True(Go(mall.popupDetail, "step2/Button_next").GetComponent<UIButton>().isEnabled);
		mall.step2tostep3();
		Assert.Equal("500", Label(mall.popupDetail, "step3/Button_Confirm/Label_gold").text);

		UIButton confirm = Go(mall.popupDetail, "step3/Button_Confirm").GetComponent<UIButton>();
		// The confirm button is wired to step3tostep4. A click with empty inputs and a click with
		// emails that do not match each show an error in the popup hub.
		confirm.onClick.Add(new EventDelegate(mall, "step3tostep4"));
		Func<string, UIInput> input = name => Go(mall.popupDetail, "step3/" + name).GetComponent<UIInput>();
		Click(confirm.gameObject);
		Assert.Equal("PLEASE INPUT FIRST NAME", Label(popups, "ErrorPopup/Label").text);
		input("Input_firstName").value = "Kim";
		input("Input_lastName").value = "Lee";
		input("Input_Email").value = "kim@example.com";
		input("Input_ConfirmEmail").value = "kim@example.org";
		Click(confirm.gameObject);
		Assert.Equal("CHECK EMAIL ADDRESS", Label(popups, "ErrorPopup/Label").text);
		input("Input_ConfirmEmail").value = "kim@example.com";
		Click(confirm.gameObject);
		// A valid form disables the button while buying. The voucher lands in the wallet, its
		// serial code shows on step 4, and points drop to 1,000 - 500 = 500 in the mall, in the
		// top bar and on the account.
		Assert.False(confirm.isEnabled);
		Answered("/starmall/buy");
		Assert.Equal("kim@example.com", Last("/starmall/buy").fields["user_email"]);
		Assert.True(mall.popupDetail_step4.activeSelf);
		Assert.Equal(account.wallet[0]["serial_code"], Label(mall.popupDetail, "step4/Redemption code/Label_Redemption code").text);
		Assert.Equal("500", mall.starPointLabel.text);
		Assert.Equal("500", topView.starPoint.text);
		Assert.Equal(500, account.point);
	}

	[Fact]
	public void AVoucherDearerThanThePointsIsRefusedAndClosingTheMallFreesTheConfirmButton()
	{
		// 100 points are below the 500 price, so the buy is sent and refused: step 4 stays hidden,
		// nothing is charged, and the confirm button stays disabled until the mall is closed.
		account.point = 100;
		BuildLobby();
		StarMall mall = BuildStarMall();
		popupView.ShowStarMall();
		EngineLoop.Frame();
		mall.GoToViewRewards();
		Answered("/starmall/rewards");
		Click(Go(mall.gameObject, "02.View Rewards/contents/menu_All/contents/List/Grid/reward_item0"));
		Answered("/starmall/detail");
		mall.popupDetail_step3.SetActive(true);
		foreach (string name in new[] { "Input_firstName", "Input_lastName", "Input_Email", "Input_ConfirmEmail" })
			Go(mall.popupDetail, "step3/" + name).GetComponent<UIInput>().value = name == "Input_firstName" || name == "Input_lastName" ? "Kim" : "kim@example.com";
		UIButton confirm = Go(mall.popupDetail, "step3/Button_Confirm").GetComponent<UIButton>();
		confirm.onClick.Add(new EventDelegate(mall, "step3tostep4"));
		Click(confirm.gameObject);
		Answered("/starmall/buy");
		Assert.False(mall.popupDetail_step4.activeSelf);
		Assert.Equal(100, account.point);
		Assert.Empty(account.wallet);
		Assert.False(confirm.isEnabled);
		popupView.HideStarMall();
		Assert.True(confirm.isEnabled);
	}

	[Fact]
	public void ATouchOnARewardTileAsksForItsOwnVoucherAlone()
	{
		BuildLobby();
		StarMall mall = BuildStarMall();
		popupView.ShowStarMall();
		EngineLoop.Frame();
		mall.GoToViewRewards();
		Answered("/starmall/rewards");
		Click(Go(mall.gameObject, "02.View Rewards/contents/menu_All/contents/List/Grid/reward_item1"));
		Answered("/starmall/detail");
		// Only one detail request is made, for voucher 2, the second tile.
		lock (server.Requests) Assert.Equal(new[] { "2" }, server.Requests.Where(r => r.uri == "/starmall/detail").Select(r => r.fields["voucher_id"]));
		Assert.Equal("Dinner for two: about", Label(mall.popupDetail, "step1/Contents01/ScrollView/grid/Label_itemInfo").text);
	}

	[Fact]
	public void TheWalletListsBoughtVouchersShowsOneAndCancelsIt()
	{
		account.point = 2000;
		BuildLobby();
		StarMall mall = BuildStarMall();
		popupView.ShowStarMall();
		EngineLoop.Frame();
		bool bought = false;
		// The voucher is bought directly through DBManager: 2,000 - 1,200 leaves 800.
		DBManager.Instance.BuyVoucher(r => bought = true, "2", "Kim", "Lee", "kim@example.com", "1,200");
		RunUntil(() => bought);
		Assert.Equal(800, account.point);

		// Switching to the wallet tab is done the way a toggle change would do it.
		UIToggle.current = mall.MyWallet.GetComponent<UIToggle>();
		UIToggle.current.value = true;
		mall.toggleListener(mall.MyWallet);
		Answered("/starmall/wallet");
		Transform grid = Go(mall.gameObject, "03.My Wallet/contents/menu_PURCHASED/contents/List/Grid").transform;
		Assert.Equal(1, grid.childCount);
		Assert.False(mall.noItemObject.activeSelf);
		GameObject dinner = grid.GetChild(0).gameObject;
		Assert.Equal("Dinner for two", Label(dinner, "Label_itemName").text);

		Click(dinner);
		Answered("/starmall/wallet-detail");
		Assert.True(mall.walletPopupDetail.activeSelf);
		GameObject unused = Go(mall.walletPopupDetail, "Unused_step1");
		Assert.True(unused.activeSelf);
		Assert.Equal(account.wallet[0]["serial_code"], Label(unused, "Redemption code/Label_Redemption code").text);
		Assert.Equal("Dinner for two: how to redeem", Label(unused, "Contents01/ScrollView/grid/Label").text);

		// Cancelling with an empty reason shows an error. With a reason the cancel is sent, points
		// return to 2,000, the popup closes, and the wallet is asked for again and is now empty.
		mall.goToCancelReward();
		mall.cacelReward();
		Assert.Equal("PLEASE STATE WHY YOU ARE CANCELLING.", Label(popups, "ErrorPopup/Label").text);
		Go(mall.walletPopupDetail, "Unused_step2/Input_CS").GetComponent<UIInput>().value = "Changed plans";
		mall.cacelReward();
		Answered("/starmall/cancel");
		Assert.Equal("REFUND INFORMATION HAS BEEN RECEIVED.", Label(popups, "ErrorPopup/Label").text);
		Assert.False(mall.walletPopupDetail.activeSelf);
		Assert.Equal(2000, account.point);
		Answered("/starmall/wallet", 2);
		Assert.True(mall.noItemObject.activeSelf);
		Assert.Equal(0, grid.childCount);
	}

	[Fact]
	public void TheStarPointGaugeFollowsTheServerAndTheBankruptBonusPaysItsCoins()
	{
		GlobalVariables.gameType = GamePlayType.Slot;
		BuildLobby();
		Answered("/account/status", 2);
		// The gauge is built inactive and activated once its fields are set. The event asks for
		// star points: 1,234 is shown, 60 of 80 mileage gives 0.75, and the effect appears after 1
		// s and is gone 1.6 s later.
		var gauge = Make<CommonStarPointView>("StarPointGauge", false);
		gauge.StarPointGauge = Add<UISlider>(gauge.gameObject, "Gauge");
		gauge.PointToSprite = Label(gauge.gameObject, "Label_point");
		gauge.StarPointEffect = Inactive(gauge.gameObject, "Effect");
		gauge.gameObject.SetActive(true);
		account.point = 1234;
		account.mileage = 60;
		account.max_mileage = 80;
		EventManager.InvokeEvent(EventManager.EVENTTYPE.CommonSetStarPointUI);
		Answered("/account/star-point");
		Assert.Equal("1,234", gauge.PointToSprite.text);
		Assert.Equal(0.75f, gauge.StarPointGauge.value);
		Assert.False(gauge.StarPointEffect.activeSelf);
		EngineLoop.Run(1f);
		Assert.True(gauge.StarPointEffect.activeSelf);
		EngineLoop.Run(1.6f);
		Assert.False(gauge.StarPointEffect.activeSelf);

		// The reward label shows 25000 without grouping. The bonus request pays 25,000 on a zero
		// balance, the top bar counts up to it, and within 2.5 s the popup is destroyed, which
		// Unity's == null comparison detects.
		var popup = Make<BankruptBonusPopup>("Bankrupt", false);
		Set(popup, "labelReward", Label(popup.gameObject, "Label_reward"));
		Set(popup, "textureImage", Add<UITexture>(popup.gameObject, "Texture_user"));
		Set(popup, "effectBonus", Inactive(popup.gameObject, "Effect"));
		Set(popup, "btnThanks", Add<UIButton>(popup.gameObject, "Button_thanks"));
		popup.gameObject.SetActive(true);
		account.balance = 0;
		server.BankruptReward = 25000;
		popup.Show(25000, "http://" + server.Address + "/me.png");
		Assert.Equal("25000", Label(popup.gameObject, "Label_reward").text);
		popup.OnGetBonus();
		Answered("/account/bankrupt-bonus");
		Assert.True(Go(popup.gameObject, "Effect").activeSelf);
		Assert.False(Go(popup.gameObject, "Button_thanks").GetComponent<UIButton>().isEnabled);
		Assert.Equal(25000, SlotGameController.userMoney);
		Assert.Equal(25000, account.balance);
		EngineLoop.Run(0.5f);
		Assert.Equal("25,000", topView.coin.text);
		EngineLoop.Run(2f);
		Assert.True(popup == null);
	}

	[Fact]
	public void TutorialOverlaysOpenForANewPlayerAndTheirCloseButtonsReportToTheServer()
	{
		// A tutorial value of 0 marks a new player. The prefab registered as Tutorial/Tutorial is
		// expected to be created under the anchor on the main lobby popup event.
		GlobalVariables.loginPacket.tutorial = 0;
		BuildLobby();
		StarMall mall = BuildStarMall();
		GameObject prefab = Inactive(new GameObject("Prefabs"), "Tutorial");
		TutorialScript script = prefab.AddComponent<TutorialScript>();
		script.main = Go(prefab, "Tuto_MainLobby");
		script.main_select = Inactive(prefab, "Tuto_MainLobby_select");
		script.starmall1 = Go(prefab, "Tuto_StarMall_step01");
		script.starmall2 = Inactive(prefab, "Tuto_StarMall_step02");
		Inactive(prefab, "Tuto_StarMall_step02/CollectEFF");
		Inactive(prefab, "Tuto_SlotLobbySellect");
		Resources.prefabs["Tutorial/Tutorial"] = prefab;

		EventManager.InvokeEvent(EventManager.EVENTTYPE.CommonPopupEvent, DynamicPopPacket.Type.MAIN_LOBBY);
		Answered("/popup/dynamic");
		GameObject tutorial = GameObject.Find("Tutorial(Clone)");
		Assert.Same(anchor.transform, tutorial.transform.parent);
		Assert.True(Go(tutorial, "Tuto_MainLobby").activeSelf);
		Assert.False(Go(tutorial, "Tuto_StarMall_step01").activeSelf);
		// Closing the main lobby step shows its select step. Closing the spin tutorial reports to
		// the server and sets tutorial to 10.
		tutorial.GetComponent<TutorialScript>().Close_Tutorial();
		Assert.True(Go(tutorial, "Tuto_MainLobby_select").activeSelf);
		tutorial.GetComponent<TutorialScript>().Close_SpinTutorial();
		Answered("/account/spin-tutorial");
		Assert.Equal(10, GlobalVariables.loginPacket.tutorial);
		Assert.True(account.spinTutorial);

		popupView.ShowStarMall();
		EngineLoop.Frame();
		Assert.True(Go(tutorial, "Tuto_StarMall_step02").activeSelf);
		// The last close reports again, sets tutorial to 11, credits 100 points and shows the
		// collect effect; the overlay is gone within 2.2 s.
		tutorial.GetComponent<TutorialScript>().Close_StartMall2();
		Answered("/account/tutorial");
		Assert.Equal(11, GlobalVariables.loginPacket.tutorial);
		Assert.Equal("100", topView.starPoint.text);
		Assert.Equal("100", mall.starPointLabel.text);
		Assert.True(Go(tutorial, "Tuto_StarMall_step02/CollectEFF").activeSelf);
		EngineLoop.Run(2.2f);
		Assert.Null(GameObject.Find("Tutorial(Clone)"));
	}

	[Fact]
	public void TableLoadingRunsEachInitializerUnderItsRootInTurn()
	{
		// Three initializers, two of them nested under Seats. Only the first starts when the
		// loading object activates, and then each runs in turn; the bar is at 1/3 when the second
		// starts, and the loading object hides itself at the end.
		var root = new GameObject("Table");
		var steps = new[] { Add<InitStep>(root, "Dealer"), Add<InitStep>(root, "Seats/Seat1"), Add<InitStep>(root, "Seats/Seat2") };
		var loading = Make<TableLoading>("TableLoading", false);
		loading.rootObject = root;
		loading.progressUISlider = Add<UISlider>(loading.gameObject, "Bar");
		loading.gameObject.SetActive(true);
		Assert.Equal(new[] { true, false, false }, steps.Select(x => x.started));
		RunUntil(() => steps[1].started);
		Assert.Equal(1f / 3f, loading.progressUISlider.value, 4);
		Assert.False(steps[2].started);
		EngineLoop.Run(0.1f);
		Assert.Equal(1f, loading.progressUISlider.value);
		Assert.False(loading.gameObject.activeSelf);
	}

	[Fact]
	public void TheAssetBundleDownloaderReportsToTheSelectButtonBarAndLoadsItsScene()
	{
		// Show resets the bar to 0. The downloader fetches baccarat.unity3d from the server,
		// reports order 2 and Baccarat once, hides the bar and loads Table.
		var bar = Make<SelectButtonLoadingBar>("LoadingBar", false);
		bar.gameObject.AddComponent<UISlider>().value = 0.5f;
		bar.orderNum = 2;
		bar.gameType = GameSelectButton.Type.Baccarat;
		var done = new List<string>();
		bar.LoadCompleteListener += (order, type) => done.Add(order + " " + type);
		bar.Show();
		Assert.Equal(0f, bar.GetComponent<UISlider>().value);

		var downloader = Make<BriredorCommonAssetDownloader>("AssetDownloader");
		downloader.bundleURL = "http://" + server.Address + "/bundles/";
		AssetBundleLoader.Instance.StartCoroutine(AssetBundleLoader.Instance.GameAssetBundleDownload("baccarat"));
		RunUntil(() => done.Count > 0);
		Assert.Equal(new[] { "2 Baccarat" }, done);
		Assert.False(bar.gameObject.activeSelf);
		EngineLoop.Frame();
		Assert.Equal("Table", Application.loadedLevelName);
		Assert.Contains(server.Requests, r => r.uri == "/bundles/baccarat.unity3d");
	}
}

/// <summary>
/// An IInitializer whose Initialize does nothing and whose CheckInitialize records that it ran,
/// which also makes Initialized true.
/// </summary>
public class InitStep : MonoBehaviour, IInitializer
{
	public bool started;

	public bool Initialized { get { return started; } }

	public System.Collections.IEnumerator Initialize() { yield break; }

	public System.Collections.IEnumerator CheckInitialize()
	{
		// The flag is set before the yield, so it shows as soon as the coroutine is entered.
		started = true;
		yield return null;
	}
}
