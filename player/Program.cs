/*
 * Runs the game client headless against a local GameServer. Main loads MainScene, creates the
 * manager objects and then either branches into the baccarat flow, or logs in, builds the lobby,
 * prints its state and can go on to the blackjack or slot flow. Each flow builds the scene objects
 * that the editor would normally have serialized, using Child, Part, Rig, Inspect and Fill to give
 * unset fields new child objects, and then fakes touches through UICamera.Notify or SendMessage.
 * Run pumps EngineLoop frames until a condition holds or its time runs out, so later printouts
 * show whatever state was reached.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

/// Does the Unity player's part: starts the game-server stand-in on 127.0.0.1, creates the objects
/// the first scene holds, logs in, runs frames and prints what came back and the screen's labels.
public static class Program
{
	public static void Main(string[] args)
	{
		// The invariant culture makes ToString("N0") and float printing the same on every machine;
		// for example, 1234567 prints as 1,234,567.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The server is disposed when Main leaves this block, and that includes the early return
		// after the baccarat flow.
		using (var server = new GameServer(11))
		{
			// The frame lets the scene load finish first, so the objects created next belong to
			// the loaded scene.
			Application.LoadLevel("MainScene");
			EngineLoop.Frame();
			new GameObject("ServerAddress").AddComponent<ServerAddress>().Address = server.Address;
			new GameObject("EventManager").AddComponent<EventManager>();
			new GameObject("SQLiteReader").AddComponent<SQLiteReader>();
			// The `as` cast gives null if the btdtabletext resource is missing or is not a
			// TextAsset.
			new GameObject("PrefabManager").AddComponent<PrefabManager>().btdtabletext = Resources.Load("btdtabletext") as TextAsset;
			new GameObject("GameInfoManager").AddComponent<GameInfoManager>();
			new GameObject("DBManager").AddComponent<DBManager>();
			NetWork network = new GameObject("NetWork").AddComponent<NetWork>();
			var announce = new GameObject("Label_Announce").AddComponent<UILabel>();
			// One frame lets the new components run Awake and Start before any request is sent.
			EngineLoop.Frame();
			// The baccarat flow logs in through its own LobbyGameController, so it branches off
			// before SendLogin.
			if (args.Length > 0 && args[0] == "baccarat") { Baccarat(server); return; }

			// The device ID is added to the server's DebugUsers before the login is sent. The slot
			// flow later prints the login packet's debug value.
			if (args.Length > 1 && args[0] == "slot" && args[1] == "bonus") server.DebugUsers.Add(SystemInfo.deviceUniqueIdentifier);
			network.SendLogin();
			// If the login never arrives, Run gives up after its default 10 seconds, and the later
			// printout then reports "failed".
			Run(() => GameInfoManager.Instance.UserInfo.userid != null);
			network.SendGetAnnounceInfo();
			Run(() => network.m_AnnounceText != null);
			// The announce label is handed to RollingLabelEffect only after the announce text has
			// arrived.
			new GameObject("Announce").AddComponent<RollingLabelEffect>().labelObject = announce.gameObject;
			// The lobby: its login keeps the login packet (daily events), then the bars and popup hub are filled by the status reply.
			bool lobbyLogin = false;
			// The callback only raises the flag; Run below waits for it.
			DBManager.Instance.SendLogin<DataBase>(reply => lobbyLogin = true);
			Run(() => lobbyLogin);
			LobbyScene.Build();
			RollingBanner banner = LobbyScene.Banner();
			// The condition never holds, so Run simply pumps frames for three seconds, which gives
			// the status and banner replies time to fill the bars.
			Run(() => false, 3);

			PririlinUserInfo user = GameInfoManager.Instance.UserInfo;
			Console.WriteLine("login: " + (UserInfo.mGameLogin ? "ok" : "failed") + ", session " + GlobalVariables.SID);
			Console.WriteLine("status: user " + user.userid + ", level " + user.level + ", exp " + user.exp + ", balance " + user.balance.ToString("N0") + ", points " + user.point);
			foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
				Console.WriteLine(label.name + ": " + label.text);
			// The banner in front (nearest, then most opaque) is the one shown.
			GameObject shown = banner.bannerUItex.Where(t => t.activeSelf).OrderByDescending(t => t.transform.localPosition.z).ThenByDescending(t => t.GetComponent<UITexture>().alpha).FirstOrDefault();
			// IndexOf is zero-based, so the texture at index 0 prints as location 1. When no
			// texture is active, the loading state is printed.
			Console.WriteLine("banners: locations " + string.Join(", ", banner.locList) + ", shown " + (shown == null ? "none (loading)" : "location " + (Array.IndexOf(banner.bannerUItex, shown) + 1)));
			// The blackjack and slot flows run inside the using block, so the server is still up
			// while they run.
			if (args.Length > 0 && args[0] == "blackjack") Blackjack(server);
			if (args.Length > 0 && args[0] == "slot") Slot(args.Length > 1 && args[1] == "bonus");
		}
	}

	/// The stage scene's slot objects (the bars, pay lines, boxes, reels, the slot page and its data,
	/// the bonus round; the lobby's top bar stays), stage 1, three presses of the spin button. With
	/// the bonus cheat the first spin opens the bonus round, played by touching the first pick each time.
	static void Slot(bool bonusCheat)
	{
		// Small local helpers: L makes an object holding only a UILabel, and B makes an object
		// with a UIButton and a BoxCollider.
		GameObject L(string name) { return new GameObject(name).AddComponent<UILabel>().gameObject; }
		GameObject B(string name) { GameObject go = new GameObject(name); go.AddComponent<UIButton>(); go.AddComponent<BoxCollider>(); return go; }
		var pay = new GameObject("PayTable").AddComponent<PayTableManager>();
		pay.m_PayTableButton = B("PayTableButton");
		var under = new GameObject("UnderUI").AddComponent<Slot_UnderUIManager>();
		under.m_JackpotCoin = new[] { L("GrandJackpot"), L("MajorJackpot"), L("MinorJackpot") };
		under.m_TotalBet = L("TotalBet").transform;
		under.m_WinCountNum = L("Win").transform;
		under.m_BetNum = L("Bet");
		under.m_LineNum = L("Lines");
		under.m_BetPlus = B("BetPlus"); under.m_BetMinus = B("BetMinus"); under.m_LinePlus = B("LinePlus"); under.m_LineMinus = B("LineMinus");
		under.m_Button = new[] { B("Spin"), B("AutoSpin"), B("MaxBet") };
		under.m_MaxBetOn = new GameObject("MaxBetOn");
		// SlotBox is added while its object is inactive, so its 15 box objects and the vertical
		// count of 3 are set before the component wakes.
		var box = new GameObject("SlotBox");
		box.SetActive(false);
		box.AddComponent<SlotBox>().m_objSlotBox = new GameObject[15].Select((_, i) => new GameObject("Box" + i)).ToArray();
		box.GetComponent<SlotBox>().m_slotVerticalCount = 3;
		box.SetActive(true);
		// The object gets the SlotGameManager tag through the object initializer before its
		// manager component is added.
		var manager = new GameObject("SlotGameManager") { tag = "SlotGameManager" }.AddComponent<SlotGameManager>();
		manager.mWinnerLine = new GameObject("WinnerLine").AddComponent<WinnerLine>();
		// Creates 21 pay line objects, named PayLine0 to PayLine20.
		manager.mWinnerLine.mLines = new SlotLine[21].Select((_, i) => new GameObject("PayLine" + i).AddComponent<SlotLine>()).ToArray();
		var panel = new GameObject("RoulettePanel");
		// The panel stays inactive until its five reels and their items are in place.
		panel.SetActive(false);
		manager.m_RoulettePanel = panel.AddComponent<RoulettePanel>();
		manager.m_RoulettePanel.mStopRollEffect = new GameObject[5].Select((_, i) => new GameObject("StopEffect" + i)).ToArray();
		for (int r = 0; r < 5; r++)
		{
			var reel = new GameObject("Roll" + r);
			reel.transform.SetParent(panel.transform);
			RollItem roll = manager.m_RoulettePanel.mRollItem[r] = reel.AddComponent<RollItem>();
			// The reel index is 1-based (1 to 5), while the array slot is r.
			roll.mRollIndex = r + 1;
			// Only entry 0 of each speed table is set here.
			roll.mArMaxFastTime[0] = roll.mArDownTime[0] = 0.3f;
			roll.mArMaxDownSpeed[0] = 60;
			roll.mArMinimumSpeed[0] = 30;
			roll.mArDonwPerUpdateSpeed[0] = -5;
			for (int i = 0; i < 4; i++)
			{
				roll.mSlotItem[i] = new GameObject("Roulette_" + (i + 1)).AddComponent<UISprite>();
				roll.mSlotItem[i].gameObject.AddComponent<SlotItem>();
				roll.mSlotItem[i].transform.SetParent(reel.transform);
				// Items are stacked 136 units apart, at y 0, 136, 272 and 408. The reel printout
				// after each spin reads the items at the first three of these heights.
				roll.mSlotItem[i].transform.localPosition = new Vector3(0, 136 * i, 0);
				roll.mSlotEffect[i] = new GameObject("Effect").AddComponent<SlotItem>().gameObject;
				roll.mSlotEffect[i].AddComponent<UISprite>();
				var bonus = new GameObject("Bonus").AddComponent<IconBonus>();
				// The icon and its background share a single sprite; the same pattern is used for
				// wild and jackpot below.
				bonus.mBonus = bonus.mBonusBg = bonus.gameObject.AddComponent<UISprite>();
				var wild = new GameObject("Wild").AddComponent<IconWild>();
				wild.mWild = wild.mWildBg = wild.gameObject.AddComponent<UISprite>();
				var jackpot = new GameObject("Jackpot").AddComponent<IconJackpot>();
				jackpot.mJackpot = jackpot.mJackpotBg = jackpot.gameObject.AddComponent<UISprite>();
				roll.mBonus[i] = bonus.transform;
				roll.mWild[i] = wild.transform;
				roll.mJackpot[i] = jackpot.transform;
				roll.mScatter[i] = new GameObject("Scatter").AddComponent<IconScatter>().transform;
			}
		}
		panel.SetActive(true);
		var ui = new GameObject("SlotUIController");
		ui.SetActive(false);
		SlotUIController controller = ui.AddComponent<SlotUIController>();
		// GetFields with no flags returns public fields only. Each public UIButton or UILabel
		// field gets a new object named after it, and fields of other types are left for the lines
		// below.
		foreach (var field in typeof(SlotUIController).GetFields())
			if (field.FieldType == typeof(UIButton)) field.SetValue(controller, B(field.Name).GetComponent<UIButton>());
			else if (field.FieldType == typeof(UILabel)) field.SetValue(controller, L(field.Name).GetComponent<UILabel>());
		controller.maxBetOn = new GameObject("MaxBetOn");
		var freeSpinInfo = new GameObject("FreeSpinInfo");
		freeSpinInfo.SetActive(false);
		controller.freeSpinObject = freeSpinInfo.AddComponent<FreeSpinInit>();
		// The three free-spin fields point to the same label, so whichever one is written last is
		// what shows.
		controller.freeSpinObject.WinMoney = controller.freeSpinObject.WinTotal = controller.freeSpinObject.CurRemainSpin = L("FreeSpinLabel").GetComponent<UILabel>();
		ui.SetActive(true);
		Transform social = new GameObject("Button_socialLevel").transform;
		social.SetParent(CommonManager.Instance.m_TopView.transform);
		// Makes seven children, Sprite_vip_level00 to Sprite_vip_level06, under the social button,
		// which sits in the lobby's top bar.
		for (int i = 0; i <= 6; i++) new GameObject("Sprite_vip_level0" + i).transform.SetParent(social);
		new GameObject("effect_up").transform.SetParent(social);
		var data = new GameObject("SlotGameData");
		data.SetActive(false);
		// Data and audio are assigned while the object is inactive, so SlotGameData's Awake
		// already sees them.
		data.AddComponent<SlotGameData>().LocalDBData = SQLiteReader.Instance;
		data.GetComponent<SlotGameData>().slotStageBGM = data.AddComponent<AudioSource>();
		data.SetActive(true);
		var bonusGame = manager.gameObject.AddComponent<BonusGameManager>();
		manager.m_BonusGame = new GameObject("03.BonusGame");
		// This inactive 03.BonusGame object is the template that Pick copies when the bonus
		// round's scene loads.
		manager.m_BonusGame.SetActive(false);
		var scene = Part<BonusGameController>(manager.m_BonusGame, "BonusGameController");
		scene.gameObject.AddComponent<BonusGameSound>();
		scene.m_BonusGameScript = manager.gameObject;
		// With n = 1, Rig gives each unset array field one element and each single field one
		// child.
		Rig(scene, 1);
		Part<UIButton>(scene.m_GameRule, "Start");
		// The share toggle also gets a UIButton, next to the result screen's own parts.
		Part<UIToggle>(scene.m_Result, "Toggle_share").gameObject.AddComponent<UIButton>();
		Rig(scene.m_Result.AddComponent<BonusGameResult>(), 1);
		scene.m_Result.SetActive(false);
		BonusGame1 boxGame = scene.m_Stage1.AddComponent<BonusGame1>();
		scene.ibonusGameID = GameServer.BoxGame;
		// These two arrays are sized 16 before Rig runs. Rig fills arrays that already exist at
		// their own length, so they keep 16 elements, while the null arrays get 4.
		boxGame.m_Button = new GameObject[16];
		boxGame.m_LightEffect = new GameObject[16];
		Rig(boxGame, 4);
		foreach (GameObject balls in boxGame.m_BallAni)
			for (int i = 1; i <= 5; i++) Part<Animation>(balls, i.ToString("D2"));
		foreach (GameObject icon in boxGame.m_IconAni) Part<Animation>(icon, "Rocation");
		if (bonusCheat) SelectStage(manager);
		// The loop below takes this camera going inactive as the sign that the bonus round has
		// taken over.
		GameObject camera = Child(new GameObject("02.Main"), "Camera");
		var cheat = new GameObject("CheatManager").AddComponent<Slot_CheatManager>();
		cheat.m_CheatPopup = new GameObject("CheatPopup");
		cheat.m_CheatPopup.SetActive(false);
		// A click on Button_Cheat calls OpenCheatPopup by name. The bonus cheat button sits inside
		// the popup, which starts hidden.
		B("Button_Cheat").GetComponent<UIButton>().onClick.Add(new EventDelegate(cheat, "OpenCheatPopup"));
		GameObject cheatBonus = B("Button_CheatBonus");
		cheatBonus.transform.SetParent(cheat.m_CheatPopup.transform);
		cheatBonus.GetComponent<UIButton>().onClick.Add(new EventDelegate(cheat, "TouchEvent_CheatBonusGame"));
		// One frame runs the Start methods of everything built above before anything is touched.
		EngineLoop.Frame();
		if (bonusCheat)
		{
			UICamera.Notify(GameObject.Find("Button_Cheat"), "OnClick", null);
			// Shows whether the popup actually opened, next to the debug value from the login
			// packet.
			Console.WriteLine("cheat panel (debug " + GlobalVariables.loginPacket.debug + "): " + (cheat.m_CheatPopup.activeSelf ? "open" : "closed"));
			UICamera.Notify(cheatBonus, "OnClick", null);
		}
		UIButton spin = under.m_Button[0].GetComponent<UIButton>();
		// Clicks on the spin button call Slot_UnderUIManager.TouchEvent_Spin by name.
		spin.onClick.Add(new EventDelegate(under, "TouchEvent_Spin"));
		// A non-empty bet label shows that the stage data has been loaded into the bottom bar.
		Run(() => under.m_BetNum.GetComponent<UILabel>().text != "");
		Console.WriteLine("stage " + (int)SlotGameController.currentStageName + ": bet " + under.m_BetNum.GetComponent<UILabel>().text + ", lines " + under.m_LineNum.GetComponent<UILabel>().text);
		for (int n = 1; n <= 3; n++)
		{
			UICamera.Notify(spin.gameObject, "OnClick", null);
			// A spin is over when the button is enabled again, when the main camera has gone off
			// for the bonus round, or when the select screen has appeared. The wait gives up after
			// 20 seconds.
			Run(() => spin.isEnabled || !camera.activeSelf || GameObject.Find("BounusGameSelectScene") != null, 20);
			// For each reel, the sprites at heights 0, 136 and 272 are joined with commas, and the
			// reels are separated by " | ". For example, a line could read "a,b,c | d,e,f | ...".
			// The heights are compared exactly, so items have to rest on those exact positions.
			string reels = string.Join(" | ", manager.m_RoulettePanel.mRollItem.Select(roll => string.Join(",", new[] { 0f, 136f, 272f }.Select(y => roll.mSlotItem.First(item => item.transform.localPosition.y == y).spriteName))));
			Console.WriteLine("spin " + n + ": reels " + reels + "; win " + SlotGameController.lastSpin.win_money_sum.ToString("N0") + "; balance " + manager.mMyCoins.ToString("N0"));
			// When normal_match is null, an empty array is used and no pay lines are printed.
			foreach (SpinPacket.Normal line in SlotGameController.lastSpin.normal_match ?? new SpinPacket.Normal[0])
				Console.WriteLine("  line " + line.payline + ": " + line.count + " x symbol " + line.symbol + ", " + line.winmoney.ToString("N0"));
			// Box indices run from 0 to 14, and only the active boxes are listed.
			int[] lit = Enumerable.Range(0, 15).Where(i => box.GetComponent<SlotBox>().m_objSlotBox[i].activeSelf).ToArray();
			if (lit.Length > 0) Console.WriteLine("  boxes lit: " + string.Join(",", lit));
			GameObject select = GameObject.Find("BounusGameSelectScene");
			if (select != null) Pick(manager, select.GetComponent<BonusGame1Manager>());
			if (!camera.activeSelf)
			{
				BonusGameController round = BonusGameController.Instance;
				// The start button is the first child of m_GameRule, since the Start part was the
				// first child added to it.
				UIButton start = round.m_GameRule.transform.GetChild(0).GetComponent<UIButton>();
				BonusGame1 game = round.m_Stage1.GetComponent<BonusGame1>();
				BonusGameResult result = round.m_Result.GetComponent<BonusGameResult>();
				Run(() => start.isEnabled);
				Console.WriteLine("bonus round opened: rules shown " + round.m_GameRule.activeSelf + ", start enabled " + start.isEnabled);
				// m_BonusGameScript is the manager's object, so BonusGameManager on that object
				// gets the start message.
				round.m_BonusGameScript.SendMessage("TouchEvent_Start");
				// Each pass touches the lowest-numbered box whose collider is still enabled and
				// then runs one second of engine time. A pick is only counted when that box's
				// collider turned off, meaning the touch was taken. The loop ends once the result
				// screen is shown.
				for (int picks = 0; !round.m_Result.activeSelf; EngineLoop.Run(1f))
				{
					int pick = Array.FindIndex(game.m_Button, b => b.GetComponent<BoxCollider>().enabled);
					game.SendMessage("TouchEvent_Light" + (pick + 1));
					if (!game.m_Button[pick].GetComponent<BoxCollider>().enabled) Console.WriteLine("  pick " + ++picks + ": box " + (pick + 1));
				}
				EngineLoop.Frame();
				// Frame first, so the digit display shows its final total before it is read.
				Console.WriteLine("  box game total " + game.m_TotalWineNum.GetComponent<NewDigitalNumber>().nDigitalNumber);
				Console.WriteLine("bonus result: score " + result.m_BonusWinLabel.text + ", line bet " + result.m_LineBetLabel.text + ", won " + result.m_TotalBetLabel.text);
				// The old balance is saved so the wait ends only when the balance has changed and
				// the top bar shows the new value in N0 form.
				double before = manager.mMyCoins;
				result.TouchEvent_BackToGame();
				Run(() => manager.mMyCoins != before && CommonManager.Instance.m_TopView.coin.text == manager.mMyCoins.ToString("N0"));
				Console.WriteLine("back to the slot: main camera " + (camera.activeSelf ? "on" : "off") + ", spin " + (spin.isEnabled ? "enabled" : "disabled") + ", balance " + manager.mMyCoins.ToString("N0"));
			}
			// Prints the bottom bar's bet, lines, total, win and three jackpot labels, then the
			// controller's four labels and the top bar's coin label.
			foreach (UILabel label in new[] { under.m_BetNum, under.m_LineNum, under.m_TotalBet.gameObject, under.m_WinCountNum.gameObject }.Concat(under.m_JackpotCoin).Select(g => g.GetComponent<UILabel>())
				.Concat(new[] { controller.betMoneyLabel, controller.betLineLabel, controller.totalBetLabel, controller.winMoneyLabel, CommonManager.Instance.m_TopView.coin }))
				Console.WriteLine("  " + label.name + ": " + label.text);
		}
	}

	/// A stage with the bonus select screen (3 on the server stand-in): the select screen, the loading
	/// screen that loads the bonus round's scene, the free-spin start and result popups and the bottom
	/// bar's free-spin box. The select screen is held inactive: each bonus spin opens a new one.
	static void SelectStage(SlotGameManager manager)
	{
		// Switches the current stage to SweetLand before the select-stage objects are built.
		SlotGameController.currentStageName = SlotStageName.SweetLand;
		Slot_UnderUIManager under = Slot_UnderUIManager.Instance;
		under.m_FreeSpin = new GameObject("FreeSpin");
		under.m_FreeSpinNum = Part<UILabel>(under.m_FreeSpin, "FreeSpinCount");
		under.m_FreeSpinWinNum = Part<UILabel>(under.m_FreeSpin, "FreeSpinWin");
		under.m_FreeSpinTotalNum = Part<UILabel>(under.m_FreeSpin, "FreeSpinTotal");
		var loading = new GameObject("LoadingUI").AddComponent<LoadingUIController>();
		LobbyLoading lobbyLoading = Part<LobbyLoading>(loading.gameObject, "Loading");
		lobbyLoading.ProgressBar = Part<UISlider>(lobbyLoading.gameObject, "ProgressBar");
		loading.LoadingUIRoot = lobbyLoading.gameObject;
		// The loading root starts hidden. Pick later reads it being hidden again, with its async
		// load set, as the sign that the bonus scene has loaded.
		loading.LoadingUIRoot.SetActive(false);
		var freeSpin = new GameObject("FreeSpinManager").AddComponent<FreeSpinManager>();
		freeSpin.mFreeSpinStartDlg = Part<FreeSpinStartDlg>(freeSpin.gameObject, "FreeSpinStart");
		freeSpin.mFreeSpinStartDlg.mFreeSpinCount = Part<UILabel>(freeSpin.mFreeSpinStartDlg.gameObject, "Count");
		freeSpin.mFreeSpinResultDlg = Part<FreeSpinDlg>(freeSpin.gameObject, "FreeSpinResult");
		freeSpin.mFreeSpinResultDlg.ResultTotalFreeSpinMoneyLabel = Part<UILabel>(freeSpin.mFreeSpinResultDlg.gameObject, "Money");
		Part<UIToggle>(freeSpin.mFreeSpinResultDlg.gameObject, "Toggle_share").gameObject.AddComponent<UIButton>();
		// Both free-spin popups start hidden, and FreeSpinManager shows them when they are needed.
		freeSpin.mFreeSpinStartDlg.gameObject.SetActive(false);
		freeSpin.mFreeSpinResultDlg.gameObject.SetActive(false);
		manager.m_BonusGameSelect = SelectScreen("BounusGameSelectScene");
		manager.m_BonusGameSelect.gameObject.SetActive(false);
	}

	/// The bonus select screen: four buttons, each with its man (idle, picked, not picked) and its texts.
	static BonusGame1Manager SelectScreen(string name)
	{
		GameObject go = new GameObject(name);
		// The object is inactive while Rig adds its parts, and it is switched on only after every
		// child exists.
		go.SetActive(false);
		BonusGame1Manager select = go.AddComponent<BonusGame1Manager>();
		// With n = 4, each null array gets four elements, one for each select button.
		Rig(select, 4);
		// The delay view gets the four select buttons.
		select.m_BonusGameSelect.AddComponent<Slot_DelayView>().m_Object = select.m_SelectButton;
		for (int i = 0; i < 4; i++)
		{
			Part<UISprite>(select.m_SelectButton[i], "SelectBT").gameObject.AddComponent<BoxCollider>();
			foreach (string part in new[] { "ManDefault", "ManSelected", "NoselectBG" }) Child(select.m_ScoreAni[i], part);
			// The Body animation under ManDefault gets an empty clip named Idle, so that name
			// exists when it is played.
			Part<Animation>(select.m_ScoreAni[i].FindChildGameObject("ManDefault"), "Body").AddClip(new AnimationClip(), "Idle");
			// All three texts start hidden. Pick later prints the one that is active under each
			// button.
			foreach (string part in new[] { "5Freespin", "10Freespin", "Bonusgame" }) Child(select.m_SelectText[i], part, false);
		}
		select.m_BonusGameSelect.SetActive(false);
		go.SetActive(true);
		return select;
	}

	/// Touches the first pick of the select screen and goes on as it says: the free spins (their popup
	/// started, played to their result, collected) or the bonus round's scene, loaded and built anew.
	static void Pick(SlotGameManager manager, BonusGame1Manager select)
	{
		// Waits until every SelectBT collider is enabled, which shows the screen is ready to be
		// touched.
		Run(() => select.m_SelectButton.All(b => b.FindChildGameObject("SelectBT").GetComponent<BoxCollider>().enabled));
		select.TouchEvent_Bonus1();
		Console.WriteLine("bonus select: " + string.Join(", ", select.m_SelectText.Select((t, i) => "pick " + (i + 1) + " " + t.transform.Cast<Transform>().First(c => c.gameObject.activeSelf).name)) + "; picked 1");
		FreeSpinManager freeSpin = FreeSpinManager.Instance;
		// Because && binds tighter than ||, this waits for one of two things: the free-spin start
		// popup is shown, or the loading root is hidden again and has an async load set.
		Run(() => freeSpin.mFreeSpinStartDlg.gameObject.activeSelf || !LoadingUIController.Instance.LoadingUIRoot.activeSelf && LoadingUIController.Instance.LoadingUIRoot.GetComponent<LobbyLoading>().async != null);
		if (freeSpin.mFreeSpinStartDlg.gameObject.activeSelf)
		{
			Console.WriteLine("free spins popup: " + freeSpin.mFreeSpinStartDlg.mFreeSpinCount.text + " free spins");
			freeSpin.mFreeSpinStartDlg.TouchEvent_Start();
			// All the free spins have to play out, so this wait allows 120 seconds.
			Run(() => freeSpin.mFreeSpinResultDlg.gameObject.activeSelf, 120);
			Console.WriteLine("free spins result: " + freeSpin.mFreeSpinResultDlg.mFreeSpinCount + " spins, won " + freeSpin.mFreeSpinResultDlg.ResultTotalFreeSpinMoneyLabel.text + ", balance " + manager.mMyCoins.ToString("N0"));
			freeSpin.mFreeSpinResultDlg.TouchEvent_Close();
			return;
		}
		Console.WriteLine("the bonus round's scene (SelectBonus) loaded");
		// Instantiate copies the inactive 03.BonusGame template, so the copy stays inactive until
		// its controller's script object has been set.
		GameObject round = UnityEngine.Object.Instantiate(manager.m_BonusGame);
		// The copy's controller gets a new select screen named BonusGame1Manager as its script
		// object; the true argument makes the inactive copy searchable.
		round.GetComponentsInChildren<BonusGameController>(true)[0].m_BonusGameScript = SelectScreen("BonusGame1Manager").gameObject;
		round.SetActive(true);
		// The select screen built in SelectStage has to be gone before the slot loop goes on.
		Run(() => GameObject.Find("BounusGameSelectScene") == null);
	}

	/// The baccarat lobby scene: LobbyGameController logs in and fetches the bet groups, the tables and
	/// the jackpot; then the labels and each table's big road are printed.
	static void Baccarat(GameServer server)
	{
		LobbyUIController lobby = new GameObject("LobbyUI").AddComponent<LobbyUIController>();
		lobby.moneyLabel = Label("Label_Money"); lobby.levelLabel = Label("Label_Level"); lobby.jackpotLabel = Label("Label_Jackpot");
		LobbyBetGroupButtonView[] groups = new LobbyBetGroupButtonView[3];
		for (int i = 0; i < 3; i++)
		{
			// The bet group enum is cast from i + 1, giving values 1 to 3, and its name is used in
			// the object and label names.
			groups[i] = new GameObject("BetGroup_" + (Baccarat.BetGroup)(i + 1)).AddComponent<LobbyBetGroupButtonView>();
			groups[i].betGroupType = (Baccarat.BetGroup)(i + 1);
			groups[i].betRangeLabel = Label("Label_BetGroup_" + groups[i].betGroupType);
		}
		// Index 0, 1 and 2 become the green, blue and red buttons.
		lobby.greenBetGroupButtonView = groups[0]; lobby.blueBetGroupButtonView = groups[1]; lobby.redBetGroupButtonView = groups[2];
		GameObject item = new GameObject("TableItem");
		// The table item stays inactive and holds the table label as its child.
		item.SetActive(false);
		lobby.tableItem = item.AddComponent<LobbyBigRoadMarker>();
		Label("Label_Table").transform.parent = item.transform;
		lobby.tableGrid = new GameObject("TableGrid").transform;
		GameObject best = new GameObject("BestTable");
		best.SetActive(false);
		lobby.bestTableMarker = best.AddComponent<LobbyBestBigRoadMarker>();
		lobby.bestTableMarker.grid = new GameObject("BestGrid").transform;
		lobby.bestTableLabel = Label("Label_BestTable");
		// One frame runs the lobby UI's Start before the controller that fills it is created.
		EngineLoop.Frame();

		LoadingUIController loading = new GameObject("LoadingUI").AddComponent<LoadingUIController>();
		LobbyLoading lobbyLoading = Part<LobbyLoading>(loading.gameObject, "LoadingUIRoot");
		lobbyLoading.ProgressBar = Part<UISlider>(lobbyLoading.gameObject, "ProgressBar");
		loading.LoadingUIRoot = lobbyLoading.gameObject;
		// LobbyGameController is added only after the loading UI exists.
		new GameObject("LobbyGameController").AddComponent<LobbyGameController>();
		Run(() => GlobalVariables.IsLogin);
		LobbyScene.Build();
		// The lobby is ready once at least one table is in the grid and both the jackpot and money
		// labels have text.
		Run(() => lobby.tableGrid.childCount > 0 && lobby.jackpotLabel.text != "" && lobby.moneyLabel.text != "");
		EngineLoop.Frame();

		Console.WriteLine("baccarat lobby: login " + (GlobalVariables.IsLogin ? "ok" : "failed"));
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			Console.WriteLine(label.name + ": " + label.text);
		foreach (Transform table in lobby.tableGrid.Cast<Transform>().Append(best.transform))
			Console.WriteLine(table.name + " big road: " + string.Join(" ", table.GetComponentsInChildren<UISprite>().Select(s =>
				s.spriteName + "@" + s.transform.localPosition.x + "," + (s.transform.localPosition.y + 0f))));
		// BetTime is set to 3 seconds, and the table server is disposed after the one round.
		using (var table = new BaccaratTableServer("http://127.0.0.1:5005", server, 2) { BetTime = 3f })
			BaccaratTable(server, lobby, table);
	}

	/// The touch on the lobby's best table, the table scene's objects, and one round with a bet on
	/// Player through the table's betting button.
	static void BaccaratTable(GameServer server, LobbyUIController lobby, BaccaratTableServer table)
	{
		// The socket client is pointed at the local table server before the table scene opens.
		ServerAddress.Instance.SocketAddress = table.Address;
		// These manager objects are marked to survive the Table scene load started by the touch
		// below. They are found by name, so they must still be there.
		foreach (string kept in new[] { "ServerAddress", "EventManager", "SQLiteReader", "PrefabManager", "GameInfoManager", "DBManager", "NetWork" })
			UnityEngine.Object.DontDestroyOnLoad(GameObject.Find(kept));
		Console.WriteLine("touch: Table" + GameInfoManager.Instance.BestTableInfo.table.num);
		// Touches the grid entry named Table plus the best table's number.
		UICamera.Notify(lobby.tableGrid.Find("Table" + GameInfoManager.Instance.BestTableInfo.table.num).gameObject, "OnClick", null);
		Run(() => Application.loadedLevelName == "Table");
		Console.WriteLine("scene: " + Application.loadedLevelName + ", table " + GlobalVariables.SelectedTableID + ", bets " + GlobalVariables.CurMinBet + " to " + GlobalVariables.CurMaxBet
			+ ", scores " + GameInfoManager.Instance.CurTableInfo.table.scoreboard.Count);

		// The table root is inactive while it is wired, so no component wakes up with fields still
		// unset.
		GameObject root = new GameObject("Table");
		root.SetActive(false);
		Child(root, "SocketDBManager").AddComponent<SocketDBManager>();
		// Inspect gives every unset public object field of the controller a child object, and does
		// the same again inside those children.
		GameController game = Inspect(Part<GameController>(root, "GameController"));
		UserModel users = Inspect(Part<UserModel>(root, "Users"));
		UserController seats = users.gameObject.AddComponent<UserController>();
		// Inspect creates GameObject fields inactive, so the chip root is switched on here because
		// the chip views below are created under it.
		users.chipViewRoot.SetActive(true);
		for (int i = 0; i < 5; i++)
		{
			// Five seats, numbered 0 to 4, each with a matching chip view.
			Inspect(Part<UserUIView>(users.gameObject, "Seat" + i)).sitIndex = i;
			Inspect(Part<UserChipView>(users.chipViewRoot, "Chips" + i)).sitIndex = i;
		}
		// Six bet spots, one for each Location value from 0 to 5.
		for (int i = 0; i < 6; i++) Inspect(Part<BetView>(users.chipViewRoot, "Bet_" + (Baccarat.Location)i)).location = (Baccarat.Location)i;
		TableUIController ui = Inspect(Part<TableUIController>(root, "TableUI"));
		UIButton betPlayer = Part<UIButton>(ui.bettingButtons, "Button_Player");
		betPlayer.onClick.Add(new EventDelegate(ui, "BetPlayer"));
		CardShuffle shuffle = Inspect(Part<CardShuffle>(root, "CardShuffle"));
		// Creates children CardPos01 to CardPos11, each with a Card child holding a Renderer;
		// {0:d2} pads 1 to "01".
		for (int i = 1; i <= 11; i++) Part<Renderer>(Child(shuffle.cards11, string.Format("CardPos{0:d2}", i)), "Card");
		// The suit textures are named so that the printouts after the round can show the suit
		// through cardTexture.name.
		shuffle.spadeTexture = new Texture2D(4, 4) { name = "spade" }; shuffle.cloverTexture = new Texture2D(4, 4) { name = "clover" };
		shuffle.diamondTexture = new Texture2D(4, 4) { name = "diamond" }; shuffle.heartTexture = new Texture2D(4, 4) { name = "heart" };
		shuffle.cardCutting.gameObject.SetActive(false);
		shuffle.cardCutting.anim.AddClip(new AnimationClip(), "Cut");
		shuffle.cardCutting.coll = shuffle.cardCutting.gameObject.AddComponent<BoxCollider>();
		// Gives the cutting collider a 10 by 2 by 1 box centred on the origin.
		shuffle.cardCutting.coll.bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(10, 2, 1));
		game.cards = new Piping[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject card = Child(root, ((Baccarat.CardOrder)i).ToString());
			Part<MegaModifier>(card, "Card").gameObject.AddComponent<Renderer>();
			card.AddComponent<TableCardView>().cardOrder = (Baccarat.CardOrder)i;
			// i % 2 alternates the hand type: even card orders get HandType 0 and odd ones get 1.
			card.GetComponent<TableCardView>().handType = (Baccarat.HandType)(i % 2);
			game.cards[i] = Inspect(card.AddComponent<Piping>());
			PipingTouchArea area = game.cards[i].verticalArea.AddComponent<PipingTouchArea>();
			area.piping = game.cards[i];
			// Each card's vertical touch area knows its Piping and is of type BottomCenter.
			area.type = Piping.Type.BottomCenter;
		}
		BigRoadMarker board = game.bigRoadMarker;
		// ToList takes a snapshot first, because changing a child's parent while going through the
		// transform would change that same list.
		foreach (Transform part in board.transform.Cast<Transform>().ToList()) part.parent = root.transform;
		board.grid = Child(root, "Grid").transform;
		// The bead plate and the three derived roads share the big road's grid.
		board.BeadPlateMarker.grid = board.BigEyeMarker.grid = board.SmallBoardMarker.grid = board.CockpoachPigMarker.grid = board.grid;
		TableLoading tableLoading = Inspect(Part<TableLoading>(root, "TableLoading"));
		tableLoading.rootObject = root;
		root.SetActive(true);

		// Betting buttons appear once loading and card cutting are done; the wait allows up to 30
		// seconds.
		Run(() => ui.bettingButtons.activeSelf, 30);
		Console.WriteLine("table loading: " + tableLoading.progressUISlider.sliderValue + (tableLoading.gameObject.activeSelf ? "" : ", done") + "; cut by " + GlobalVariables.cardCuttingUser
			+ " at " + shuffle.cardCutting.pos.ToString("0.0") + ", cards left " + ui.tableInfoView.cardCountLabel.text);
		string me = GameInfoManager.Instance.UserInfo.useruid;
		// Only seats whose user root is active are held in views and printed.
		UserUIView[] views = users.GetComponentsInChildren<UserUIView>().Where(v => v.userRoot.activeSelf).ToArray();
		foreach (UserUIView v in views)
			Console.WriteLine("seat " + v.sitIndex + ": " + v.nameLabel.text + (seats.GetUserID(v.sitIndex) == me ? " (you)" : "") + " " + v.levelLabel.text + " " + v.moneyLabel.text);
		Console.WriteLine("bet: Player " + GlobalVariables.CurMinBet);
		UICamera.Notify(betPlayer.gameObject, "OnClick", null);
		// The buttons hiding shows that betting has closed.
		Run(() => !ui.bettingButtons.activeSelf, 30);
		foreach (UserUIView v in views)
			Console.WriteLine("seat " + v.sitIndex + " bets " + users.chipViewRoot.transform.Find("Chips" + v.sitIndex).GetComponent<UserChipView>().chipLabel.text + ", money " + v.moneyLabel.text
				+ (v.maxBettingUserMark.PlayerDefault.activeSelf ? ", top Player bet" : "") + (v.maxBettingUserMark.BankerDefault.activeSelf ? ", top Banker bet" : ""));
		foreach (BetView spot in users.chipViewRoot.GetComponentsInChildren<BetView>().Where(b => b.gameObject.activeSelf))
			Console.WriteLine("your bet on " + spot.location + ": " + spot.label.text + ", total " + users.totalBetView.label.text);
		// Waits until either the payout has arrived or one of the cards offers a squeeze area to
		// this client.
		Run(() => GameInfoManager.Instance.GameResultInfo.payout != null || game.cards.Any(c => c.verticalArea.activeInHierarchy), 30);
		foreach (Piping card in game.cards.Where(c => c.verticalArea.activeInHierarchy))
		{
			Console.WriteLine("your squeeze: " + card.card.cardOrder + ", dragged up");
			// Fakes a drag by setting the mouse position to y 0 on mouse down and to y 400 on the
			// drag, which is an upward drag of 400 units.
			Input.mousePosition = new Vector3(0, 0, 0);
			card.verticalArea.SendMessage("OnMouseDown", null);
			Input.mousePosition = new Vector3(0, 400, 0);
			card.verticalArea.SendMessage("OnMouseDrag", null);
			Console.WriteLine("  opened " + card.card.cardNumber + " " + card.card.cardTexture.name);
		}
		Run(() => GameInfoManager.Instance.GameResultInfo.payout != null, 30);
		// global:: names the Baccarat type directly, since Program also has a method called
		// Baccarat.
		foreach (var hand in new[] { global::Baccarat.HandType.Player, global::Baccarat.HandType.Banker })
		{
			var cards = game.cards.Where(c => c.gameObject.activeSelf && c.card.handType == hand).Select(c => c.card).ToList();
			Console.WriteLine(hand + ": " + string.Join(" ", cards.Select(c => c.cardNumber + " " + c.cardTexture.name + (c.IsOpen ? "" : " (closed)")))
				+ " = " + cards.Sum(c => c.cardNumber >= 10 ? 0 : c.cardNumber) % 10 + ", opened " + (hand == global::Baccarat.HandType.Player ? ui.playerOpenLabel : ui.bankerOpenLabel).text);
		}
		BaccaratGameResult result = GameInfoManager.Instance.GameResultInfo;
		Console.WriteLine("result: " + result.win + " (squeezed by Player " + result.player_pip_user + ", Banker " + result.banker_pip_user + ")");
		foreach (PayOutData pay in result.payout)
			Console.WriteLine("payout " + pay.userid + ": " + pay.getTotal.ToString("N0") + ", money " + pay.totalMoney.ToString("N0"));
		foreach (UserUIView v in views)
			Console.WriteLine("seat " + v.sitIndex + ": " + v.moneyLabel.text + (v.winEffect.activeSelf ? " (won)" : ""));
		// Prints the client's balance next to the server's record for the same device.
		Console.WriteLine("balance: " + GameInfoManager.Instance.UserInfo.balance.ToString("N0") + " (server " + server.Find(SystemInfo.deviceUniqueIdentifier).balance.ToString("N0") + ")");
		// Last returns the most recently added sprite, which is taken to be the new mark.
		UISprite mark = board.GetComponentsInChildren<UISprite>().Last();
		Console.WriteLine("big road: " + GameInfoManager.Instance.CurTableInfo.table.scoreboard.Count + " hands, new mark " + mark.spriteName + "@" + mark.transform.localPosition.x + "," + (mark.transform.localPosition.y + 0f));
	}

	/// The inspector's part for the baccarat table: each unset GameObject field gets an inactive child
	/// named after it, each component field a child holding that component, filled the same way (a
	/// field of a type being filled stays unset).
	static T Inspect<T>(T c, params Type[] above) where T : Component
	{
		// Only public instance fields that are still null are filled. Fields of GameObject type
		// get inactive children. Fields whose type derives from Behaviour get a child with that
		// component, and that component is filled in the same way. The growing above list holds
		// the types currently being filled, which stops the recursion from going into them again.
		foreach (var f in c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
			if (f.GetValue(c) != null || above.Contains(f.FieldType)) continue;
			else if (f.FieldType == typeof(GameObject)) f.SetValue(c, Child(c.gameObject, f.Name, false));
			else if (f.FieldType.IsSubclassOf(typeof(Behaviour))) f.SetValue(c, Inspect(Child(c.gameObject, f.Name).AddComponent(f.FieldType), above.Append(c.GetType()).ToArray()));
		return c;
	}

	static UILabel Label(string name)
	{
		return new GameObject(name).AddComponent<UILabel>();
	}

	/// The blackjack lobby's play-now, then one round at the table through the socket client and the
	/// table stand-in: sit, bet, deal, stand.
	static void Blackjack(GameServer server)
	{
		using (var table = new BlackjackTableServer("http://127.0.0.1:5004", server, 1))
		{
			// The login packet is given the table server's address before the blackjack scenes
			// load.
			GlobalVariables.loginPacket.blackjack_ip = table.Address;
			foreach (string kept in new[] { "ServerAddress", "EventManager", "SQLiteReader", "PrefabManager", "GameInfoManager", "DBManager", "NetWork" })
				UnityEngine.Object.DontDestroyOnLoad(GameObject.Find(kept));
			var loading = new GameObject("LoadingUI").AddComponent<LoadingUIController>();
			LobbyLoading lobbyLoading = Part<LobbyLoading>(loading.gameObject, "Loading");
			lobbyLoading.ProgressBar = Part<UISlider>(lobbyLoading.gameObject, "ProgressBar");
			loading.LoadingUIRoot = lobbyLoading.gameObject;
			// The frame lets the level load before the lobby objects are created in it.
			Application.LoadLevel("BlackjackLobby");
			EngineLoop.Frame();
			BlackjackLobbyUIController lobby = BlackjackLobby();
			// The lobby is ready when its table grid has a button and the jackpot has text.
			Run(() => lobby.normalTableListVew.tableUIGrid.transform.childCount > 0 && lobby.jackpotInfoNum.text != "");
			Console.WriteLine("scene: " + Application.loadedLevelName);
			foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
				Console.WriteLine(label.transform.parent.name + "/" + label.name + ": " + label.text);
			Console.WriteLine("play now");
			// Play now picks the table and loads BlackjackTable, which the next wait checks for.
			new BlackjackPlayNowAction().ClickAction();
			Run(() => Application.loadedLevelName == "BlackjackTable");
			Console.WriteLine("scene: " + Application.loadedLevelName + ", table " + GlobalVariables.SelectedTableID + ", bets " + GlobalVariables.CurMinBet + " to " + GlobalVariables.CurMaxBet);

			GameObject root = new GameObject("BlackjackTable");
			root.SetActive(false);
			BlackjackSocketManager socket = Part<BlackjackSocketManager>(root, "SocketManager");
			Part<BlackjackVirtualServer>(root, "VirtualServer");
			BlackjackGameController game = Part<BlackjackGameController>(root, "GameController");
			// Seat 1 is this player's seat and index 0 is the dealer; only the player seat goes
			// into listUserData.
			BlackjackUserData seat = Seat(root, 1), dealer = Seat(root, 0);
			game.listUserData.Add(seat);
			game.dealer = dealer.user;
			BlackjackUiController ui = Part<BlackjackUiController>(root, "UiController");
			GameObject gameUi = Child(root, "BettingGameUi");
			foreach (string button in new[] { "Stand", "Hit", "Split", "X2Double" }) Part<UIButton>(gameUi, "Button_" + button);
			// bettingGameUi and the two lists are set through reflection with the NonPublic flag,
			// which also reaches private fields.
			Field(ui, "bettingGameUi", gameUi);
			var chips = new System.Collections.Generic.List<BlackjackChip>();
			for (int i = 0; i < 5; i++) chips.Add(Part<BlackjackChip>(root, "Chip" + i));
			Field(ui, "listChipSelect", chips);
			Field(ui, "listTableColorSprite", new System.Collections.Generic.List<Sprite> { new Sprite(), new Sprite(), new Sprite() });
			// The true argument includes inactive children. Every component under the root is
			// filled while the root is still inactive.
			foreach (Component c in root.GetComponentsInChildren<Component>(true)) Fill(c, c);
			root.SetActive(true);
			// The table is ready when the socket is connected, the first seat's sit button is
			// shown and the jackpot has text.
			Run(() => socket.client != null && socket.client.IsConnected && BlackjackGameController.GetListUserData[0].btnSit.activeSelf && game.labelJackpot.text != "");
			Console.WriteLine("table: jackpot " + game.labelJackpot.text + ", user " + GlobalVariables.userLoginID);

			ui.SendSit(seat.btnSit);
			Run(() => seat.isSit);
			Console.WriteLine("sit: seat " + seat.user.sitNumber + ", money " + seat.playerInfo.gameObject.FindChildGameObject("labelMoney").GetComponent<UILabel>().text);
			ui.SendBet();
			Console.WriteLine("bet: " + seat.betMoney.betMoney.labelBet.text);
			ui.SendDeal();
			// The wait ends when Stand can be pressed or when the round has already ended without
			// a choice.
			Run(() => gameUi.FindChildGameObject("Button_Stand").GetComponent<UIButton>().isEnabled || !BlackjackGameController.IsPlaying);
			Console.WriteLine("deal: you " + Hand(seat, "normal") + ", dealer " + Hand(dealer, ""));
			// Stand is only sent if the round is still being played.
			if (BlackjackGameController.IsPlaying) ui.SendCardStand();
			Run(() => !BlackjackGameController.IsPlaying);
			Console.WriteLine("stand: you " + Hand(seat, "normal") + ", dealer " + Hand(dealer, ""));
			foreach (string result in new[] { "state_Win", "state_Lose", "state_Push", "state_BlackJack", "state_Bust" })
				if (seat.gameInfo.gameObject.FindChildGameObject("GameInfo_front/" + result).activeSelf) Console.WriteLine("result: " + result.Substring(6));
			Console.WriteLine("balance: " + seat.playerInfo.gameObject.FindChildGameObject("labelMoney").GetComponent<UILabel>().text + " (server " + server.Find(GlobalVariables.userLoginID).balance.ToString("N0") + ")");
		}
	}

	/// The blackjack lobby scene: the common bars, the lobby's UI (bet-group locks, table list with its
	/// table button prefab, jackpot) and BlackjackLobbyGameController, whose Start asks the status,
	/// the bet groups, the tables and the jackpot.
	static BlackjackLobbyUIController BlackjackLobby()
	{
		// The blackjack lobby reuses the common bars, so Build runs first and CommonManager exists
		// before it is used.
		LobbyScene.Build();
		GameObject social = Child(CommonManager.Instance.m_TopView.gameObject, "Button_socialLevel");
		for (int i = 0; i <= 6; i++) Child(social, "Sprite_vip_level0" + i);
		Child(social, "effect_up");
		GameObject root = new GameObject("BlackjackLobby");
		root.SetActive(false);
		BlackjackLobbyUIController lobby = Part<BlackjackLobbyUIController>(root, "LobbyUI");
		lobby.commonTopView = CommonManager.Instance.m_TopView;
		lobby.commonUnderView = CommonManager.Instance.m_UnderView;
		// An empty array of lobby backs is given, not a null one.
		lobby.lobbyBacks = new UISprite[0];
		var groups = new System.Collections.Generic.List<BlackjackLobbyUIController.BetGroupButtonData>();
		for (int i = 0; i < 3; i++)
			groups.Add(new BlackjackLobbyUIController.BetGroupButtonData { collider = Part<BoxCollider>(root, "BetGroup" + i), lockBetGroup = Child(root, "BetGroup" + i + "Lock", false), labelminLevel = Part<UILabel>(root, "BetGroup" + i + "MinLevel") });
		Field(lobby, "listBetGoupButtonData", groups);
		BlackjackTableListView list = Part<BlackjackTableListView>(root, "TableList");
		lobby.normalTableListVew = list;
		// The table button sits under an inactive Prefabs object and is used as the lobby list's
		// pTable.
		BlackjackTableButtonView_Normal button = Part<BlackjackTableButtonView_Normal>(Child(root, "Prefabs", false), "TableButton");
		foreach (string label in new[] { "TableNumLabel", "MinBetLabel", "MaxBetLabel" }) Part<UILabel>(button.gameObject, label);
		button.tableColorSprites = new[] { Part<UISprite>(button.gameObject, "Table") };
		for (int i = 0; i < 5; i++) button.listplayer.Add(Part<UIToggle>(button.gameObject, "Player" + i));
		list.pTable = button.gameObject;
		// Fill runs after the hand-built fields are set, so it only fills what is still null.
		Fill(lobby, lobby);
		Fill(list, list);
		// The game controller is added last, so everything it depends on exists before the root
		// activates and its Start runs.
		Part<BlackjackLobbyGameController>(root, "GameController");
		root.SetActive(true);
		return lobby;
	}

	static GameObject Child(GameObject parent, string name, bool active = true)
	{
		var go = new GameObject(name);
		// The parent is set before the active flag, so an inactive parent makes the child inactive
		// in the hierarchy as well.
		go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static T Part<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	/// The inspector's part for the bonus screens: each unset object field gets a child named after it
	/// (arrays n long unless sized) holding a collider, an animation, a label, a button and a digit display.
	static T Rig<T>(T c, int n) where T : Component
	{
		// A single Digit object serves as the number prefab for every NewDigitalNumber created
		// below.
		GameObject digit = new GameObject("Digit").AddComponent<UISprite>().gameObject;
		foreach (var f in typeof(T).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
		{
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			// Skips fields marked NonSerialized, private fields without SerializeField, fields
			// whose element type is neither GameObject nor a Component, and single fields that are
			// already set. Arrays are always processed.
			if (f.IsNotSerialized || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false) || t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t) || f.GetValue(c) != null && !f.FieldType.IsArray) continue;
			// An existing array keeps its length, a null array gets n elements, and a single field
			// is handled as a one-element array.
			Array parts = f.FieldType.IsArray ? (Array)f.GetValue(c) ?? Array.CreateInstance(t, n) : Array.CreateInstance(t, 1);
			for (int i = 0; i < parts.Length; i++)
			{
				GameObject go = Child(c.gameObject, f.Name + i);
				go.AddComponent<BoxCollider>();
				go.AddComponent<Animation>();
				go.AddComponent<UILabel>();
				go.AddComponent<UIButton>();
				var number = go.AddComponent<NewDigitalNumber>();
				number.gb_NumberPrefab = digit;
				number.strReSizeX = number.strReSizeY = new string[0];
				// A GameObject field gets the object itself. A component field gets whichever of
				// the five added components matches its type, or else a new component of that
				// type.
				parts.SetValue(t == typeof(GameObject) ? go : go.GetComponents<Component>().FirstOrDefault(t.IsInstanceOfType) ?? go.AddComponent(t), i);
			}
			// Single fields get element 0 of the one-element array.
			f.SetValue(c, f.FieldType.IsArray ? parts : parts.GetValue(0));
		}
		return c;
	}

	static void Field(object o, string name, object value)
	{
		// Sets a field by name through reflection, whether it is public or private.
		o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(o, value);
	}

	/// The inspector's part: each unset object field of a game component (and of its serialized
	/// classes) gets a child object named after it, holding the component the field's type names.
	static void Fill(Component c, object o)
	{
		// Only objects whose type's full name starts with Blackjack, plus BetMoneyData, are
		// filled; everything else is left untouched.
		if (!o.GetType().FullName.StartsWith("Blackjack") && !(o is BetMoneyData)) return;
		foreach (var f in o.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
		{
			// Fields that are already set are skipped, and so are all arrays.
			if (f.GetValue(o) != null || f.FieldType.IsArray) continue;
			if (f.FieldType == typeof(GameObject)) f.SetValue(o, Child(c.gameObject, f.Name, false));
			else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
			{
				// Abstract component types are excluded just above, because AddComponent needs a
				// concrete type.
				Component part = Child(c.gameObject, f.Name).AddComponent(f.FieldType);
				f.SetValue(o, part);
				Fill(part, part);
			}
			else if (f.FieldType.IsNested && f.FieldType.IsClass && !f.FieldType.IsAbstract || f.FieldType == typeof(BetMoneyData))
			{
				// Nested classes and BetMoneyData are created with their parameterless
				// constructor. Their own object fields then become children of the same component
				// c.
				f.SetValue(o, Activator.CreateInstance(f.FieldType));
				Fill(c, f.GetValue(o));
			}
		}
	}

	/// A seat (index 0: the dealer) with the children the table code looks up by name.
	static BlackjackUserData Seat(GameObject root, int index)
	{
		// Index 0 is named Dealer and any other index is named Seat plus the index.
		GameObject go = Child(root, index == 0 ? "Dealer" : "Seat" + index);
		var d = new BlackjackUserData { index = index, user = go.AddComponent<BlackjackUser>() };
		d.user.dealerData = d;
		d.user.UICard = Child(go, "UICard", false);
		d.user.UICard.AddComponent<Animation>();
		d.user.GameInfo = d.gameInfo = Part<BlackjackGameInfo>(go, "GameInfo");
		d.cardPlayer = Part<BlackjackCardPlayer>(go, "CardPlayer");
		d.cardPlayer.gameObject.AddComponent<Animation>();
		// The dealer gets its card number label and state objects directly on GameInfo, while a
		// player gets them under GameInfo_front and GameInfo_back.
		foreach (string info in index == 0 ? new[] { "" } : new[] { "GameInfo_front", "GameInfo_back" })
		{
			GameObject parent = info == "" ? d.gameInfo.gameObject : Child(d.gameInfo.gameObject, info);
			// The back label is stored in labelBackCardNum, and the front or dealer label in
			// labelFrontCardNum.
			Field(d.gameInfo, info == "GameInfo_back" ? "labelBackCardNum" : "labelFrontCardNum", Part<UILabel>(parent, "Label_num"));
			foreach (string state in new[] { "state_Bust", "state_BlackJack", "state_Win", "state_Lose", "state_Push", "state_Jackpot" }) Child(parent, state, false);
		}
		foreach (string hand in index == 0 ? new[] { "" } : new[] { "normal", "split/split_front", "split/split_back" })
		{
			GameObject parent = d.cardPlayer.gameObject;
			// "split/split_front" is split into split and split_front. The existing split child is
			// reused, so both split hands end up under a single split object.
			foreach (string part in hand.Split('/', StringSplitOptions.RemoveEmptyEntries))
				parent = parent.FindChildGameObject(part) ?? Child(parent, part);
			// Each hand gets six hidden card sprites, named Card01 to Card06.
			for (int i = 1; i <= 6; i++) Part<UISprite>(parent, "Card0" + i).gameObject.SetActive(false);
		}
		if (index == 0)
		{
			d.user.isDealer = true;
			d.user.userid = "dealer";
			return d;
		}
		// Only players get the info, chip, bet, insurance and button parts after this point; the
		// dealer has already returned.
		d.user.PlayerInfo = d.playerInfo = Part<BlackjackPlayerInfo>(go, "PlayerInfo");
		d.user.UserChip = d.userChip = Part<BlackjackUserChipController>(go, "UserChip");
		d.user.BetMoney = d.betMoney = Part<BlackjackBetMoney>(go, "BetMoney");
		d.userInsurance = Part<BlackjackUserInsurance>(go, "Insurance");
		d.btnBet = Part<UIButton>(go, "Button_Bet");
		d.btnJackpotBet = Part<UIButton>(go, "Button_JackpotBet");
		d.btnSit = Child(go, "Button_Sit_" + index);
		return d;
	}

	/// The cards shown on a hand (their sprite names) and its total.
	static string Hand(BlackjackUserData d, string hand)
	{
		GameObject parent = hand == "" ? d.cardPlayer.gameObject : d.cardPlayer.gameObject.FindChildGameObject(hand);
		var cards = new System.Collections.Generic.List<string>();
		for (int i = 1; i <= 6; i++)
			if (parent.FindChildGameObject("Card0" + i).activeSelf) cards.Add(parent.FindChildGameObject("Card0" + i).GetComponent<UISprite>().spriteName ?? "(face down)");
		// A dealer's total is read from GameInfo itself, and a player's from GameInfo_front.
		GameObject info = hand == "" ? d.gameInfo.gameObject : d.gameInfo.gameObject.FindChildGameObject("GameInfo_front");
		return string.Join(" ", cards) + " = " + info.FindChildGameObject("Label_num").GetComponent<UILabel>().text;
	}

	/// <summary>
	/// Checks done before every frame, so a condition that already holds returns without running a
	/// frame. Each frame is followed by about 16 ms of sleep. After the given number of seconds of
	/// real time it returns without any error.
	/// </summary>
	static void Run(Func<bool> done, double seconds = 10)
	{
		var clock = System.Diagnostics.Stopwatch.StartNew();
		while (!done() && clock.Elapsed.TotalSeconds < seconds)
		{
			EngineLoop.Frame();
			Thread.Sleep(16);
		}
	}
}
