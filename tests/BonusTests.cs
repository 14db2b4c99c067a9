/*
 * Drives the slot's bonus rounds, mini games, bonus select screen, bonus box and double-up through
 * their own touch handlers against an in-process GameServer, then checks what they show and what
 * the server's account holds. The constructor resets static game state, loads the slot scene,
 * builds the shared managers and logs in. Each test then builds its screen from bare objects with
 * Part, Rig and Scene and pumps frames with EngineLoop until a condition holds. State shared
 * between tests lives in statics, such as SlotGameController's flags, GlobalVariables and the
 * digit prefab, so a test that changes one must put it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// Records what the slot screen is asked to do when a bonus round or the double-up hands back.
public class SlotRecorder : MonoBehaviour
{
	/// <summary>
	/// Counts StartMainGame calls; the tests expect exactly 1 after a round hands back to the slot.
	/// </summary>
	public int mainGame;

	/// <summary>
	/// Only counts, so a test can check that the return to the slot was asked for once without the
	/// slot screen doing anything.
	/// </summary>
	void StartMainGame() { mainGame++; }
}

/// The slot's bonus rounds and mini games against the game-server stand-in on 127.0.0.1.
public class BonusTests : EngineTest, IDisposable
{
	/// <summary>
	/// xUnit builds a new test class instance for every test, so each test gets its own server,
	/// which Dispose shuts down.
	/// </summary>
	readonly GameServer server = new GameServer(2);
	/// <summary>
	/// Built in the constructor; its m_BetPoint, mMyCoins and m_DoubleUpCoin are what the tests set
	/// or read to follow the slot side of a round.
	/// </summary>
	readonly SlotGameManager slot;
	/// <summary>
	/// Visible while the slot screen is showing: tests expect it hidden once a bonus scene starts
	/// and shown again after collect.
	/// </summary>
	readonly GameObject mainCamera;
	/// <summary>
	/// Static, so it outlives each test instance; it is created once, on the first Part call, and
	/// every digit display shares it as its prefab.
	/// </summary>
	static GameObject digit;

	/// <summary>
	/// Statics survive across xUnit's per-test instances, so the session, sequence and spin flags
	/// are reset before anything else. The scene is loaded and one frame run before the managers
	/// are made. The server address and this device's id are set before NetWork exists, and the
	/// login is pumped to completion, so every test starts logged in.
	/// </summary>
	public BonusTests()
	{
		GlobalVariables.SID = "";
		GlobalVariables.sequenceNum = 0;
		UserInfo.mGameLogin = false;
		SlotGameController.autoSpinCheck = SlotGameController.freeSpining = false;
		// One frame lets the level load take effect before the test adds its own objects.
		Application.LoadLevel("SlotGame01");
		EngineLoop.Frame();
		Make<ServerAddress>("ServerAddress").Address = server.Address;
		// The same device id is what Account later looks up on the server.
		server.DebugUsers.Add(SystemInfo.deviceUniqueIdentifier);
		Make<EventManager>("EventManager");
		Make<SQLiteReader>("SQLiteReader");
		Make<BonusGameSound>("BonusGameSound");
		slot = Make<SlotGameManager>("SlotGameManager");
		slot.gameObject.tag = "SlotGameManager";
		// Sits on the slot's object so StartMainGame messages sent there are counted.
		slot.gameObject.AddComponent<SlotRecorder>();
		mainCamera = Child(new GameObject("02.Main"), "Camera");
		Make<NetWork>("NetWork");
		bool login = false;
		// The callback only flips a flag; RunUntil below pumps frames until it has run.
		DBManager.Instance.SendLogin<string>(text => login = true);
		RunUntil(() => login);
	}

	public void Dispose()
	{
		server.Dispose();
	}

	/// <summary>
	/// Looked up on every access, so reading it before and after an action compares the server's
	/// state at those two moments.
	/// </summary>
	GameServer.Account Account { get { return server.Find(SystemInfo.deviceUniqueIdentifier); } }

	/// <summary>
	/// Parents through the transform, so the child follows its parent's active state in the
	/// hierarchy.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// An object as the scene holds them: a collider, an animation, a label, a button and a digit display.
	internal static GameObject Part(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		if (digit == null) digit = Make<UISprite>("Digit").gameObject;
		go.AddComponent<BoxCollider>();
		MakeAnimation(go, Enumerable.Range(0, 6).Select(i => "clip" + i).ToArray());
		go.AddComponent<UILabel>();
		go.AddComponent<UIButton>();
		go.AddComponent<UIToggle>();
		var number = go.AddComponent<NewDigitalNumber>();
		number.gb_NumberPrefab = digit;
		number.strReSizeX = number.strReSizeY = new string[0];
		return go;
	}

	/// The host's part: each inspector field of the component still empty gets an object of its own
	/// (arrays n long unless the field already has a length).
	internal static T Rig<T>(T c, int n = 4) where T : Component
	{
		for (Type type = c.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				// DeclaredOnly plus the walk up the hierarchy gives each inherited field exactly
				// once.
				if (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
				// Runs before the type filter below, so a null string[] field gets clip0 to
				// clip(n-1) even though the next check then skips it.
				if (f.FieldType == typeof(string[]) && f.GetValue(c) == null) f.SetValue(c, Enumerable.Range(0, n).Select(i => "clip" + i).ToArray());
				Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				// Fields of any other type, such as numbers or strings, are left as they are.
				if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) continue;
				if (!f.FieldType.IsArray)
				{
					// A single null field gets a part named after the field, as the type the field
					// wants.
					if (f.GetValue(c) == null) f.SetValue(c, As(t, Part(c.gameObject, f.Name)));
					continue;
				}
				var array = (Array)f.GetValue(c);
				// Only a missing or empty array is replaced by one of length n; otherwise its
				// length is kept and just its null slots are filled.
				if (array == null || array.Length == 0) array = Array.CreateInstance(t, n);
				for (int i = 0; i < array.Length; i++)
					if (array.GetValue(i) == null) array.SetValue(As(t, Part(c.gameObject, f.Name + i)), i);
				// Written back because the array may be a new instance.
				f.SetValue(c, array);
			}
		return c;
	}

	/// <summary>
	/// A GameObject field gets the part itself and a Transform field gets its transform. Any other
	/// component type gets the first component on the part that is an instance of it, or a newly
	/// added one. For example, a UILabel field reuses the label Part added, while a UISprite field
	/// gets a sprite added.
	/// </summary>
	static object As(Type t, GameObject go)
	{
		if (t == typeof(GameObject)) return go;
		if (t == typeof(Transform)) return go.transform;
		return go.GetComponents<Component>().FirstOrDefault(t.IsInstanceOfType) ?? go.AddComponent(t);
	}

	/// The bonus scene: a root holding the controller, its script, the rule screen, the stages and the result.
	internal static BonusGameController Scene(Component script, GameObject stage1, GameObject stage2 = null)
	{
		GameObject root = new GameObject("03.BonusGame");
		var controller = Child(root, "BonusGameController").AddComponent<BonusGameController>();
		controller.m_BonusGameScript = script.gameObject;
		controller.ibonusGameID = stage1.GetComponent<BonusGame1>() != null ? GameServer.BoxGame : 0;
		controller.m_Stage1 = stage1;
		controller.m_Stage2 = stage2;
		controller.m_GameRule = Child(controller.gameObject, "GameRule");
		Child(controller.m_GameRule, "Start").AddComponent<UIButton>();
		controller.m_Result = Rig(Child(controller.gameObject, "Result").AddComponent<BonusGameResult>()).gameObject;
		Part(controller.m_Result, "Toggle_share");
		controller.m_Result.SetActive(false);
		Rig(controller);
		return controller;
	}

	/// Plays a stage game (after its pick stage if it has one) as the player does: the slot hands over
	/// the bet, the start button is touched, then touch(n) for n = 0, 1, ... until the result screen
	/// shows, which must hold the server's stages; then collect returns to the slot with the money paid.
	void PlayStage(MonoBehaviour game, Action<int> touch, MonoBehaviour pick = null)
	{
		// The bet the slot hands to the bonus round.
		slot.m_BetPoint = 100;
		var manager = Make<BonusGameManager>("BonusGameManager");
		// With a pick stage, the pick is stage 1 and the game stage 2; without one, the game is
		// stage 1 alone.
		BonusGameController controller = Scene(manager, (pick ?? game).gameObject, pick == null ? null : game.gameObject);
		UIButton start = controller.m_GameRule.transform.GetChild(0).GetComponent<UIButton>();
		// After one frame the bonus scene has taken over, so the slot's camera must already be
		// hidden.
		EngineLoop.Frame();
		Assert.False(mainCamera.activeSelf);
		RunUntil(() => start.isEnabled);
		manager.TouchEvent_Start();
		Assert.True((pick ?? game).gameObject.activeSelf);
		// At most 40 touches, each followed by 2 seconds of frames, so a round that never shows
		// its result fails the assertions below instead of hanging.
		for (int n = 0; n < 40 && !controller.m_Result.activeSelf; n++)
		{
			touch(n);
			EngineLoop.Run(2f);
		}

		MiniGamePlayEntity data = BonusGameController.m_BonusData;
		// The earned sum is the first score of every stage the server sent.
		double sum = data.ListStage.Sum(s => s.Scores[0]);
		Assert.True(controller.m_Result.activeSelf);
		// Read by name, so the same check serves every game type that declares m_TotalWineNum. For
		// BonusGame1 it must show only the first stage's score; for every other game, the sum.
		var total = (GameObject)game.GetType().GetField("m_TotalWineNum").GetValue(game);
		Assert.Equal(game is BonusGame1 ? data.ListStage[0].Scores[0] : sum, total.GetComponent<NewDigitalNumber>().nDigitalNumber);
		BonusGameResult result = controller.m_Result.GetComponent<BonusGameResult>();
		Assert.Equal(sum.ToString("N0"), result.m_BonusWinLabel.text);
		// Both result fields are checked against the account's minigameMoney.
		Assert.Equal(Account.minigameMoney.ToString("N0"), result.m_TotalBetLabel.text);
		Assert.Equal(Account.minigameMoney, result.m_TotalWinScore.GetComponent<NewDigitalNumber>().nDigitalNumber);

		// Captured before collect, since the coins the slot ends with must equal the old balance
		// plus the money paid.
		double balance = Account.balance + Account.minigameMoney;
		result.TouchEvent_BackToGame();
		EngineLoop.Frame();
		Assert.True(mainCamera.activeSelf);
		// Unity's overloaded equality makes a destroyed object compare equal to null, so this
		// checks that collect removed the bonus scene.
		Assert.True(controller == null);
		Assert.Equal(1, slot.GetComponent<SlotRecorder>().mainGame);
		RunUntil(() => slot.mMyCoins == balance);
	}

	/// Touches a button as NGUI's camera does: only while it is active with its collider on.
	static void Touch(MonoBehaviour game, string handler, int button)
	{
		var buttons = (GameObject[])game.GetType().GetField("m_Button")?.GetValue(game);
		if (buttons == null || buttons[button].activeInHierarchy && buttons[button].GetComponent<BoxCollider>().enabled) game.SendMessage(handler);
	}

	/// Touches the numbered buttons in turn.
	internal static void Touch(MonoBehaviour game, string handler, int buttons, int n)
	{
		Touch(game, handler + (n % buttons + 1), n % buttons);
	}

	/// The first stage's box game as its scene holds it.
	internal static BonusGame1 BoxGame()
	{
		BonusGame1 game = Make<BonusGame1>("Stage1", false);
		// Both arrays are preset to 16 so Rig keeps that length; the game's other arrays get Rig's
		// default of 4.
		game.m_Button = new GameObject[16];
		game.m_LightEffect = new GameObject[16];
		Rig(game);
		foreach (GameObject balls in game.m_BallAni)
			for (int i = 1; i <= 5; i++) Part(balls, i.ToString("D2"));
		foreach (GameObject icon in game.m_IconAni) Part(icon, "Rocation");
		return game;
	}

	[Fact]
	public void BonusRoundFetchesTheStagesPlaysThemShowsTheEarnedMoneyAndReturnsToTheSlot()
	{
		BonusGame1 game = BoxGame();
		// Touches the 16 lights in turn until the result shows.
		PlayStage(game, n => Touch(game, "TouchEvent_Light", 16, n));
		// The first stage's score must appear on at least one score display.
		Assert.Contains(BonusGameController.m_BonusData.ListStage[0].Scores[0], game.m_ScoreNum.Select(n => n.GetComponent<NewDigitalNumber>().nDigitalNumber));
	}

	[Fact]
	public void CurtainGamePlaysTheStages()
	{
		// 12 gives every button array one entry per button; each button icon then gets a Collect
		// child and five Success children.
		BonusGame2 game = Rig(Make<BonusGame2>("Stage1", false), 12);
		foreach (GameObject icon in game.m_ButtonIcon)
			foreach (string name in new[] { "Collect", "Success01", "Success02", "Success03", "Success04", "Success05" }) Part(icon, name);
		PlayStage(game, n => Touch(game, "TouchEvent_Button", 12, n));
	}

	[Fact]
	public void PenaltyGamePlaysTheStagesWithTheKeeperPicked()
	{
		BonusGame3_1 pick = Rig(Make<BonusGame3_1>("Stage1", false), 3);
		BonusGame3_2 game = Make<BonusGame3_2>("Stage2", false);
		game.m_KeeperAni = new GameObject[18];
		Rig(game, 6);
		// The first touch goes to the pick stage's TouchEvent_Button2 and later ones to the game's
		// TouchEvent_Center. Both are gated on m_Button[2], which exists since the pick is rigged
		// with 3 and the game with 6.
		PlayStage(game, n => Touch(n == 0 ? (MonoBehaviour)pick : game, n == 0 ? "TouchEvent_Button2" : "TouchEvent_Center", 2), pick);
	}

	[Fact]
	public void TwelveBoxGamePlaysTheStages()
	{
		BonusGame4 game = Rig(Make<BonusGame4>("Stage1", false), 12);
		// Each button gets a Background child carrying a sprite.
		foreach (GameObject button in game.m_Button) Part(button, "Background").AddComponent<UISprite>();
		PlayStage(game, n => Touch(game, "TouchEvent_Button", 12, n));
	}

	[Fact]
	public void SpinGamePlaysTheStagesWithTheSpinsPicked()
	{
		BonusGame5_1 pick = Rig(Make<BonusGame5_1>("Stage1", false), 4);
		BonusGame5_2 game = Make<BonusGame5_2>("Stage2", false);
		game.m_ScoreBoard = new GameObject[9];
		Rig(game, 5);
		// Every reel icon gets its own rigged AnimationSpriteChange.
		foreach (GameObject icon in game.m_ReelIcon) Rig(icon.AddComponent<AnimationSpriteChange>());
		// Sent without the button gate: the first message picks on the pick stage and each later
		// one spins the game, with the handler name as the game spells it.
		PlayStage(game, n => (n == 0 ? (MonoBehaviour)pick : game).SendMessage(n == 0 ? "TouchEvent_Button1" : "TouchEvnet_Spin"), pick);
	}

	[Fact]
	public void MenuGamePlaysTheStages()
	{
		BonusGame6 game = Rig(Make<BonusGame6>("Stage1", false), 6);
		// Arrays are rigged six long, but the touches cycle through five handlers,
		// TouchEvent_Button1 to TouchEvent_Button5.
		PlayStage(game, n => Touch(game, "TouchEvent_Button", 5, n));
	}

	[Fact]
	public void BeerGamePlaysTheStages()
	{
		BonusGame7 game = Rig(Make<BonusGame7>("Stage1", false), 6);
		PlayStage(game, n => Touch(game, "TouchEvent_Button", 5, n));
	}

	[Fact]
	public void FireCrackerGamePlaysTheStages()
	{
		BonusGame8 game = Rig(Make<BonusGame8>("Stage1", false), 6);
		Part(game.gameObject, "fireCracker");
		MakeAnimation(game.gameObject, "Idle", "Up", "Down", "Effect", "Score", "Collect");
		// Sets one touch in its Ended phase for a single frame, then clears the touches so later
		// frames see none.
		Action release = () =>
		{
			Input.touches = new[] { new Touch { phase = TouchPhase.Ended } };
			EngineLoop.Frame();
			Input.touches = new Touch[0];
		};
		PlayStage(game, n =>
		{
			// A touch released away from the firecracker fires nothing.
			if (n == 0) release();
			// Each turn presses the firecracker, then releases.
			game.TouchEvent_Button();
			release();
		});
	}

	[Fact]
	public void TileGamePlaysTheStages()
	{
		// Arrays are 14 long, and the touches cycle through all 14 buttons.
		BonusGame9 game = Rig(Make<BonusGame9>("Stage1", false), 14);
		PlayStage(game, n => Touch(game, "TouchEvent_Button", 14, n));
	}

	[Fact]
	public void WitchGamePlaysTheStages()
	{
		BonusGame10 game = Rig(Make<BonusGame10>("Stage1", false), 6);
		PlayStage(game, n => Touch(game, "TouchEvent_Button", 5, n));
	}

	/// The bonus select screen as its scene holds it: four buttons, each with its man and its three texts.
	static BonusGame1Manager SelectScreen(string name)
	{
		// Four select buttons are preset so Rig keeps that length. The delay view on the select
		// panel is given the same buttons. Each button gets a sprite named SelectBT, whose
		// collider the test waits on. Each score animation gets its man parts, and each text slot
		// gets three hidden texts, of which the test checks which one is shown.
		BonusGame1Manager manager = Make<BonusGame1Manager>(name, false);
		manager.m_SelectButton = new GameObject[4];
		Rig(manager);
		var delay = manager.m_BonusGameSelect.AddComponent<Slot_DelayView>();
		delay.m_Object = manager.m_SelectButton;
		for (int i = 0; i < 4; i++)
		{
			Part(manager.m_SelectButton[i], "SelectBT").AddComponent<UISprite>().spriteName = "SelectBT";
			foreach (string part in new[] { "ManDefault", "ManSelected", "NoselectBG" }) Part(manager.m_ScoreAni[i], part);
			Part(manager.m_ScoreAni[i].FindChildGameObject("ManDefault"), "Body");
			foreach (string part in new[] { "5Freespin", "10Freespin", "Bonusgame" }) Part(manager.m_SelectText[i], part).SetActive(false);
		}
		// The panel starts hidden while the manager itself is active.
		manager.m_BonusGameSelect.SetActive(false);
		manager.gameObject.SetActive(true);
		return manager;
	}

	SpinPacket Spin(bool bonus)
	{
		SpinPacket spin = null;
		// The bonus test flag is set on DBManager before the spin request is sent.
		DBManager.Instance.bBonusTest = bonus;
		DBManager.Instance.SendSpin(p => spin = p, 20, 100);
		RunUntil(() => spin != null);
		// Also stored in SlotGameController.lastSpin before being returned.
		return SlotGameController.lastSpin = spin;
	}

	/// A bonus spin of a stage with the select screen (3 on the stand-in) opens a new one with the server's
	/// four values: the touched button shows the first, the others the rest in turn. Bonus spins go on until
	/// both kinds were picked and a spin came after a bonus pick: a free-spin pick opens the slot's popup and
	/// the next spin is free; a bonus pick loads SelectBonus, whose round (played by a BonusGame1Manager)
	/// takes the select screen's place, and the next bonus spin opens the select screen again.
	[Fact]
	public void ABonusSpinOpensTheSelectScreenWithTheServersValuesAndGoesOnAsPicked()
	{
		// The loading UI gets a rigged LobbyLoading, whose async operation names the level it
		// loads. The popup list records the parameters of every free-spin event.
		var loading = Make<LoadingUIController>("LoadingUI");
		loading.LoadingUIRoot = Rig(Make<LobbyLoading>("LobbyLoading", false)).gameObject;
		var popup = new List<object[]>();
		EventManager.RegisterListener(EventManager.EVENTTYPE.SlotGameFreeSpin, (type, pars) => popup.Add(pars));
		slot.gameObject.AddComponent<BonusGameManager>();
		// Named as the scene names it; GameObject.Find later locates whichever select screen is
		// current under that name.
		slot.m_BonusGameSelect = SelectScreen("BounusGameSelectScene");
		slot.m_BonusGameSelect.gameObject.SetActive(false);
		SlotStartPacket start = null;
		DBManager.Instance.GetSlotStart(p => start = p, 3);
		RunUntil(() => start != null);
		// A server value v shows texts[v - 1]: 1 is 5 free spins, 2 is 10 free spins, and 3 or 4
		// is the bonus game.
		string[] texts = { "5Freespin", "10Freespin", "Bonusgame", "Bonusgame" };
		bool free = false, bonus = false, afterBonus = false;
		// afterBonus takes the previous turn's bonus flag, so the loop ends only once a free pick
		// has been seen and some turn has come after a bonus pick. It is capped at 12 turns.
		for (int n = 0; !(free && afterBonus); n++)
		{
			Assert.True(n < 12);
			afterBonus = bonus;
			int[] values = Spin(true).bonus_match.bonus_selected;
			slot.FinishRoulette();
			EngineLoop.Run(2.5f);
			BonusGame1Manager select = null;
			// Waits until the current select screen exists, its panel shows and every SelectBT
			// collider is enabled, so the touch below is accepted.
			RunUntil(() => (select = GameObject.Find("BounusGameSelectScene")?.GetComponent<BonusGame1Manager>()) != null && select.m_BonusGameSelect.activeSelf && select.m_SelectButton.All(b => b.FindChildGameObject("SelectBT").GetComponent<BoxCollider>().enabled));
			select.SendMessage("TouchEvent_Bonus" + (n % 4 + 1));
			for (int i = 0, other = 1; i < 4; i++)
				Assert.True(select.m_SelectText[i].FindChildGameObject(texts[values[i == n % 4 ? 0 : other++] - 1]).activeSelf);
			EngineLoop.Run(5.5f);
			if (values[0] <= 2)
			{
				free = true;
				// The popup is asked for values[0] * 5 free spins: 5 for a value of 1, 10 for a
				// value of 2.
				Assert.Equal(new object[] { FreeSpinType.StartFreeSpinPopupOpen, values[0] * 5 }, popup.Last());
				double balance = Account.balance;
				SpinPacket next = Spin(false);
				Assert.True(next.current_is_free_spin);
				// A free spin takes no stake: the new balance minus its win equals the balance
				// before the spin.
				Assert.Equal(balance, next.balance - next.win_money_sum);
				// The spin just played uses one, so 10 free spins leave 9.
				Assert.Equal(values[0] * 5 - 1, next.freespin_count);
			}
			else
			{
				bonus = true;
				// AsyncOperation's private level field holds the name of the level being loaded.
				Assert.Equal("SelectBonus", typeof(AsyncOperation).GetField("level", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(loading.LoadingUIRoot.GetComponent<LobbyLoading>().async));
				RunUntil(() => !loading.LoadingUIRoot.activeSelf);
				BonusGame1Manager round = SelectScreen("BonusGame1Manager");
				// SelectBonus's content is built by hand: a BonusGame1Manager select screen under
				// a scene whose first stage is the box game.
				BonusGameController controller = Scene(round, BoxGame().gameObject);
				EngineLoop.Frame();
				RunUntil(() => controller.m_GameRule.transform.GetChild(0).GetComponent<UIButton>().isEnabled);
				// Once the round's scene is up, the earlier select screen has been destroyed.
				Assert.True(select == null);
				Assert.True(controller.m_GameRule.activeSelf);
				round.TouchEvent_Start();
				Assert.True(controller.m_Stage1.activeSelf);
				// The round's request names the box game.
				Assert.Equal(GameServer.BoxGame.ToString(), server.Requests.Last().fields["game_id"]);
			}
		}
	}

	/// A mini game of the stage's own (ShowMeTheMoney, Roll or Die) as its scene holds it.
	T MiniGame<T>(int n) where T : BonusGameBase
	{
		// Sets the line bet the mini game reads before Rig and activation.
		SlotGameController.curBetMoney = 100;
		T game = Make<T>(typeof(T).Name, false);
		Rig(game, n);
		// Activation plus one frame lets the game run its start and send its first request.
		game.gameObject.SetActive(true);
		EngineLoop.Frame();
		return game;
	}

	/// The earned money and balance the round hands back to the slot when collected.
	object[] Collect(BonusGameBase game)
	{
		object[] end = null;
		// The SlotBonusGame event's parameters are what the round hands back.
		EventManager.RegisterListener(EventManager.EVENTTYPE.SlotBonusGame, (type, pars) => end = pars);
		game.SetBackToGame();
		RunUntil(() => end != null);
		EngineLoop.Frame();
		// Collect must destroy the game and show the slot's camera again.
		Assert.True(game == null);
		Assert.True(mainCamera.activeSelf);
		return end;
	}

	/// An inspector field the game keeps protected or private.
	static T F<T>(object o, string name)
	{
		// Walks up the base types, because GetField with NonPublic does not return private fields
		// declared on a base class.
		for (Type t = o.GetType(); ; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (f != null) return (T)f.GetValue(o);
		}
	}

	static string Digits(UILabel[] labels)
	{
		// The labels are reversed, so the last label is the leading digit. For example, texts 0,
		// 0, 0, 5 read as 5000.
		return string.Concat(labels.Reverse().Select(l => l.text));
	}

	[Fact]
	public void ShowMeTheMoneyRollsTheDigitsToTheServersResultAndAHalfWayRoundResumes()
	{
		// The first instance starts a round on the server and is destroyed halfway, as if the
		// player had left.
		var left = MiniGame<BonusGame02Manager>(11);
		RunUntil(() => Account.minigameContents.Count == 1);
		double earned = Account.minigameMoney;
		UnityEngine.Object.Destroy(left.gameObject);
		mainCamera.SetActive(true);
		EngineLoop.Frame();

		var game = MiniGame<BonusGame02Manager>(11);
		var labels = F<UILabel[]>(game, "numbTextLabel");
		var start = F<GameObject>(game, "btn_Start");
		RunUntil(() => start.GetComponent<UIButton>().isEnabled);
		// The resumed instance shows 5000 before its start is touched.
		Assert.Equal("5000", Digits(labels));
		game.clickStartBtn();
		EngineLoop.Run(30f);
		Assert.Equal(earned.ToString(), Digits(labels));
		Assert.True(F<GameObject>(game, "ResultObj").activeSelf);
		Assert.Equal(earned.ToString("N0"), F<UILabel>(game, "money_label").text);
		// Only one play request was made across both instances, so resuming fetched the earlier
		// result rather than playing again.
		Assert.Single(server.Requests, r => r.uri == "/minigame/play");

		double balance = Account.balance;
		// Collect hands back the end state, the earned money and the new balance.
		Assert.Equal(new object[] { BonusGameState.BonusGameEnd, earned, balance + earned }, Collect(game));
	}

	/// The Roll or Die board as its scene holds it: squares 10 apart, the marker tweened between them.
	BonusGame_RollOrDie RollOrDie(out GameObject marker)
	{
		var game = Make<BonusGame_RollOrDie>("RollOrDie", false);
		// Squares sit 10 apart on x, so square k, counted from 1, is at (k - 1) * 10.
		marker = Part(game.gameObject, "player");
		Transform[] squares = F<Transform[]>(game, "playerLocations");
		for (int i = 0; i < 20; i++) (squares[i] = Part(game.gameObject, "Square" + i).transform).localPosition = new Vector3(i * 10, 0, 0);
		// The marker, its tween and the square's money label are private fields, so they are set
		// through reflection.
		FieldInfo[] fields = { typeof(BonusGame_RollOrDie).GetField("player", BindingFlags.NonPublic | BindingFlags.Instance), typeof(BonusGame_RollOrDie).GetField("playerMovePosition", BindingFlags.NonPublic | BindingFlags.Instance), typeof(BonusGame_RollOrDie).GetField("playerLoactionMoneyLabel", BindingFlags.NonPublic | BindingFlags.Instance) };
		fields[0].SetValue(game, marker);
		fields[1].SetValue(game, marker.AddComponent<TweenPosition>());
		// The tween starts disabled and takes 0.4 seconds per move.
		marker.GetComponent<TweenPosition>().duration = 0.4f;
		marker.GetComponent<TweenPosition>().enabled = false;
		fields[2].SetValue(game, Part(Child(game.gameObject, "Location"), "Money").GetComponent<UILabel>());
		// Set before Rig and activation so the board's start reads a bet of 100.
		SlotGameController.curBetMoney = 100;
		Rig(game);
		game.gameObject.SetActive(true);
		EngineLoop.Frame();
		RunUntil(() => F<UIButton>(game, "rollBtn").isEnabled);
		return game;
	}

	[Fact]
	public void RollOrDieMovesTheMarkerByTheDiceShowsTheMultiplierAndCollectsTheEarnedMoney()
	{
		BonusGame_RollOrDie game = RollOrDie(out GameObject marker);
		UIButton roll = F<UIButton>(game, "rollBtn");
		// The board opens with 5 rolls and a first score label of 2.
		Assert.Equal("5", F<UILabel>(game, "curCountLabel").text);
		Assert.Equal("2", F<UILabel[]>(game, "scoreLabel")[0].text);

		int square = 1;
		for (int rolls = 1; rolls <= 2; rolls++)
		{
			game.TouchEvent_RollBtn();
			RunUntil(() => roll.isEnabled);
			var result = (Dictionary<string, object>)((Dictionary<string, object>)Account.minigameContents.Last())["result"];
			var dice = (int[])result["dice"];
			// The marker moves by the two dice and wraps after square 20. For example, from square
			// 18 with 3 and 4: (17 + 7) % 20 + 1 = 5.
			square = (square - 1 + dice[0] + dice[1]) % 20 + 1;
			Assert.Equal(square, (int)result["id"]);
			// The marker's final x must match the square the server reports.
			Assert.Equal((square - 1) * 10f, marker.transform.localPosition.x);
			Assert.Equal((dice[0] + dice[1]).ToString(), F<UILabel>(game, "diceTotalSumLabel").text);
			Assert.Equal("X" + result["score"], F<UILabel>(game, "playerLoactionMoneyLabel").text);
			// Each roll uses one of the 5: 4 rolls remain after the first and 3 after the second.
			Assert.Equal((5 - rolls).ToString(), F<UILabel>(game, "curCountLabel").text);
		}

		double earned = Account.minigameMoney;
		game.TouchEvent_CollectBtn();
		RunUntil(() => F<GameObject>(game, "ResultObj").activeSelf);
		Assert.Equal(earned.ToString("N0"), F<UILabel>(game, "money_label").text);
		double balance = Account.balance;
		Assert.Equal(new object[] { BonusGameState.BonusGameEnd, earned, balance + earned }, Collect(game));
	}

	/// Started from the rules screen's button once the round has come; collect goes back to the slot.
	[Fact]
	public void DressUpStartsFromItsRulesPicksDressShoesBagAndAfterAHitTheHatShowsTheSumAndRatioAndGoesBack()
	{
		// The controller is built by hand. Its rule screen's Start button calls the page's
		// OnClickGameRule, and the dress, shoes, bag and hat stages become stages 1 to 4.
		var controller = Child(new GameObject("03.BonusGame"), "BonusGameController").AddComponent<BonusGameController>();
		controller.ibonusGameID = GameServer.DressUp;
		var page = Child(controller.gameObject, "MiniGamePage4").AddComponent<MiniGamePage4>();
		controller.m_BonusGameScript = page.gameObject;
		controller.m_GameRule = Child(controller.gameObject, "GameRule");
		UIButton start = Part(controller.m_GameRule, "Start").GetComponent<UIButton>();
		start.onClick.Add(new EventDelegate(page, "OnClickGameRule"));
		// Each piece group gets children Mini<Piece>01 to 05.
		var model = Rig(Child(controller.gameObject, "Model").AddComponent<MiniGame4Model>(), 2);
		foreach (string piece in new[] { "Dress", "Shoes", "Bag", "Hat" })
		{
			GameObject group = Child(model.gameObject, piece);
			for (int i = 1; i <= 5; i++) Part(group, "Mini" + piece + i.ToString("D2"));
		}
		page.mModel = model.transform;
		var dress = Child(controller.gameObject, "Dress").AddComponent<MiniGame4SelDress>();
		var shoes = Child(controller.gameObject, "Shoes").AddComponent<MiniGame4SelShoes>();
		var bag = Child(controller.gameObject, "Bag").AddComponent<MiniGame4SelBag>();
		var hat = Child(controller.gameObject, "Hat").AddComponent<MiniGame4SelHat>();
		foreach (MonoBehaviour stage in new MonoBehaviour[] { dress, shoes, bag, hat })
		{
			// mModel is set before Rig, so Rig keeps it instead of giving the stage a part of its
			// own.
			stage.GetType().GetField("mModel").SetValue(stage, model.transform);
			Rig(stage, 5);
		}
		// Both shoe sprites get their own rigged ColorAlphaChange.
		foreach (UISprite sprite in new[] { shoes.mColor, shoes.mMiniSelect }) Rig(sprite.gameObject.AddComponent<ColorAlphaChange>());
		var result = Rig(Child(controller.gameObject, "Result").AddComponent<MiniGame4Result>());
		Part(result.gameObject, "Toggle_share");
		controller.m_Stage1 = dress.gameObject;
		controller.m_Stage2 = shoes.gameObject;
		controller.m_Stage3 = bag.gameObject;
		controller.m_Stage4 = hat.gameObject;
		controller.m_Result = result.gameObject;
		Rig(controller);
		EngineLoop.Frame();
		// The start button stays disabled until the round has come from the server.
		Assert.False(start.isEnabled);
		RunUntil(() => start.isEnabled);
		Assert.True(controller.m_GameRule.activeSelf && !dress.gameObject.activeSelf && dress.mState == 1);

		UICamera.Notify(start.gameObject, "OnClick", null);
		dress.SelectDress(2);
		// The chosen dress's label shows the first value the server sent.
		Assert.Equal(dress.mValue[0].ToString(), dress.mLabel[2].text);
		RunUntil(() => shoes.mState == 3);
		Assert.False(dress.gameObject.activeSelf);
		shoes.SelectShoesBtn01();
		RunUntil(() => bag.mState == 1);
		Assert.True(bag.gameObject.activeSelf);
		bag.SelectBag(0);
		RunUntil(() => hat.mState == 1 || result.gameObject.activeSelf);
		// The hat stage opens only when the bag was a hit; otherwise the result follows the bag.
		Assert.Equal(bag.mHit, hat.gameObject.activeSelf);
		if (bag.mHit)
		{
			hat.SelectHat(4);
			RunUntil(() => result.gameObject.activeSelf);
		}

		Assert.True(result.gameObject.activeSelf);
		// The hat's value and bonus count only after a hit.
		double sum = dress.mValue[0] + shoes.mValue[0] + bag.mValue[0] + (bag.mHit ? hat.mValue[0] + hat.mBonusValue : 0);
		Assert.Equal(sum.ToString(), model.mValueImageNum.GetComponent<UILabel>().text);
		double earned = Account.minigameMoney;
		Assert.Equal(earned.ToString(), result.mTotImageNum.GetComponent<UILabel>().text);
		// The text shows sum, ratio and earned money. For example, a sum of 40 with 200 earned
		// reads 40 X 5 =  200.
		Assert.Equal(sum + " X " + earned / sum + " =  " + earned, result.mCalcText.text);

		double balance = Account.balance + earned;
		page.OnClickBackToGame();
		EngineLoop.Frame();
		Assert.True(mainCamera.activeSelf);
		Assert.True(controller == null);
		RunUntil(() => slot.mMyCoins == balance);
		Assert.Equal("6", server.Requests.Last().fields["game_id"]);
	}

	[Fact]
	public void BonusBoxGrowsThenRevealsItsPrizeWhenTouched()
	{
		// The shake camera sits on an anchor with its shake animation; the box button's message
		// calls BoxClick on the box.
		var shake = Make<ShakeCamera>("Anchor");
		shake.gameObject.AddComponent<UIAnchor>();
		shake.mAni = MakeAnimation(shake.gameObject, "aniSceneShake");
		MiniBonusBox box = Rig(Make<MiniBonusBox>("MiniBonusBox"));
		var message = box.mBoxButton.AddComponent<UIButtonMessage>();
		message.target = box.gameObject;
		message.functionName = "BoxClick";
		EngineLoop.Frame();
		// The box grows for a second, then its button must be shown and enabled with no shake and
		// no prize label.
		box.MiniBonusBoxInit(2500);
		EngineLoop.Run(1f);
		Assert.True(box.mBoxButton.activeSelf);
		Assert.True(box.mBoxButton.GetComponent<UIButton>().isEnabled);
		Assert.False(shake.mbShake);
		Assert.False(box.mLabelPos.gameObject.activeSelf);

		UICamera.Notify(box.mBoxButton, "OnClick", null);
		Assert.True(box.mBoxAni1.isPlaying);
		// Both box animations are stopped so the next frame reveals the prize without waiting for
		// them.
		box.mBoxAni1.Stop();
		box.mBoxAni2.Stop();
		EngineLoop.Frame();
		Assert.True(box.mLabelPos.gameObject.activeSelf);
		Assert.Equal("2500", box.mLabelPos.GetComponent<UILabel>().text);
		Assert.False(box.mBoxButton.activeSelf);
		// The reveal counts as complete only after about 3 more seconds.
		Assert.False(box.GetAniComplete());
		EngineLoop.Run(3.1f);
		Assert.True(box.GetAniComplete());
	}

	/// The slot's win of 500 is staked: black wins (forced by the client's cheat flag) and doubles it;
	/// then either collect takes 1,000 back to the slot, or red is played until it loses and 0 is collected.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void DoubleUpShowsTheJackpotAndHistoryThenWinsDoublesOrLosesAndCollects(bool collectTheWin)
	{
		// The win staked, and two history entries on the account.
		Account.doubleUpMoney = 500;
		Account.doubleUpHistory.AddRange(new[] { 1, 2 });
		var sound = Make<DoubleUpSoundController>("DoubleUpSound", false);
		foreach (string clip in new[] { "BGM", "Win", "Lose" }) Child(sound.gameObject, clip).AddComponent<AudioSource>();
		sound.gameObject.SetActive(true);
		Make<Slot_SoundController>("SlotSound");
		var manager = Make<DoubleUpGameManager>("DoubleUpGameManager", false);
		var game = Make<DoubleUpGame1>("DoubleUpGame1", false);
		game.gameObject.AddComponent<MainFadeInOut>();
		manager.m_GameScript = game.gameObject;
		// History slots, play cards and win cards are preset to 15, 3 and 15; the rest of the
		// arrays are rigged two long.
		manager.m_HistoryKind = 3;
		manager.m_Histroy = new GameObject[15];
		game.m_PlayCard = new GameObject[3];
		game.m_WinCard = new GameObject[15];
		Rig(manager, 2);
		Rig(game, 2);
		manager.gameObject.SetActive(true);
		game.gameObject.SetActive(true);
		RunUntil(() => manager.m_NowGetMoney == 500);
		Assert.Equal(server.DoubleUpJackpot, manager.m_Jackpot.GetComponent<NewDigitalNumber>().nDigitalNumber);
		// The win display shows what a win would pay, twice the 500 staked.
		Assert.Equal(1000, manager.m_WinMoney.GetComponent<NewDigitalNumber>().nDigitalNumber);
		// With history 1 and 2 on the account, slots 1 and 5 are the active ones.
		Assert.Equal(new[] { 1, 5 }, Enumerable.Range(0, 15).Where(i => manager.m_Histroy[i].activeSelf));
		Assert.True(sound.m_AudioDic["BGM"].isPlaying);

		// The cheat flag forces this black pick to win.
		manager.TouchEvent_CheatWin();
		game.TouchEvent_Black();
		RunUntil(() => manager.m_NowGetMoney == 1000);
		// The request carries double_up as the string True.
		Assert.Equal("True", server.Requests.Last().fields["double_up"]);
		EngineLoop.Run(4f);
		Assert.True(game.m_WinCard[1].activeSelf);
		Assert.Equal(2000, manager.m_WinMoney.GetComponent<NewDigitalNumber>().nDigitalNumber);
		Assert.Equal(100500, slot.mMyCoins);

		// With the cheat flag off, red is played until the manager ends the round, at most 20
		// times.
		NetWork.Instance.bCheatDoubleupWin = false;
		for (int n = 0; !collectTheWin && !manager.m_bEnd; n++)
		{
			Assert.True(n < 20);
			game.TouchEvent_Red();
			EngineLoop.Run(8f);
			// The short sleep gives the server time to answer before the next frames run.
			System.Threading.Thread.Sleep(50);
			EngineLoop.Run(1f);
		}
		if (collectTheWin) game.TouchEvent_Collect();
		Assert.True(manager.m_bEnd);
		EngineLoop.Frame();
		// A collected win hands 1,000 back to the slot; a loss hands back 0.
		Assert.Equal(collectTheWin ? 1000 : 0, slot.m_DoubleUpCoin);
		Assert.Equal(1, slot.GetComponent<SlotRecorder>().mainGame);
	}

	[Fact]
	public void RollOrDieResumesAHalfWayBoardAndEndsAfterTheLastRoll()
	{
		// One roll on the first board, then it is destroyed, as if the player had left.
		BonusGame_RollOrDie left = RollOrDie(out GameObject marker);
		left.TouchEvent_RollBtn();
		RunUntil(() => F<UIButton>(left, "rollBtn").isEnabled);
		int square = Account.minigamePosition;
		UnityEngine.Object.Destroy(left.gameObject);
		mainCamera.SetActive(true);
		EngineLoop.Frame();

		BonusGame_RollOrDie game = RollOrDie(out marker);
		// The resumed board has 4 rolls left and its collect enabled, with the marker on the
		// square the server recorded.
		Assert.Equal("4", F<UILabel>(game, "curCountLabel").text);
		Assert.True(F<UIButton>(game, "collectBtn").isEnabled);
		Assert.Equal((square - 1) * 10f, marker.transform.localPosition.x);
		for (int rolls = 0; rolls < 4; rolls++)
		{
			game.TouchEvent_RollBtn();
			// Waits for either the next roll to be allowed or the result to show after the last
			// roll.
			RunUntil(() => F<UIButton>(game, "rollBtn").isEnabled || F<GameObject>(game, "ResultObj").activeSelf);
		}
		Assert.True(F<GameObject>(game, "ResultObj").activeSelf);
		Assert.Equal(Account.minigameMoney.ToString("N0"), F<UILabel>(game, "money_label").text);
		// Ending after the last roll shows the result without a collect request.
		Assert.DoesNotContain(server.Requests, r => r.uri == "/minigame/collect");
	}

	/// Locked while the store is asked; the purchase asks the retry, which starts a new round of the
	/// game with its stake (the line bet) taken and unlocks retry and back.
	[Fact]
	public void PaidReplayStaysLockedUntilThePurchaseThenPlaysANewRoundWithItsStakeTaken()
	{
		// In the China stage the start hides the stage's own start object, which the replay's start finds hidden.
		SlotGameController.currentStageName = SlotStageName.China;
		GameObject chinaStart = Child(Child(new GameObject("03.BonusGame"), "BonusGame11111"), "BonusGameStart");
		BonusGame_RollOrDie game = RollOrDie(out GameObject marker);
		// Starting the board has hidden the China stage's own start object.
		Assert.False(chinaStart.activeSelf);
		game.TouchEvent_CollectBtn();
		RunUntil(() => F<GameObject>(game, "ResultObj").activeSelf);
		// The restart goes to the store first, so neither retry nor buy reaches the server while
		// the purchase is pending.
		game.OnRestart(new BonusGamePrize());
		RunUntil(() => CashStoreScripts.Instance.onRequest);
		EngineLoop.Run(2f);
		Assert.Equal("majestar_bonus_replay_package1", CashStoreScripts.Instance.buyID);
		Assert.False(F<UIButton>(game, "btnRetry").isEnabled);
		Assert.False(F<UIButton>(game, "btnBack").isEnabled);
		Assert.True(F<GameObject>(game, "ResultObj").activeSelf);
		Assert.DoesNotContain(server.Requests, r => r.uri == "/minigame/retry" || r.uri == "/store/buy");

		// The top view gets its social level sprites 00 to 06 and its effect, and the common
		// manager holds it.
		var top = Make<CommonTopView>("Comm_Top", false);
		GameObject social = Child(top.gameObject, "Button_socialLevel");
		for (int i = 0; i <= 6; i++) Child(social, "Sprite_vip_level0" + i);
		Child(social, "effect_up");
		Make<CommonManager>("CommonManager").m_TopView = top;
		double balance = Account.balance;
		// The purchase event is raised directly, as the store library would raise it after a
		// purchase.
		Soomla.Store.StoreEvents.OnMarketPurchase(new Soomla.Store.PurchasableVirtualItem(), "token-1", new Dictionary<string, string> { { "originalJson", "{}" } }, "");
		RunUntil(() => F<UIButton>(game, "btnRetry").isEnabled && F<UIButton>(game, "btnBack").isEnabled);
		// The retry names game 3, and the stake taken is the bet of 100 set by RollOrDie.
		Assert.Equal("3", server.Requests.Single(r => r.uri == "/minigame/retry").fields["game_id"]);
		Assert.Equal(balance - 100, Account.balance);
		RunUntil(() => F<UIButton>(game, "rollBtn").isEnabled);
		Assert.False(F<GameObject>(game, "ResultObj").activeSelf);
		// The new round starts again with 5 rolls.
		Assert.Equal("5", F<UILabel>(game, "curCountLabel").text);
		// The stage name is static and the constructor does not reset it, so it is set back for
		// the tests that follow.
		SlotGameController.currentStageName = SlotStageName.Lasvegas;
	}
}
