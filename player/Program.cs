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
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		using (var server = new GameServer())
		{
			Application.LoadLevel("MainScene");
			EngineLoop.Frame();
			new GameObject("ServerAddress").AddComponent<ServerAddress>().Address = server.Address;
			new GameObject("EventManager").AddComponent<EventManager>();
			new GameObject("SQLiteReader").AddComponent<SQLiteReader>();
			new GameObject("PrefabManager").AddComponent<PrefabManager>().btdtabletext = Resources.Load("btdtabletext") as TextAsset;
			new GameObject("GameInfoManager").AddComponent<GameInfoManager>();
			new GameObject("DBManager").AddComponent<DBManager>();
			NetWork network = new GameObject("NetWork").AddComponent<NetWork>();
			var announce = new GameObject("Label_Announce").AddComponent<UILabel>();
			EngineLoop.Frame();

			network.SendLogin();
			Run(() => GameInfoManager.Instance.UserInfo.userid != null);
			network.SendGetAnnounceInfo();
			Run(() => network.m_AnnounceText != null);
			new GameObject("Announce").AddComponent<RollingLabelEffect>().labelObject = announce.gameObject;
			// The lobby: its login keeps the login packet (daily events), then the bars and popup hub are filled by the status reply.
			bool lobbyLogin = false;
			DBManager.Instance.SendLogin<DataBase>(reply => lobbyLogin = true);
			Run(() => lobbyLogin);
			LobbyScene.Build();
			Run(() => false, 3);

			PririlinUserInfo user = GameInfoManager.Instance.UserInfo;
			Console.WriteLine("login: " + (UserInfo.mGameLogin ? "ok" : "failed") + ", session " + GlobalVariables.SID);
			Console.WriteLine("status: user " + user.userid + ", level " + user.level + ", exp " + user.exp + ", balance " + user.balance.ToString("N0") + ", points " + user.point);
			foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
				Console.WriteLine(label.name + ": " + label.text);
			if (args.Length > 0 && args[0] == "slot") Slot();
		}
	}

	/// The stage scene's slot objects (the bars, pay lines, boxes, reels, the slot page and its data;
	/// the lobby's top bar stays), stage 1, three presses of the spin button.
	static void Slot()
	{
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
		var box = new GameObject("SlotBox");
		box.SetActive(false);
		box.AddComponent<SlotBox>().m_objSlotBox = new GameObject[15].Select((_, i) => new GameObject("Box" + i)).ToArray();
		box.GetComponent<SlotBox>().m_slotVerticalCount = 3;
		box.SetActive(true);
		var manager = new GameObject("SlotGameManager") { tag = "SlotGameManager" }.AddComponent<SlotGameManager>();
		manager.mWinnerLine = new GameObject("WinnerLine").AddComponent<WinnerLine>();
		manager.mWinnerLine.mLines = new SlotLine[21].Select((_, i) => new GameObject("PayLine" + i).AddComponent<SlotLine>()).ToArray();
		var panel = new GameObject("RoulettePanel");
		panel.SetActive(false);
		manager.m_RoulettePanel = panel.AddComponent<RoulettePanel>();
		manager.m_RoulettePanel.mStopRollEffect = new GameObject[5].Select((_, i) => new GameObject("StopEffect" + i)).ToArray();
		for (int r = 0; r < 5; r++)
		{
			var reel = new GameObject("Roll" + r);
			reel.transform.SetParent(panel.transform);
			RollItem roll = manager.m_RoulettePanel.mRollItem[r] = reel.AddComponent<RollItem>();
			roll.mRollIndex = r + 1;
			roll.mArMaxFastTime[0] = roll.mArDownTime[0] = 0.3f;
			roll.mArMaxDownSpeed[0] = 60;
			roll.mArMinimumSpeed[0] = 30;
			roll.mArDonwPerUpdateSpeed[0] = -5;
			for (int i = 0; i < 4; i++)
			{
				roll.mSlotItem[i] = new GameObject("Roulette_" + (i + 1)).AddComponent<UISprite>();
				roll.mSlotItem[i].gameObject.AddComponent<SlotItem>();
				roll.mSlotItem[i].transform.SetParent(reel.transform);
				roll.mSlotItem[i].transform.localPosition = new Vector3(0, 136 * i, 0);
				roll.mSlotEffect[i] = new GameObject("Effect").AddComponent<SlotItem>().gameObject;
				roll.mSlotEffect[i].AddComponent<UISprite>();
				var bonus = new GameObject("Bonus").AddComponent<IconBonus>();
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
		foreach (var field in typeof(SlotUIController).GetFields())
			if (field.FieldType == typeof(UIButton)) field.SetValue(controller, B(field.Name).GetComponent<UIButton>());
			else if (field.FieldType == typeof(UILabel)) field.SetValue(controller, L(field.Name).GetComponent<UILabel>());
		controller.maxBetOn = new GameObject("MaxBetOn");
		var freeSpinInfo = new GameObject("FreeSpinInfo");
		freeSpinInfo.SetActive(false);
		controller.freeSpinObject = freeSpinInfo.AddComponent<FreeSpinInit>();
		controller.freeSpinObject.WinMoney = controller.freeSpinObject.WinTotal = controller.freeSpinObject.CurRemainSpin = L("FreeSpinLabel").GetComponent<UILabel>();
		ui.SetActive(true);
		Transform social = new GameObject("Button_socialLevel").transform;
		social.SetParent(CommonManager.Instance.m_TopView.transform);
		for (int i = 0; i <= 6; i++) new GameObject("Sprite_vip_level0" + i).transform.SetParent(social);
		new GameObject("effect_up").transform.SetParent(social);
		var data = new GameObject("SlotGameData");
		data.SetActive(false);
		data.AddComponent<SlotGameData>().LocalDBData = SQLiteReader.Instance;
		data.GetComponent<SlotGameData>().slotStageBGM = data.AddComponent<AudioSource>();
		data.SetActive(true);
		EngineLoop.Frame();
		UIButton spin = under.m_Button[0].GetComponent<UIButton>();
		spin.onClick.Add(new EventDelegate(under, "TouchEvent_Spin"));
		Run(() => under.m_BetNum.GetComponent<UILabel>().text != "");
		Console.WriteLine("stage 1: bet " + under.m_BetNum.GetComponent<UILabel>().text + ", lines " + under.m_LineNum.GetComponent<UILabel>().text);
		for (int n = 1; n <= 3; n++)
		{
			UICamera.Notify(spin.gameObject, "OnClick", null);
			Run(() => spin.isEnabled, 20);
			string reels = string.Join(" | ", manager.m_RoulettePanel.mRollItem.Select(roll => string.Join(",", new[] { 0f, 136f, 272f }.Select(y => roll.mSlotItem.First(item => item.transform.localPosition.y == y).spriteName))));
			Console.WriteLine("spin " + n + ": reels " + reels + "; win " + SlotGameController.lastSpin.win_money_sum.ToString("N0") + "; balance " + manager.mMyCoins.ToString("N0"));
			foreach (UILabel label in new[] { under.m_BetNum, under.m_LineNum, under.m_TotalBet.gameObject, under.m_WinCountNum.gameObject }.Concat(under.m_JackpotCoin).Select(g => g.GetComponent<UILabel>())
				.Concat(new[] { controller.betMoneyLabel, controller.betLineLabel, controller.totalBetLabel, controller.winMoneyLabel, CommonManager.Instance.m_TopView.coin }))
				Console.WriteLine("  " + label.name + ": " + label.text);
		}
	}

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
