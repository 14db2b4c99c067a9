/*
 * Plays the slot stage against a local GameServer. The constructor logs in, resets the static slot
 * flags and builds the stage by hand: pay table, bottom bar, pay lines, win boxes, reels, top bar,
 * popup hub, SlotUIController and SlotGameData. Many components are made inactive, wired, then
 * activated so their start-up sees the fields. EnterStage waits for the start reply to fill the
 * bars, and Spin waits for the request and the buttons to return. With a line bet of 100 on 20
 * lines, a paid spin costs 2,000 from the starting 100,000.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// The slot stage scene (the older front end: SlotGameManager, the bottom bar, pay lines, boxes)
/// against the game-server stand-in.
public class SlotTests : EngineTest, IDisposable
{
	readonly GameServer server = new GameServer(5);
	readonly GameServer.Account account;
	readonly SlotGameManager manager;
	readonly Slot_UnderUIManager under;
	readonly WinnerLine lines;
	readonly SlotBox box;
	readonly PayTableManager pay;
	readonly SlotUIController ui;
	CommonTopView topView;
	CommonPopupView popupView;

	public SlotTests()
	{
		GlobalVariables.SID = "";
		UserInfo.mGameLogin = false;
		Application.LoadLevel("LoginScene");
		EngineLoop.Frame();
		Make<ServerAddress>("ServerAddress").Address = server.Address;
		server.DebugUsers.Add(SystemInfo.deviceUniqueIdentifier);
		Make<EventManager>("EventManager");
		Make<SQLiteReader>("SQLiteReader");
		NetWork network = Make<NetWork>("NetWork");
		EngineLoop.Frame();
		network.SendLogin();
		RunUntil(() => UserInfo.mGameLogin);
		account = server.Find(SystemInfo.deviceUniqueIdentifier);
		// Sets level 5 on both the server account and the client's copy, so the two agree without
		// a status round trip.
		account.level = GameInfoManager.Instance.UserInfo.level = 5;
		GlobalVariables.gameType = GamePlayType.Slot;
		UserInfo.Instance.m_MajorJackpot = 500;
		UserInfo.Instance.m_MinorJackpot = 50;
		// These flags are static and survive between tests. Without this reset, an auto or free
		// spin left running by an earlier test would carry into this one.
		SlotGameController.autoSpinCheck = SlotGameController.freeSpining = false;
		SlotGameController.freeSpinCount = 0;
		SlotGameController.currentStageName = SlotStageName.Lasvegas;

		pay = Make<PayTableManager>("PayTable");
		pay.m_PayTableButton = Button("PayTableButton");
		pay.m_PayTableInfo = new GameObject("PayTableInfo");
		pay.m_PayTablePage = Enumerable.Range(0, 3).Select(i => new GameObject("Page" + i)).ToArray();
		pay.m_PayTablePage[1].SetActive(false);
		pay.m_PayTablePage[2].SetActive(false);
		under = Make<Slot_UnderUIManager>("UnderUI");
		under.m_JackpotCoin = new[] { Label("Grand"), Label("Major"), Label("Minor") };
		under.m_TotalBet = Label("TotalBet").transform;
		under.m_WinCountNum = Label("Win").transform;
		under.m_BetNum = Label("Bet");
		under.m_LineNum = Label("Line");
		under.m_BetPlus = Button("BetPlus");
		under.m_BetMinus = Button("BetMinus");
		under.m_LinePlus = Button("LinePlus");
		under.m_LineMinus = Button("LineMinus");
		under.m_Button = new[] { Button("Spin"), Button("AutoSpin"), Button("MaxBet") };
		under.m_MaxBetOn = new GameObject("MaxBetOn");
		under.m_FreeSpin = new GameObject("FreeSpin");
		under.m_FreeSpinNum = Label("FreeSpinNum").GetComponent<UILabel>();
		under.m_FreeSpinWinNum = Label("FreeSpinWin").GetComponent<UILabel>();
		under.m_FreeSpinTotalNum = Label("FreeSpinTotal").GetComponent<UILabel>();
		lines = Make<WinnerLine>("WinnerLine");
		// 21 pay lines, indexed 0 to 20. The line tests read each line's sprite alpha by index.
		lines.mLines = Enumerable.Range(0, 21).Select(i => Make<SlotLine>("PayLine" + i)).ToArray();
		foreach (SlotLine line in lines.mLines) line.mLineSprite = line.gameObject.AddComponent<UISprite>();
		// The grid is five reels by three rows, so box index = reel × 3 + row; box 7, for example,
		// is reel 2, row 1. The component is made inactive so the counts and boxes are set before
		// it starts.
		box = Make<SlotBox>("SlotBox", false);
		box.m_slotVerticalCount = 3;
		box.m_objSlotBox = Enumerable.Range(0, 15).Select(i => new GameObject("Box" + i)).ToArray();
		box.gameObject.SetActive(true);
		manager = Make<SlotGameManager>("SlotGameManager");
		manager.gameObject.tag = "SlotGameManager";
		manager.mWinnerLine = lines;
		manager.m_RoulettePanel = Reels();
		BuildCommon();
		ui = Make<SlotUIController>("SlotUIController", false);
		// The controller's buttons and labels are filled by field name through reflection. Each
		// field gets a new object with that same name.
		foreach (string name in new[] { "spinButton", "autoButton", "autoStopButton", "maxBetButton", "linePlusButton", "lineMinusButton", "betPlusButton", "betMinusButton", "payTableButton" })
			typeof(SlotUIController).GetField(name).SetValue(ui, Button(name).GetComponent<UIButton>());
		foreach (string name in new[] { "winMoneyLabel", "jackpotMoneyLabel", "totalBetLabel", "betMoneyLabel", "betLineLabel" })
			typeof(SlotUIController).GetField(name).SetValue(ui, Label(name).GetComponent<UILabel>());
		ui.maxBetOn = new GameObject("MaxBetOn");
		ui.freeSpinObject = Make<FreeSpinInit>("FreeSpinInfo", false);
		ui.freeSpinObject.WinMoney = Label("FreeSpinWinMoney").GetComponent<UILabel>();
		ui.freeSpinObject.WinTotal = Label("FreeSpinWinTotal").GetComponent<UILabel>();
		ui.freeSpinObject.CurRemainSpin = Label("FreeSpinRemain").GetComponent<UILabel>();
		ui.gameObject.SetActive(true);
		// SlotGameData is activated last, after everything it may reach is wired. Its start asks
		// for the stage start that EnterStage waits on.
		var data = Make<SlotGameData>("SlotGameData", false);
		data.LocalDBData = SQLiteReader.Instance;
		data.slotStageBGM = data.gameObject.AddComponent<AudioSource>();
		data.gameObject.SetActive(true);
		EngineLoop.Frame();
	}

	/// <summary>
	/// Walks a slash-separated path below root, reusing a child of that name or making a new one at
	/// each step; SetParent with false keeps local values. Only the final object's active flag is
	/// set. So At(top, "increase", false) followed by At(top, "increase/Label") leaves the parent
	/// inactive and the label active in itself.
	/// </summary>
	static GameObject At(GameObject root, string path, bool active = true)
	{
		Transform t = root.transform;
		foreach (string part in path.Split('/'))
		{
			Transform child = t.Find(part) ?? new GameObject(part).transform;
			child.SetParent(t, false);
			t = child;
		}
		t.gameObject.SetActive(active);
		return t.gameObject;
	}

	static void Clock(GameObject root, string path)
	{
		ClockSystem clock = At(root, path).AddComponent<ClockSystem>();
		clock.clockText = clock.gameObject.AddComponent<UILabel>();
	}

	/// The stage's top bar and the popup hub with the coin shop and the star mall.
	void BuildCommon()
	{
		// The root stays inactive while the top bar and popups are assembled. None of their
		// components start until root.SetActive(true) at the end, when every field is filled.
		var root = new GameObject("UI Root (2D)");
		root.SetActive(false);
		GameObject top = At(root, "Comm_Top");
		topView = top.AddComponent<CommonTopView>();
		topView.coin = At(top, "BuyCoins/Label_coin").AddComponent<UILabel>();
		topView.BuyCoinsBigSale = At(top, "BuyCoins/BigSale").AddComponent<Animator>();
		topView.levelText = At(top, "Level/Label_level").AddComponent<UILabel>();
		topView.expBar = At(top, "Level/ExpBar").AddComponent<UISlider>();
		topView.BackButton = At(top, "BackButton");
		topView.increase = At(top, "increase", false);
		At(top, "increase/Label").AddComponent<UILabel>();
		topView.starPointObject = At(top, "StarPoint");
		topView.starPointObject.AddComponent<Slot_StarPointInfo>().m_StarPointGauge = At(top, "StarPoint/Gauge").AddComponent<UISlider>();
		topView.starPoint = At(top, "StarPoint/Label_starPoint").AddComponent<UILabel>();
		topView.BuyCoinsHotDeal = At(top, "BuyCoinsHotDeal");
		topView.BuyCoinsHotDealAni = topView.BuyCoinsHotDeal.AddComponent<Animator>();
		topView.BuyCoinHotDealCountTen = At(top, "BuyCoinsHotDeal/CountTen").AddComponent<Animation>();
		Clock(top, "BuyCoinsHotDeal/Label_DealTime");
		At(top, "BuyCoinsHotDeal/Label_Deal").AddComponent<UILabel>();
		// Seven inactive level markers, numbered 0 to 6, and an inactive level-up effect.
		for (int i = 0; i <= 6; i++) At(top, "Button_socialLevel/Sprite_vip_level0" + i, false);
		At(top, "Button_socialLevel/effect_up", false);
		GameObject popups = At(root, "Comm_Popup");
		popups.AddComponent<CashStoreScripts>();
		popupView = popups.AddComponent<CommonPopupView>();
		popups.AddComponent<DynamicPopup>();
		popupView.starMallView = At(popups, "StarMall", false);
		// btnLeveupShare is not public, so it is set through non-public instance reflection.
		typeof(CommonPopupView).GetField("btnLeveupShare", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(popupView, At(popups, "LevelUp/Button_share").AddComponent<UIButton>());
		popupView.coinShop = At(popups, "BuyCoins", false).AddComponent<BuyCoinsView>();
		At(popups, "BuyCoins/my Class/Label_User level").AddComponent<UILabel>();
		Clock(popups, "BuyCoins/Label_endTime");
		var common = Make<CommonManager>("CommonManager", false);
		common.m_TopView = topView;
		common.m_PopupView = popupView;
		common.gameObject.SetActive(true);
		root.SetActive(true);
	}

	public void Dispose()
	{
		server.Dispose();
	}

	static GameObject Label(string name)
	{
		return Make<UILabel>(name).gameObject;
	}

	static GameObject Button(string name)
	{
		GameObject go = Make<UIButton>(name).gameObject;
		go.AddComponent<BoxCollider>();
		return go;
	}

	static Transform Icon<T>(string name) where T : Component
	{
		GameObject go = Make<UISprite>(name).gameObject;
		T icon = go.AddComponent<T>();
		// Every public UISprite field of the icon component is pointed at the sprite on the same
		// object. IconScatter is the one type left unwired.
		if (typeof(T) != typeof(IconScatter))
			foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(UISprite))) field.SetValue(icon, go.GetComponent<UISprite>());
		return go.transform;
	}

	/// Five reels of four symbol slots, 136 apart, each with its icon overlays.
	static RoulettePanel Reels()
	{
		// Each reel gets index r + 1 (1 to 5) and one set of timing and speed values in slot 0 of
		// its arrays. Its four symbol items are stacked at y 0, 136, 272 and 408, each with its
		// own effect object and four icon overlays.
		var panel = Make<RoulettePanel>("RoulettePanel", false);
		panel.mStopRollEffect = new GameObject[5].Select((_, i) => new GameObject("StopEffect" + i)).ToArray();
		for (int r = 0; r < 5; r++)
		{
			var reel = new GameObject("Roll" + r);
			reel.transform.SetParent(panel.transform);
			var roll = reel.AddComponent<RollItem>();
			roll.mRollIndex = r + 1;
			roll.mArMaxFastTime[0] = roll.mArDownTime[0] = 0.3f;
			roll.mArMaxDownSpeed[0] = 60;
			roll.mArMinimumSpeed[0] = 30;
			roll.mArDonwPerUpdateSpeed[0] = -5;
			for (int i = 0; i < 4; i++)
			{
				roll.mSlotItem[i] = Make<UISprite>("Roulette_" + (i + 1));
				roll.mSlotItem[i].gameObject.AddComponent<SlotItem>();
				roll.mSlotItem[i].transform.SetParent(roll.transform);
				roll.mSlotItem[i].transform.localPosition = new Vector3(0, 136 * i, 0);
				roll.mSlotEffect[i] = Make<SlotItem>("Effect").gameObject;
				roll.mSlotEffect[i].AddComponent<UISprite>();
				roll.mBonus[i] = Icon<IconBonus>("Bonus");
				roll.mScatter[i] = Icon<IconScatter>("Scatter");
				roll.mWild[i] = Icon<IconWild>("Wild");
				roll.mJackpot[i] = Icon<IconJackpot>("Jackpot");
			}
			panel.mRollItem[r] = roll;
		}
		panel.gameObject.SetActive(true);
		return panel;
	}

	/// The symbols a reel shows on its three rows, bottom to top.
	int[] Shown(int reel)
	{
		RollItem roll = manager.m_RoulettePanel.mRollItem[reel];
		// The rows are found by local y of 0, 136 and 272, reading whichever item sits at each
		// height. First throws if no item ended exactly on one of them.
		return new[] { 0f, 136f, 272f }.Select(y => roll.mSlotItem.First(s => s.transform.localPosition.y == y).GetComponent<SlotItem>().GetCardNum()).ToArray();
	}

	static string Text(GameObject go)
	{
		return go.GetComponent<UILabel>().text;
	}

	/// SlotGameData's Start asked the stage's start; its reply fills the bars.
	void EnterStage()
	{
		// 100 and "100,000" are the start reply's bet and the client's coins. The coin text uses
		// thousands separators.
		RunUntil(() => Text(under.m_BetNum) == "100" && topView.coin.text == "100,000");
	}

	int Spins()
	{
		lock (server.Requests) return server.Requests.Count(r => r.uri == "/slotgame/spin");
	}

	bool SpinEnabled()
	{
		return under.m_Button[0].GetComponent<UIButton>().isEnabled;
	}

	/// Presses the spin button and waits until the reels have stopped and the buttons are back.
	void Spin()
	{
		int before = Spins();
		under.TouchEvent_Spin();
		// The button must turn off as soon as the spin is pressed, before any reply. The wait also
		// needs a new spin request, so it cannot end on a button that came back without a spin
		// being sent.
		Assert.False(SpinEnabled());
		RunUntil(() => Spins() > before && SpinEnabled());
	}

	[Fact]
	public void EnteringAStageShowsTheStartRepliesBetWithinTheServersRangeLinesTotalBetAndJackpots()
	{
		EnterStage();
		// The start reply shows a line bet of 100 on 20 lines, for a 2,000 total bet, with jackpot
		// labels of 1,000,000 and 50,000.
		Assert.Equal("20", Text(under.m_LineNum));
		Assert.Equal("2,000", Text(under.m_TotalBet.gameObject));
		Assert.Equal("1,000,000", Text(under.m_JackpotCoin[0]));
		Assert.Equal("50,000", Text(under.m_JackpotCoin[1]));
		Assert.True(SpinEnabled());

		// Raising the server's minimum bet and replaying the start request lifts the bet to 200 in
		// both front ends, for 200 × 20 = 4,000.
		server.MinBet = 200;
		EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotWebCommunications, new object[] { SlotCallBackType.SendSlotStart });
		RunUntil(() => Text(under.m_BetNum) == "200");
		Assert.Equal("200", ui.betMoneyLabel.text);
		Assert.Equal("4,000", ui.totalBetLabel.text);
	}

	[Fact]
	public void BetLineAndMaxBetButtonsOfBothFrontEndsWrapThroughTheBetTableAndLinesAndDrawThePayLines()
	{
		EnterStage();
		// The bet table wraps. Two BetPlus go from 100 to 500, a third wraps to 100, and BetMinus
		// from 100 wraps to 500, giving 500 × 20 = 10,000. Lines wrap too: LinePlus from 20 gives
		// 1, for a total of 500. In the older bar, line n is drawn by the sprite at index n, so
		// index 0 stays unlit at 20 lines.
		under.TouchEvent_BetPlus();
		under.TouchEvent_BetPlus();
		Assert.Equal("500", Text(under.m_BetNum));
		under.TouchEvent_BetPlus();
		Assert.Equal("100", Text(under.m_BetNum));
		under.TouchEvent_BetMinus();
		Assert.Equal("500", Text(under.m_BetNum));
		Assert.Equal("10,000", Text(under.m_TotalBet.gameObject));
		under.TouchEvent_LinePlus();
		Assert.Equal("1", Text(under.m_LineNum));
		Assert.Equal("500", Text(under.m_TotalBet.gameObject));
		Assert.Equal(1f, lines.mLines[1].mLineSprite.alpha);
		Assert.Equal(0f, lines.mLines[2].mLineSprite.alpha);
		under.TouchEvent_LineMinus();
		Assert.Equal("20", Text(under.m_LineNum));
		Assert.Equal(1f, lines.mLines[20].mLineSprite.alpha);
		Assert.Equal(0f, lines.mLines[0].mLineSprite.alpha);
		under.TouchEvent_BetMinus();
		under.TouchEvent_LinePlus();
		Assert.Equal(0f, lines.mLines[20].mLineSprite.alpha);
		// MaxBet restores the top bet of 500 and all 20 lines, whatever BetMinus and LinePlus
		// chose just before.
		under.TouchEvent_MaxBet();
		Assert.Equal("500", Text(under.m_BetNum));
		Assert.Equal("20", Text(under.m_LineNum));

		// The newer controller works on the same bet. Its BetPlus from 500 wraps to 100 (2,000
		// total), and its line count maps onto the shared pay lines. Any later bet change clears
		// the max-bet marker until MaxBet is pressed again.
		ui.ClickEvent_BetPlus();
		Assert.Equal("100", ui.betMoneyLabel.text);
		Assert.Equal("2,000", ui.totalBetLabel.text);
		ui.ClickEvent_BetMinus();
		Assert.Equal("500", ui.betMoneyLabel.text);
		ui.ClickEvent_LinePlus();
		Assert.Equal("1", ui.betLineLabel.text);
		Assert.Equal(0f, lines.mLines[19].mLineSprite.alpha);
		Assert.Equal(1f, lines.mLines[1].mLineSprite.alpha);
		ui.ClickEvent_LineMinus();
		Assert.Equal("20", ui.betLineLabel.text);
		Assert.Equal(1f, lines.mLines[19].mLineSprite.alpha);
		ui.ClickEvent_BetPlus();
		Assert.False(ui.maxBetOn.activeSelf);
		ui.ClickEvent_MaxBet();
		Assert.True(ui.maxBetOn.activeSelf);
		Assert.Equal("10,000", ui.totalBetLabel.text);
	}

	[Fact]
	public void TheOlderBarsMaxBetTotalsTheTopBetOnAllLinesForTheMarkerAndTheCoinCheck()
	{
		EnterStage();
		// Two LineMinus leave 18 lines, but MaxBet still totals 500 × 20 = 10,000 and lights the
		// marker. After the client's coins are refreshed to 9,500, which is below that total,
		// pressing spin opens the coin shop and leaves the spin button enabled.
		under.TouchEvent_LineMinus();
		under.TouchEvent_LineMinus();
		under.TouchEvent_MaxBet();
		Assert.Equal("10,000", Text(under.m_TotalBet.gameObject));
		Assert.True(under.m_MaxBetOn.activeSelf);

		account.balance = 9500;
		EventManager.InvokeEvent(EventManager.EVENTTYPE.CallDBStatusData);
		RunUntil(() => topView.coin.text == "9,500");
		under.TouchEvent_Spin();
		Assert.True(popupView.coinShop.gameObject.activeSelf);
		Assert.True(SpinEnabled());
	}

	[Fact]
	public void ASpinTheServerRefusesStopsAutoGivesTheButtonsBackAndABalanceRefusalOpensTheCoinShop()
	{
		EnterStage();
		// Only the server balance drops to 1,000, while the client still holds 100,000. Auto
		// therefore sends one spin, and the server refuses it for the 2,000 bet. The client opens
		// the coin shop, ends auto and gives spin back. The second half repeats the refusal
		// through the older bar's auto button.
		account.balance = 1000;
		ui.ClickEvent_Auto();
		RunUntil(() => Spins() == 1 && SpinEnabled());
		Assert.True(popupView.coinShop.gameObject.activeSelf);
		Assert.False(SlotGameController.autoSpinCheck);
		Assert.False(ui.autoStopButton.gameObject.activeSelf);
		Assert.True(ui.spinButton.isEnabled);

		popupView.coinShop.gameObject.SetActive(false);
		var auto = Make<Slot_AutoSpin>("AutoSpin");
		auto.m_AutoStop = new GameObject("AutoStop");
		auto.TouchEvent_AutoSpin();
		RunUntil(() => Spins() == 2 && SpinEnabled());
		Assert.False(SlotGameController.autoSpinCheck);
		Assert.False(auto.m_AutoStop.activeSelf);
	}

	[Fact]
	public void ASpinSendsLinesAndBetStopsOnTheReplyPaysItsLinesAndTakesTheBetButTooFewCoinsOpenTheCoinShop()
	{
		EnterStage();
		Spin();
		// The request carries 20 lines at 100 each, and the reels stop on the reply's reel_stops.
		// The single three-symbol match boxes one cell on each of reels 0, 1 and 2, each holding
		// that symbol. The balance becomes 100,000 − 2,000 + 500 = 98,500 on both sides, and the
		// grand jackpot rises to 1,000,020.
		GameServer.Request request = server.Requests.Last(r => r.uri == "/slotgame/spin");
		Assert.Equal("20", request.fields["bet_line"]);
		Assert.Equal("100", request.fields["bet_money"]);
		for (int reel = 0; reel < 5; reel++)
			Assert.Equal(SlotGameController.lastSpin.reel_stops[reel], Shown(reel));
		SpinPacket.Normal line = Assert.Single(SlotGameController.lastSpin.normal_match);
		Assert.Equal(3, line.count);
		int[] boxed = Enumerable.Range(0, 15).Where(i => box.m_objSlotBox[i].activeSelf).ToArray();
		Assert.Equal(new[] { 0, 1, 2 }, boxed.Select(i => i / 3));
		Assert.All(boxed, i => Assert.Equal(line.symbol, Shown(i / 3)[i % 3]));
		Assert.Equal("500", Text(under.m_WinCountNum.gameObject));
		Assert.Equal(98500, account.balance);
		Assert.Equal(98500, manager.mMyCoins);
		RunUntil(() => topView.coin.text == "98,500" && ui.jackpotMoneyLabel.text == "1,000,020");
		Assert.Equal("1,000,020", Text(under.m_JackpotCoin[0]));

		// Here the client's coins are refreshed to 1,000 first, so its own check stops auto before
		// anything is sent. The shop opens, and after 200 ms the server has still seen only the
		// one earlier spin.
		account.balance = 1000;
		EventManager.InvokeEvent(EventManager.EVENTTYPE.CallDBStatusData);
		RunUntil(() => topView.coin.text == "1,000");
		ui.ClickEvent_Auto();
		Assert.True(popupView.coinShop.gameObject.activeSelf);
		Assert.False(SlotGameController.autoSpinCheck);
		Assert.False(ui.autoStopButton.gameObject.activeSelf);
		Assert.True(ui.spinButton.isEnabled);
		System.Threading.Thread.Sleep(200);
		Assert.Equal(1, Spins());
	}

	/// The bonus round of the scene (its manager on the slot page, as the slot page's messages imply):
	/// a spin answered with a bonus boxes its cells and opens a new bonus scene; played to its result
	/// and collected, it hands back to the slot with the round's money (at the spin's line bet) in the
	/// balance, and the next bonus opens again.
	[Fact]
	public void ASpinAnsweredWithABonusOpensTheBonusRoundWhichPlaysToItsResultAndReturnsToTheSlot()
	{
		EnterStage();
		var bonus = manager.gameObject.AddComponent<BonusGameManager>();
		BonusGame1 game = BonusTests.BoxGame();
		BonusGameController scene = BonusTests.Scene(bonus, game.gameObject);
		scene.gameObject.AddComponent<BonusGameSound>();
		manager.m_BonusGame = scene.transform.parent.gameObject;
		manager.m_BonusGame.SetActive(false);
		scene.m_GameRule.SetActive(false);
		GameObject camera = At(new GameObject("02.Main"), "Camera");
		// One BetPlus makes the line bet 200, so the bonus spin takes 200 × 20 = 4,000 and leaves
		// 96,000. Its boxes sit on row 1 of reels 0, 2 and 4: cells 1, 7 and 13.
		under.TouchEvent_BetPlus();
		DBManager.Instance.bBonusTest = true;
		under.TouchEvent_Spin();
		RunUntil(() => manager.mGameState == SlotGameManager.GameState.result);
		Assert.Equal(new[] { 1, 7, 13 }, Enumerable.Range(0, 15).Where(i => box.m_objSlotBox[i].activeSelf));
		Assert.True(BonusGameController.Instance == scene);
		BonusGameController controller = null;
		// The condition assigns controller as it polls. It holds once a new controller has
		// replaced the prepared scene, the camera under 02.Main is hidden, and the rule screen's
		// first button is enabled.
		RunUntil(() => (controller = BonusGameController.Instance) != scene && !camera.activeSelf && controller.m_GameRule.transform.GetChild(0).GetComponent<UIButton>().isEnabled);
		Assert.True(controller.m_GameRule.activeSelf);
		Assert.False(SpinEnabled());

		bonus.TouchEvent_Start();
		game = controller.m_Stage1.GetComponent<BonusGame1>();
		// Touches a light, then runs two seconds, until the result panel shows, giving up after 40
		// rounds.
		for (int n = 0; n < 40 && !controller.m_Result.activeSelf; n++)
		{
			BonusTests.Touch(game, "TouchEvent_Light", 16, n);
			EngineLoop.Run(2f);
		}
		// The expected win is the sum of each stage's first score times the 200 line bet. After
		// collecting, coins read 96,000 plus that in N0 form. The destroyed controller compares
		// equal to null, and the camera and spin are back.
		double earned = BonusGameController.m_BonusData.ListStage.Sum(s => s.Scores[0]) * 200;
		Assert.Equal(earned, controller.m_Result.GetComponent<BonusGameResult>().m_TotalWinScore.GetComponent<NewDigitalNumber>().nDigitalNumber);
		controller.m_Result.GetComponent<BonusGameResult>().TouchEvent_BackToGame();
		RunUntil(() => topView.coin.text == (96000 + earned).ToString("N0"));
		Assert.Equal(96000 + earned, manager.mMyCoins);
		Assert.True(camera.activeSelf);
		Assert.True(controller == null);
		Assert.True(SpinEnabled());

		// A second bonus spin must open yet another controller, which shows the round can run
		// again after returning to the slot.
		DBManager.Instance.bBonusTest = true;
		under.TouchEvent_Spin();
		RunUntil(() => BonusGameController.Instance != scene && BonusGameController.Instance != null && !camera.activeSelf);
	}

	[Fact]
	public void TheTopBarOpensTheStarMallAndTheCoinShopAndGoesBackToTheLobby()
	{
		var top = Make<Slot_TopUIManager>("TopUI");
		top.TouchEvent_ShowStarMall();
		Assert.True(popupView.starMallView.activeSelf);
		top.TouchEvent_ShowCoinShop();
		Assert.True(popupView.coinShop.gameObject.activeSelf);
		top.TouchEvent_HideCoinShop();
		Assert.False(popupView.coinShop.gameObject.activeSelf);
		// The Escape release is read on the next frame and leads to MainScene. It is cleared
		// afterwards so later frames see no key.
		Input.keysUp.Add(KeyCode.Escape);
		EngineLoop.Frame();
		Input.keysUp.Clear();
		Assert.Equal("MainScene", Application.loadedLevelName);
	}

	[Fact]
	public void TheCheatPanelForcesFiveInARowOnlyWithTheDebugFlagAndTheWinIsBoxedShownAndCelebrated()
	{
		var cheat = Make<Slot_CheatManager>("Cheat");
		cheat.m_CheatPopup = new GameObject("CheatPopup");
		var win = Make<WinEffSystem>("WinEff");
		win.gameObject.AddComponent<AudioSource>();
		MakeAnimation(win.gameObject, "slot_Win", "slot_Win_super");
		win.CountNum = Label("WinCount").GetComponent<UILabel>();
		win.SuperEffect = new GameObject("Super");
		win.SuperEffect.AddComponent<AudioSource>();
		EnterStage();

		// With the login packet's debug value at 0, the cheat does nothing. At 1 it arms five in a
		// row and closes its popup.
		GlobalVariables.loginPacket.debug = 0;
		cheat.TouchEvent_CheatFiveInRow();
		Assert.False(DBManager.Instance.bFiveInRow);
		GlobalVariables.loginPacket.debug = 1;
		cheat.OpenCheatPopup();
		cheat.TouchEvent_CheatFiveInRow();
		Assert.False(cheat.m_CheatPopup.activeSelf);

		under.TouchEvent_Spin();
		// The spin sends five_in_row "True", boxes row 1 on every reel (1, 4, 7, 10, 13) and pays
		// 20,000: 100,000 − 2,000 + 20,000 = 118,000. The win is celebrated as SuperWin, and spin
		// stays off until the celebration hides itself.
		RunUntil(() => Text(under.m_WinCountNum.gameObject) == "20,000");
		Assert.Equal("True", server.Requests.Last(r => r.uri == "/slotgame/spin").fields["five_in_row"]);
		Assert.Equal(new[] { 1, 4, 7, 10, 13 }, Enumerable.Range(0, 15).Where(i => box.m_objSlotBox[i].activeSelf));
		Assert.Equal(118000, manager.mMyCoins);
		RunUntil(() => ui.winMoneyLabel.text == "20,000" && topView.coin.text == "118,000");
		Assert.Equal("SuperWin", win.Type);
		Assert.False(SpinEnabled());
		RunUntil(SpinEnabled);
		Assert.False(win.gameObject.activeSelf);
	}

	[Fact]
	public void AutoSpinSpinsAgainAfterEachResultUntilStopped()
	{
		var auto = Make<Slot_AutoSpin>("AutoSpin");
		auto.m_AutoStop = new GameObject("AutoStop");
		EnterStage();
		auto.TouchEvent_AutoSpin();
		// Auto must send at least three spins within 30 seconds. After it is stopped and spin
		// returns, three more seconds must send nothing, and the client's coins must match the
		// server's.
		RunUntil(() => Spins() >= 3, 30);
		auto.TOuchEvent_AutoStop();
		Assert.False(auto.m_AutoStop.activeSelf);
		RunUntil(SpinEnabled);
		int spins = Spins();
		EngineLoop.Run(3f);
		Assert.Equal(spins, Spins());
		Assert.Equal(account.balance, manager.mMyCoins);
	}

	[Fact]
	public void WinCelebrationsGoBySizeAgainstTheTotalBetInBothFrontEnds()
	{
		var win = Make<WinEffSystem>("WinEff");
		win.gameObject.AddComponent<AudioSource>();
		MakeAnimation(win.gameObject, "slot_Win");
		win.CountNum = Label("WinCount").GetComponent<UILabel>();
		// Each amount is judged against a total bet of 100: 6,000 is UltimateWin, 2,000 MegaWin,
		// 500 SuperWin and 1 RegularWin. Resetting Type to null then shows that 0 leaves it
		// untouched.
		foreach (var (money, type) in new[] { (6000.0, "UltimateWin"), (2000.0, "MegaWin"), (500.0, "SuperWin"), (1.0, "RegularWin") })
		{
			// Stops any CloseWinResult coroutine still running on this object before the next
			// amount starts.
			win.StopCoroutine("CloseWinResult");
			win.WinMoneyResultAniStart(money, 100);
			Assert.Equal(type, win.Type);
		}
		win.Type = null;
		win.WinMoneyResultAniStart(0, 100);
		Assert.Null(win.Type);

		var eff = Make<NewWinEff>("NewWinEff");
		foreach (string name in new[] { "SuperWinEff", "MegaWinEff", "UltimateWinEff" })
		{
			var tier = new GameObject(name);
			tier.SetActive(false);
			var relay = tier.AddComponent<AnimationRelay>();
			relay.m_Animation1 = new[] { new GameObject(name + "1") };
			relay.m_Animation2 = new[] { new GameObject(name + "2") };
			// Each tier object is set on NewWinEff by field name. ShowWinEffect must then activate
			// the matching tier for the same 6,000, 2,000 and 500 amounts.
			typeof(NewWinEff).GetField(name).SetValue(eff, tier);
		}
		eff.WinResult = new GameObject("WinResult");
		eff.CountNum = Label("NewWinCount").GetComponent<UILabel>();
		var coins = Make<NewDigitalNumber>("Coins");
		coins.gb_NumberPrefab = Make<UISprite>("Digit").gameObject;
		coins.strReSizeX = coins.strReSizeY = new string[0];
		eff.CoinResult = coins.gameObject;
		manager.m_NewWinEff = eff;
		manager.ShowWinEffect(6000, 100);
		Assert.True(eff.UltimateWinEff.activeSelf);
		manager.ShowWinEffect(2000, 100);
		Assert.True(eff.MegaWinEff.activeSelf);
		manager.ShowWinEffect(500, 100);
		Assert.True(eff.SuperWinEff.activeSelf);
	}

	[Fact]
	public void FreeSpinsOpenTheStartPopupCountDownAddUpShowTheResultAndGoBackToPaidSpins()
	{
		var freeSpin = Make<FreeSpinManager>("FreeSpinManager");
		freeSpin.mFreeSpinStartDlg = Make<FreeSpinStartDlg>("FreeSpinStart", false);
		freeSpin.mFreeSpinStartDlg.mFreeSpinCount = Label("FreeSpinCount").GetComponent<UILabel>();
		freeSpin.mFreeSpinResultDlg = Make<FreeSpinDlg>("FreeSpinResult", false);
		freeSpin.mFreeSpinResultDlg.ResultTotalFreeSpinMoneyLabel = Label("FreeSpinMoney").GetComponent<UILabel>();
		freeSpin.mFreeSpinResultDlg.gameObject.AddComponent<UIToggle>();
		freeSpin.mFreeSpinResultDlg.gameObject.AddComponent<UIButton>();
		freeSpin.mFreeSpinResultDlg.gameObject.name = "Toggle_share";
		EngineLoop.Frame();
		EnterStage();

		// bFreeSpin makes the paid spin (100,000 − 2,000 = 98,000) award 10 free spins, shown in
		// the start popup.
		DBManager.Instance.bFreeSpin = true;
		under.TouchEvent_Spin();
		RunUntil(() => freeSpin.mFreeSpinStartDlg.gameObject.activeSelf);
		Assert.Equal("10", freeSpin.mFreeSpinStartDlg.mFreeSpinCount.text);
		Assert.Equal(98000, account.balance);

		DBManager.Instance.bFiveInRow = true;
		freeSpin.mFreeSpinStartDlg.TouchEvent_Start();
		Assert.True(under.m_FreeSpin.activeSelf);
		Assert.True(ui.freeSpinObject.gameObject.activeSelf);
		// After three free spins (10 → 7), the total is 20,500 and the client holds 98,000 +
		// 20,500 = 118,500. All ten free spins plus the paid one make 11 requests, and the result
		// dialog shows everything won above 98,000.
		RunUntil(() => under.m_FreeSpinNum.text == "7", 30);
		Assert.Equal("7", ui.freeSpinObject.CurRemainSpin.text);
		Assert.Equal("20,500", under.m_FreeSpinTotalNum.text);
		Assert.Equal(118500, manager.mMyCoins);
		RunUntil(() => freeSpin.mFreeSpinResultDlg.gameObject.activeSelf, 60);
		Assert.Equal(11, Spins());
		Assert.Equal("0", under.m_FreeSpinNum.text);
		Assert.Equal((account.balance - 98000).ToString("N0"), freeSpin.mFreeSpinResultDlg.ResultTotalFreeSpinMoneyLabel.text);
		Assert.False(ui.freeSpinObject.gameObject.activeSelf);
		Assert.False(SpinEnabled());

		freeSpin.mFreeSpinResultDlg.TouchEvent_Close();
		Assert.False(under.m_FreeSpin.activeSelf);
		Assert.True(SpinEnabled());
		double balance = account.balance;
		// Once the dialog is closed, a spin again costs 2,000 plus its win, so paid spins are
		// back.
		Spin();
		Assert.Equal(balance - 2000 + SlotGameController.lastSpin.win_money_sum, account.balance);
	}

	static GameObject Overlay(string name)
	{
		// Returns an inactive ParticleController holding one playing particle system. The jackpot
		// test counts its particles to tell which overlay was cleared.
		var root = Make<ParticleController>(name, false);
		root.m_Particle = new[] { root.gameObject.AddComponent<ParticleSystem>() };
		root.m_Particle[0].Play();
		return root.gameObject;
	}

	[Fact]
	public void TheJackpotCheatWinsTheGrandJackpotWhoseOverlayHoldsTheButtonsUntilClosed()
	{
		var effects = Make<Slot_EffectManager>("EffectManager");
		effects.m_GrandJackpotEffect = new[] { Overlay("Grand"), Label("GrandMoney") };
		var major = Make<NewDigitalNumber>("MajorMoney");
		major.gb_NumberPrefab = Make<UISprite>("Digit").gameObject;
		major.strReSizeX = major.strReSizeY = new string[0];
		effects.m_MajorJackpotEffect = new[] { Overlay("Major"), major.gameObject };
		EngineLoop.Frame();
		EnterStage();

		var cheat = Make<Slot_CheatManager>("Cheat");
		cheat.m_CheatPopup = new GameObject("CheatPopup");
		cheat.TouchEvent_CheatJackpot();
		// The jackpot cheat's spin wins the 1,000,000 grand jackpot: 100,000 − 2,000 + 1,000,000 =
		// 1,098,000. Three seconds later spin is still off, and only closing the overlay gives it
		// back.
		under.TouchEvent_Spin();
		RunUntil(() => effects.m_GrandJackpotEffect[0].activeSelf);
		Assert.Equal("1,000,000", Text(effects.m_GrandJackpotEffect[1]));
		Assert.Equal(1098000, manager.mMyCoins);
		EngineLoop.Run(3f);
		Assert.False(SpinEnabled());
		effects.TouchEvent_DlgClose();
		Assert.False(effects.m_GrandJackpotEffect[0].activeSelf);
		Assert.True(SpinEnabled());

		// Hiding the major overlay must clear only its own particles. Its count drops to 0, while
		// the replayed grand overlay still holds 1.
		effects.ShowMajorJackpotEffect(5000);
		effects.m_GrandJackpotEffect[0].GetComponent<ParticleController>().m_Particle[0].Play();
		effects.HideMajorJackpotEffect();
		Assert.False(effects.m_MajorJackpotEffect[0].activeSelf);
		Assert.Equal(0, effects.m_MajorJackpotEffect[0].GetComponent<ParticleController>().m_Particle[0].particleCount);
		Assert.Equal(1, effects.m_GrandJackpotEffect[0].GetComponent<ParticleController>().m_Particle[0].particleCount);
	}

	[Fact]
	public void ThePayTableOpensOnItsFirstPageAndPagesRoundBothWays()
	{
		// The pay table opens on page 0 and hides its button. Left from page 0 wraps to page 2,
		// two Rights go 2 → 0 → 1, and Close goes back to page 0 before hiding.
		pay.TouchEvent_PayTable();
		Assert.True(pay.m_PayTableInfo.activeSelf);
		Assert.False(pay.m_PayTableButton.activeSelf);
		pay.TouchEvent_PayTableLeft();
		Assert.True(pay.m_PayTablePage[2].activeSelf);
		pay.TouchEvent_PayTableRight();
		pay.TouchEvent_PayTableRight();
		Assert.Equal(new[] { false, true, false }, pay.m_PayTablePage.Select(p => p.activeSelf));
		pay.TouchEvent_PayTableClose();
		Assert.Equal(new[] { true, false, false }, pay.m_PayTablePage.Select(p => p.activeSelf));
		Assert.False(pay.m_PayTableInfo.activeSelf);
	}

	[Fact]
	public void TheExtraWildRevealsItsCellsReelByReelThenCloses()
	{
		var audio = Make<AudioSpin>("AudioSpin", false);
		foreach (var field in typeof(AudioSpin).GetFields().Where(f => f.FieldType == typeof(AudioSource))) field.SetValue(audio, audio.gameObject.AddComponent<AudioSource>());
		audio.gameObject.SetActive(true);
		var icons = Make<RouletteIconEffectManager>("IconEffects");
		icons.mIconEffect = Enumerable.Range(0, 15).Select(i => Make<RouletteIconEffect>("Icon" + i).gameObject).ToArray();
		var extra = Make<ExtraWild>("ExtraWild", false);
		extra.mExtraEffect = Enumerable.Range(0, 15).Select(i => new GameObject("Extra" + i)).ToArray();
		extra.mExtraRealEffect = Enumerable.Range(0, 5).Select(i => new GameObject("Frame" + i)).ToArray();
		extra.mRouletteIconEffect = icons.gameObject;
		extra.ExtraWildInit();
		// Cell index is reel × 3 + row, so (1, 2) is cell 5 and (3, 0) is cell 9. After 2.1
		// seconds only reel 1's cell is shown, with frame 0 still hidden. Two seconds later reel
		// 3's cell follows, and two more seconds close the effect.
		extra.SetExtraEffectShow(1, 2);
		extra.SetExtraEffectShow(3, 0);
		extra.StartExtraWild();
		EngineLoop.Run(2.1f);
		Assert.True(extra.mExtraEffect[5].activeSelf);
		Assert.False(extra.mExtraEffect[9].activeSelf);
		Assert.False(extra.mExtraRealEffect[0].activeSelf);
		EngineLoop.Run(2f);
		Assert.Equal(new[] { 5, 9 }, Enumerable.Range(0, 15).Where(i => extra.mExtraEffect[i].activeSelf));
		EngineLoop.Run(2f);
		Assert.False(extra.gameObject.activeSelf);
	}
}

public class SlotStageLoadingTests : EngineTest
{
	[Fact]
	public void TheStageLoadingBarPlaysTheStageMusicThenLoadsTheStage()
	{
		// Made inactive so the bar and stage name are set before it starts, with StopSFX run
		// before activation. After 1.4 seconds the stage music is playing, the bar has gone from
		// 0.5 to 0, and SlotGame01 is not yet loaded. Half a second later it is.
		var loading = Make<Slot_StageLoading>("StageLoading", false);
		loading.m_LoadingBar = Make<UISlider>("LoadingBar");
		loading.m_LoadingBar.value = 0.5f;
		loading.m_bAssetDownLoad = false;
		loading.RecevSceneData("SlotGame01");
		SoundManager.StopSFX();
		loading.gameObject.SetActive(true);
		EngineLoop.Run(1.4f);
		Assert.Contains("Slot_Loading_Stage_1_BGM", SoundManager.Instance.playingSFX);
		Assert.Equal(0f, loading.m_LoadingBar.value);
		Assert.NotEqual("SlotGame01", Application.loadedLevelName);
		EngineLoop.Run(0.5f);
		Assert.Equal("SlotGame01", Application.loadedLevelName);
	}
}
