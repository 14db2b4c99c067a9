using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// The blackjack table scene: seats, dealer, table UI, socket manager and virtual server, played
/// offline from a scripted list or online through the socket client and the table stand-in.
public class BlackjackTests : EngineTest, IDisposable
{
	const string TableAddress = "http://127.0.0.1:5004";
	readonly GameServer server = new GameServer(5);
	/// <summary>
	/// Stays null unless Online runs; Dispose checks for that.
	/// </summary>
	BlackjackTableServer table;
	BlackjackUiController ui;
	BlackjackSocketManager socket;
	BlackjackUserData seat;
	BlackjackUserData dealer;

	public BlackjackTests()
	{
		// These statics survive from test to test, so each is reset before any scene object is
		// made.
		GlobalVariables.SID = "";
		GlobalVariables.IsLogin = false;
		GlobalVariables.userLoginID = "";
		GlobalVariables.loginPacket = new LoginPacket();
		GlobalVariables.curBlackJackBetGroup = Baccarat.BlackjackBetGroup.Green;
		// Table 1001 with bets 100 to 1000; the online round expects its labels to read 1001, 100
		// and 1K.
		GlobalVariables.SelectedTableID = 1001;
		GlobalVariables.CurMinBet = 100;
		GlobalVariables.CurMaxBet = 1000;
		// Rebet amounts are static too, so a rebet from an earlier test is cleared.
		BlackjackGameController.RebetChip = BlackjackGameController.RebetJackpotChip = 0;
		Make<ServerAddress>("ServerAddress").Address = server.Address;
		Make<EventManager>("EventManager");
		Make<PrefabManager>("PrefabManager").btdtabletext = Resources.Load("btdtabletext") as TextAsset;
		TableManager.Instance.LoadTables();
	}

	public void Dispose()
	{
		if (table != null) table.Dispose();
		server.Dispose();
	}

	static GameObject Child(GameObject parent, string name, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		// Children made inactive stay hidden, and their components don't start up until something
		// activates them.
		go.SetActive(active);
		return go;
	}

	static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	static void Set(object o, string field, object value)
	{
		// GetField returns null for a name the type lacks, so a wrong field name ends in a
		// NullReferenceException here; private fields are reached through NonPublic.
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
	}

	/// The inspector's part: each unset object field of c (and of its serialized classes) gets a
	/// child object named after it, holding the component the field's type names.
	static void Fill(Component c, object o = null)
	{
		// Nested calls pass a serialized object as o while new children still go under c's
		// GameObject.
		o = o ?? c;
		foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			// Fields set already, as by Set before Fill, are kept.
			if (f.GetValue(o) != null) continue;
			if (f.FieldType == typeof(GameObject))
				f.SetValue(o, Child(c.gameObject, f.Name, false));
			else if (typeof(Component).IsAssignableFrom(f.FieldType))
				f.SetValue(o, Child(c.gameObject, f.Name).AddComponent(f.FieldType));
			else if (f.FieldType.IsNested && f.FieldType.IsSerializable || f.FieldType == typeof(BetMoneyData))
			{
				// Nested serializable classes and BetMoneyData get a new instance, filled
				// recursively so their own references are set.
				f.SetValue(o, Activator.CreateInstance(f.FieldType));
				Fill(c, f.GetValue(o));
			}
		}
	}

	static void Cards(GameObject hand)
	{
		// Card01 to Card06, all hidden until a card is dealt into them.
		for (int i = 1; i <= 6; i++) Add<UISprite>(hand, "Card0" + i).gameObject.SetActive(false);
	}

	static UILabel Info(GameObject info)
	{
		UILabel label = Add<UILabel>(info, "Label_num");
		// Every result state starts hidden; the jackpot state also holds the Label_gold label.
		foreach (string state in new[] { "state_Bust", "state_BlackJack", "state_Win", "state_Lose", "state_Push", "state_Jackpot" })
			Child(info, state, false);
		Add<UILabel>(info.FindChildGameObject("state_Jackpot"), "Label_gold");
		return label;
	}

	static BlackjackUserData Seat(GameObject root, int index)
	{
		// Index 0 is the dealer and any other index a player seat, named Seat1 and so on.
		GameObject go = Child(root, index == 0 ? "Dealer" : "Seat" + index);
		var d = new BlackjackUserData { index = index };
		d.user = go.AddComponent<BlackjackUser>();
		d.user.dealerData = d;
		d.gameInfo = Add<BlackjackGameInfo>(go, "GameInfo");
		d.cardPlayer = Add<BlackjackCardPlayer>(go, "CardPlayer");
		d.user.UICard = Child(go, "UICard", false);
		MakeAnimation(d.user.UICard, "card_devide_dealer");
		// The dealer has one info panel and a single row of six cards, with no split layout or
		// chips.
		if (index == 0)
		{
			d.user.isDealer = true;
			d.user.userid = "dealer";
			Info(d.gameInfo.gameObject);
			Cards(d.cardPlayer.gameObject);
			MakeAnimation(d.cardPlayer.gameObject, "ani_CardDealer_view");
			return d;
		}
		// A player seat has front and back info panels for split hands, set before Fill so Fill
		// leaves them alone.
		Set(d.gameInfo, "labelFrontCardNum", Info(Child(d.gameInfo.gameObject, "GameInfo_front")));
		Set(d.gameInfo, "labelBackCardNum", Info(Child(d.gameInfo.gameObject, "GameInfo_back")));
		MakeAnimation(d.gameInfo.gameObject, "ani_gameInfo_split00", "ani_gameInfo_split01");
		Fill(d.gameInfo);
		// Card paths used by Sprite: normal/CardNN for one hand, split/split_front and
		// split/split_back after a split.
		Cards(Child(d.cardPlayer.gameObject, "normal"));
		GameObject split = Child(d.cardPlayer.gameObject, "split");
		MakeAnimation(split, "ani_Card_split01");
		Cards(Child(split, "split_front"));
		Cards(Child(split, "split_back"));
		d.user.PlayerInfo = d.playerInfo = Add<BlackjackPlayerInfo>(go, "PlayerInfo");
		Set(d.playerInfo, "listToggleRoyal", Enumerable.Range(0, 4).Select(i => Add<UIToggle>(go, "Royal" + i)).ToList());
		Fill(d.playerInfo);
		d.user.UserChip = d.userChip = Add<BlackjackUserChipController>(go, "UserChip");
		d.user.BetMoney = d.betMoney = Add<BlackjackBetMoney>(go, "BetMoney");
		MakeAnimation(d.betMoney.gameObject, "ani_betMoney_split00");
		Fill(d.betMoney);
		d.user.GameInfo = d.gameInfo;
		d.userInsurance = Add<BlackjackUserInsurance>(go, "Insurance");
		d.btnBet = Add<UIButton>(go, "Button_Bet");
		d.btnJackpotBet = Add<UIButton>(go, "Button_JackpotBet");
		// A plain GameObject; SendSit takes it to pick the seat.
		d.btnSit = Child(go, "Button_Sit_" + index);
		return d;
	}

	/// The table scene as it holds its objects; offline replays the list through the virtual server.
	void Table(bool offline, params TestSocket[] list)
	{
		GameObject root = new GameObject("BlackjackTable");
		// Everything below is wired while inactive and started together at the end.
		root.SetActive(false);
		socket = Add<BlackjackSocketManager>(root, "SocketManager");
		socket.connect_virtual_server = offline;
		// The list is given online as well, where it is empty.
		Add<BlackjackVirtualServer>(root, "VirtualServer").socket_list = list.ToList();
		var game = Add<BlackjackGameController>(root, "GameController");
		// One player seat at index 1 and the dealer; only the seat goes into listUserData.
		seat = Seat(root, 1);
		dealer = Seat(root, 0);
		game.listUserData.Add(seat);
		game.dealer = dealer.user;
		game.labelJackpot = Add<UILabel>(root, "Jackpot");
		ui = Add<BlackjackUiController>(root, "UiController");
		GameObject gameUi = Child(root, "BettingGameUi");
		foreach (string b in new[] { "Stand", "Hit", "Split", "X2Double" })
			Set(ui, "btn" + (b == "X2Double" ? "Double" : b) + "Card", Add<UIButton>(gameUi, "Button_" + b));
		Set(ui, "bettingGameUi", gameUi);
		var chips = new List<BlackjackChip>();
		for (int i = 0; i < 5; i++)
		{
			chips.Add(Add<BlackjackChip>(root, "Chip" + i));
			Fill(chips[i]);
		}
		Set(ui, "listChipSelect", chips);
		Set(ui, "listTableColorSprite", new List<Sprite> { new Sprite(), new Sprite(), new Sprite() });
		Fill(ui);
		Fill(Add<TextMessageController>(root, "TextMessage"));
		root.SetActive(true);
	}

	void Login()
	{
		Make<UserInfo>("UserInfo");
		// Login is chained to a status request that fills UserInfo; the next line waits for its
		// userid.
		DBManager.Instance.SendLogin<DataBase>(none => DBManager.Instance.Status(info => GameInfoManager.Instance.UserInfo = info));
		RunUntil(() => GameInfoManager.Instance.UserInfo.userid != null);
	}

	static GameObject Loading()
	{
		var loading = Make<LoadingUIController>("LoadingUI");
		// Starts inactive; tests read its activeSelf to see whether loading is on screen.
		loading.LoadingUIRoot = Child(loading.gameObject, "Root", false);
		loading.LoadingUIRoot.AddComponent<LobbyLoading>().ProgressBar = Add<UISlider>(loading.LoadingUIRoot, "ProgressBar");
		return loading.LoadingUIRoot;
	}

	/// Logs in as the login scene does, with the table stand-in at the login packet's blackjack_ip.
	void Online(int seed)
	{
		// Must be set before Login, since the login packet carries the table address.
		server.BlackjackAddress = TableAddress;
		table = new BlackjackTableServer(TableAddress, server, seed);
		Login();
		Table(false);
		RunUntil(() => table.Sent.Any(s => s.StartsWith("betStart")));
	}

	static string Text(GameObject go, string path)
	{
		return go.FindChildGameObject(path).GetComponent<UILabel>().text;
	}

	static T Get<T>(object o, string field)
	{
		// Reads a field by reflection; the cast throws if the field holds another type.
		return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
	}

	bool Enabled(string button)
	{
		return Get<GameObject>(ui, "bettingGameUi").FindChildGameObject(button).GetComponent<UIButton>().isEnabled;
	}

	/// Deals with the cheat key pressed, and waits for the user's turn.
	void Deal(KeyCode cheat, System.Action deal)
	{
		// The key is put down before a frame runs, so that frame reads the cheat before the deal
		// request goes out.
		Input.keysDown.Add(cheat);
		EngineLoop.Frame();
		deal();
	}

	void EndRound()
	{
		// Waits for the round to end, checks the money label against the server's balance in N0
		// form, then waits until the seat can bet again with its front hand cleared.
		RunUntil(() => !BlackjackGameController.IsPlaying);
		Assert.Equal(server.Find(GlobalVariables.userLoginID).balance.ToString("N0"), Text(seat.playerInfo.gameObject, "labelMoney"));
		RunUntil(() => seat.btnBet.isEnabled && seat.user.cards_front.Count == 0);
	}

	string Sprite(BlackjackUserData d, string card)
	{
		GameObject go = d.cardPlayer.gameObject.FindChildGameObject(card);
		// A hidden card slot gives null, so tests can compare hidden slots directly.
		return go.activeSelf ? go.GetComponent<UISprite>().spriteName : null;
	}

	/// The cards the table stand-in dealt to userid, as (number, type).
	List<int[]> Dealt(string userid)
	{
		// Substring(5) removes the "card " prefix; each pair is [cardNum, cardType], while sprites
		// are named Card_type_num, so cardNum 1 with cardType 2 shows as Card_2_1.
		return table.Sent.Where(s => s.StartsWith("card ")).Select(s => LitJson.JsonMapper.ToObject<Socket_Card>(s.Substring(5)))
			.Where(c => c.userid == userid).Select(c => new[] { c.card.cardNum, c.card.cardType }).ToList();
	}

	void Sit()
	{
		ui.SendSit(seat.btnSit);
		// Waits for the server's answer to seat the user and show the player info.
		RunUntil(() => seat.isSit && seat.playerInfo.gameObject.activeSelf);
	}

	[Fact]
	public void AnOfflineRoundReplaysTheVirtualServersList()
	{
		string me = "{\"userid\":\"testtest11\",\"tablenum\":1009,";
		Table(true,
			new TestSocket { name = "enterRoom", data = "" },
			new TestSocket { name = "sit", data = me + "\"pos\":1,\"balance\":100000,\"name\":\"tester\",\"level\":3}", stop = true },
			new TestSocket { name = "betStart", data = "", delay = 1f },
			new TestSocket { name = "betStop", data = "" },
			new TestSocket { name = "card", data = me + "\"card\":{\"cardNum\":1,\"cardType\":2}}", delay = 0.5f },
			new TestSocket { name = "card", data = "{\"userid\":\"dealer\",\"card\":{\"cardNum\":9,\"cardType\":1}}", delay = 0.5f },
			new TestSocket { name = "card", data = me + "\"card\":{\"cardNum\":6,\"cardType\":3}}", stop = true },
			new TestSocket { name = "card", data = "{\"userid\":\"dealer\",\"card\":{\"cardNum\":12,\"cardType\":4}}", delay = 0.5f },
			new TestSocket { name = "result", data = "{\"result\":[" + me + "\"combo\":1,\"balance\":100500,\"result\":[{\"result\":2,\"reward\":1000}]}]}" });
		ui.SendSit(seat.btnSit);
		RunUntil(() => seat.isSit);
		Assert.Equal("tester", Text(seat.playerInfo.gameObject, "labelId"));
		Assert.Equal("100,000", Text(seat.playerInfo.gameObject, "labelMoney"));

		// Entry 2 of the list is betStart, so betting is open once it has passed.
		RunUntil(() => BlackjackVirtualServer.Instance.socket_list[2].passed);
		ui.SendBet();
		ui.SendDeal();
		Assert.Equal("500", seat.betMoney.betMoney.labelBet.text);
		Assert.Equal("99,500", Text(seat.playerInfo.gameObject, "labelMoney"));

		RunUntil(() => seat.user.cards_front.Count == 2);
		Assert.Equal("Card_2_1", Sprite(seat, "normal/Card01"));
		Assert.Equal("Card_3_6", Sprite(seat, "normal/Card02"));
		// An ace (1) and a 6 show both totals, 7 and 17, since the ace counts as 1 or 11.
		Assert.Equal("7/17", Text(seat.gameInfo.gameObject, "GameInfo_front/Label_num"));
		Assert.Equal("9", Text(dealer.gameInfo.gameObject, "Label_num"));

		ui.SendCardStand();
		RunUntil(() => !BlackjackGameController.IsPlaying);
		// The dealer's 9 and 12 give 19, a 12 counting as 10.
		Assert.Equal("19", Text(dealer.gameInfo.gameObject, "Label_num"));
		Assert.Equal("Card_4_12", Sprite(dealer, "Card02"));
		Assert.True(seat.gameInfo.gameObject.FindChildGameObject("GameInfo_front/state_Win").activeSelf);
		// The result's balance of 100500 replaces the money shown.
		Assert.Equal("100,500", Text(seat.playerInfo.gameObject, "labelMoney"));
	}

	[Fact]
	public void OfflineTheListsUserTurnEnablesTheActionButtons()
	{
		string me = "{\"userid\":\"testtest11\",\"tablenum\":1009,";
		Table(true,
			new TestSocket { name = "sit", data = me + "\"pos\":1,\"balance\":100000,\"name\":\"tester\"}", stop = true },
			new TestSocket { name = "betStop", data = "" },
			new TestSocket { name = "card", data = me + "\"card\":{\"cardNum\":5,\"cardType\":2}}" },
			new TestSocket { name = "card", data = me + "\"card\":{\"cardNum\":6,\"cardType\":3}}", delay = 0.5f },
			new TestSocket { name = "userTurn", data = "", stop = true },
			new TestSocket { name = "card", data = "{\"userid\":\"dealer\",\"card\":{\"cardNum\":9,\"cardType\":1}}" });
		// Entry 4 is userTurn, after the two cards 5 and 6.
		RunUntil(() => BlackjackVirtualServer.Instance.socket_list[4].passed);
		// With 5 and 6, not a pair, split stays disabled while stand, hit and double are enabled.
		Assert.Equal(new[] { true, true, true, false }, new[] { "Button_Stand", "Button_Hit", "Button_X2Double", "Button_Split" }.Select(Enabled));
		ui.SendCardStand();
		RunUntil(() => dealer.user.cards_front.Count == 1);
	}

	[Fact]
	public void AnOnlineRoundGoesThroughTheSocketClientAndTheTableStandIn()
	{
		Online(1);
		// The max bet of 1000 is shown in short form as 1K.
		Assert.Equal(new[] { "1001", "100", "1K" }, new[] { "labelTableNum", "labelMinBet", "labelMaxBet" }.Select(l => Get<UILabel>(ui, l).text));
		Sit();
		string me = GlobalVariables.userLoginID;
		Assert.Equal("100,000", Text(seat.playerInfo.gameObject, "labelMoney"));

		ui.SendBet();
		Assert.Equal("100", seat.betMoney.betMoney.labelBet.text);
		Assert.Equal("99,900", Text(seat.playerInfo.gameObject, "labelMoney"));
		ui.SendDeal();
		RunUntil(() => seat.user.cards_front.Count == 2 && Enabled("Button_Stand"));
		List<int[]> cards = Dealt(me);
		Assert.Equal("Card_" + cards[0][1] + "_" + cards[0][0], Sprite(seat, "normal/Card01"));
		Assert.Equal("Card_" + cards[1][1] + "_" + cards[1][0], Sprite(seat, "normal/Card02"));
		// EndsWith because a soft hand shows two totals, as 7/17 ends with 17.
		Assert.EndsWith(BlackjackTableServer.Total(cards).ToString(), Text(seat.gameInfo.gameObject, "GameInfo_front/Label_num"));

		ui.SendCardStand();
		RunUntil(() => !BlackjackGameController.IsPlaying);
		Assert.Equal(BlackjackTableServer.Total(Dealt("dealer")).ToString(), Text(dealer.gameInfo.gameObject, "Label_num"));
		Assert.Equal(server.Find(me).balance.ToString("N0"), Text(seat.playerInfo.gameObject, "labelMoney"));
		Assert.Contains(new[] { "state_Win", "state_Lose", "state_Push" }, s => seat.gameInfo.gameObject.FindChildGameObject("GameInfo_front/" + s).activeSelf);
	}

	[Fact]
	public void TheTablesButtonsSitBetStandAndPlayTheHands()
	{
		Online(90);
		Sit();
		Assert.False(Get<GameObject>(ui, "sitButton").activeSelf);
		BlackjackChip[] chips = Get<List<BlackjackChip>>(ui, "listChipSelect").ToArray();
		UILabel message = TextMessageController.Instance.labelMessage;

		// The largest chip goes over the 1000 table maximum, so message 3 shows and nothing is
		// bet.
		ui.SelectChip(chips[4]);
		ui.SendBet();
		Assert.Equal(TableManager.Instance.TableMessage.Datas[3].Text_USA, message.text);
		Assert.Equal(0, seat.userChip.beted_chip);
		GlobalVariables.CurMaxBet = 1000000;
		// With the maximum raised, eleven bets stop at 100000, the seat's whole balance.
		for (int i = 0; i < 11; i++) ui.SendBet();
		Assert.Equal(100000, seat.userChip.beted_chip);
		ui.SendBetClear();
		// The maximum is restored and the clear has returned the full 100,000.
		GlobalVariables.CurMaxBet = 1000;
		Assert.Equal("100,000", Text(seat.playerInfo.gameObject, "labelMoney"));
		ui.SelectChip(chips[0]);
		ui.SendBet();
		ui.SendBetForJackpot();
		ui.SendBetForJackpot();
		// The second jackpot click adds nothing: 100000 less the 100 bet and the 100 jackpot stake
		// leaves 99,800.
		Assert.Equal("100", seat.betMoney.jackpotMoney.labelBet.text);
		Assert.Equal("99,800", Text(seat.playerInfo.gameObject, "labelMoney"));

		ui.SendStand();
		// Standing up frees the seat and brings the sit button back.
		RunUntil(() => !seat.isSit);
		Assert.True(Get<GameObject>(ui, "sitButton").activeSelf);
		Sit();
		ui.SendBet();
		double before = server.Find(GlobalVariables.userLoginID).balance;
		Deal(KeyCode.Q, ui.SendDeal);
		RunUntil(() => seat.user.cards_front.Count == 2 && Enabled("Button_Stand"));
		// With Q held, the two first cards allow both split and double.
		Assert.True(Enabled("Button_Split") && Enabled("Button_X2Double"));
		ui.SendStand();
		// A stand-up request during a hand leaves the seat taken.
		Assert.True(seat.isSit);

		ui.SendCardSplit();
		RunUntil(() => seat.user.gameMode == BlackjackUser.GameMode.split && Enabled("Button_Stand"));
		// The split takes a second stake of 100, and the back hand starts with one card.
		Assert.Equal(100, seat.userChip.beted_split);
		Assert.Single(seat.user.cards_back);
		List<string> faces = Dealt(GlobalVariables.userLoginID).Select(c => "Card_" + c[1] + "_" + c[0]).ToList();
		// After the split the normal slots are hidden; dealt card 0 and card 2 form the front hand
		// and card 1 the back.
		Assert.Equal(new[] { null, null, faces[0], faces[2], faces[1] }, new[] { "normal/Card01", "normal/Card02", "split/split_front/Card01", "split/split_front/Card02", "split/split_back/Card01" }.Select(c => Sprite(seat, c)));
		ui.SendCardStand();
		RunUntil(() => seat.user.splitMode == BlackjackUser.SplitMode.back && seat.user.cards_back.Count == 2 && Enabled("Button_Stand"));
		ui.SendCardDouble();
		// Doubling the back hand adds 100, so the back hand stakes 200.
		RunUntil(() => seat.userChip.beted_double == 100 && !BlackjackGameController.IsPlaying);
		bool On(string state) => seat.gameInfo.gameObject.FindChildGameObject(state).activeSelf;
		// A win returns twice the stake, a push the stake itself and a loss nothing.
		double Paid(string hand, int stake) => stake * (On(hand + "/state_Win") ? 2 : On(hand + "/state_Push") ? 1 : 0);
		// The round cost 300 (bet, split and double); with both hands winning the label would read
		// before - 300 + 200 + 400.
		Assert.Equal((before - 300 + Paid("GameInfo_front", 100) + Paid("GameInfo_back", 200)).ToString("N0"), Text(seat.playerInfo.gameObject, "labelMoney"));
		EndRound();

		before = server.Find(GlobalVariables.userLoginID).balance;
		// Rebet with W held replays the last 100 bet.
		Deal(KeyCode.W, ui.SendRebet);
		GameObject popup = Get<GameObject>(ui, "insurancePopup");
		RunUntil(() => popup.activeSelf);
		Assert.Equal(100, seat.userChip.beted_chip);
		ui.SendInsuranceOk();
		Assert.False(popup.activeSelf);
		// Insurance takes half the 100 bet, 50.
		RunUntil(() => seat.userChip.beted_insurance == 50 && Enabled("Button_Hit"));
		ui.SendCardHit();
		// After the hit, either stand is offered again or the round has ended, as on a bust.
		RunUntil(() => seat.user.cards_front.Count == 3 && (Enabled("Button_Stand") || !BlackjackGameController.IsPlaying));
		if (Enabled("Button_Stand")) ui.SendCardStand();
		EndRound();
		// The dealer's blackjack takes the hand and the jackpot bet; the insurance pays 2 to 1.
		Assert.Equal((before - 100).ToString("N0"), Text(seat.playerInfo.gameObject, "labelMoney"));
	}

	[Fact]
	public void EachRoundStartsWithAnEmptyDealerHandWhoseHiddenCardShowsItsBack()
	{
		Online(7);
		// Every dealer slot shows the card back at first, so the hidden card must keep that
		// sprite.
		foreach (Transform card in dealer.cardPlayer.transform) card.GetComponent<UISprite>().spriteName = "Card_back";
		Sit();
		for (int round = 0; round < 4; round++)
		{
			int before = Dealt("dealer").Count;
			ui.SendBet();
			ui.SendDeal();
			RunUntil(() => Enabled("Button_Stand") && Sprite(dealer, "Card02") != null);
			// The first dealer card dealt this round, which must face up in Card01.
			int[] up = Dealt("dealer")[before];
			// Card02 stays face down and Card03 hidden until the user stands.
			Assert.Equal(new[] { "Card_" + up[1] + "_" + up[0], "Card_back", null }, new[] { "Card01", "Card02", "Card03" }.Select(c => Sprite(dealer, c)));
			ui.SendCardStand();
			RunUntil(() => !BlackjackGameController.IsPlaying);
			List<int[]> cards = Dealt("dealer").Skip(before).ToList();
			// Once the round ends every dealer card shows its face in its own slot, in the order
			// dealt.
			Assert.Equal(cards.Select(c => "Card_" + c[1] + "_" + c[0]), cards.Select((c, i) => Sprite(dealer, "Card0" + (i + 1))));
			EndRound();
		}
	}

	[Fact]
	public void ASecondRoundDealsItsCardsAtTheFirstRoundsPlaces()
	{
		Online(7);
		UISprite[] cards = dealer.cardPlayer.gameObject.GetComponentsInChildren<UISprite>(true).Concat(seat.cardPlayer.gameObject.GetComponentsInChildren<UISprite>(true)).ToArray();
		foreach (UISprite card in cards)
		{
			card.spriteName = "Card_back";
			// name[5] is the slot digit: Card01 gives x 0, Card02 x 40, Card03 x 80.
			card.transform.localPosition = new Vector3(40 * (card.name[5] - '1'), 0, 0);
		}
		Sit();
		for (int round = 0; round < 2; round++)
		{
			ui.SendBet();
			ui.SendDeal();
			RunUntil(() => Enabled("Button_Stand") && Sprite(dealer, "Card02") != null);
			// Two seat cards and two dealer cards are visible.
			Assert.Equal(4, cards.Count(c => c.gameObject.activeInHierarchy));
			foreach (UISprite card in cards.Where(c => c.gameObject.activeInHierarchy))
				Assert.Equal(new Vector3(40 * (card.name[5] - '1'), 0, 0), card.transform.localPosition);
			ui.SendCardStand();
			EndRound();
		}
	}

	[Fact]
	public void PlayNowOpensTheServersBestTable()
	{
		Login();
		GameObject loading = Loading();
		// Blue is sent as bet_group 1, and the server answers with table 2001 and bets 1000 to
		// 1000000.
		GlobalVariables.curBlackJackBetGroup = Baccarat.BlackjackBetGroup.Blue;
		new BlackjackPlayNowAction().ClickAction();
		RunUntil(() => loading.activeSelf);
		Assert.Equal("1", server.Requests.Last().fields["bet_group"]);
		Assert.Equal(2001, GlobalVariables.SelectedTableID);
		Assert.Equal(1000, GlobalVariables.CurMinBet);
		Assert.Equal(1000000, GlobalVariables.CurMaxBet);
		RunUntil(() => Application.loadedLevelName == "BlackjackTable" && !loading.activeSelf);
	}

	static BlackjackTableButtonView_Normal TableButton()
	{
		// Made inactive so its labels, sprites and toggles exist before it starts.
		var view = Make<BlackjackTableButtonView_Normal>("TableButton", false);
		foreach (string label in new[] { "MinBetLabel", "MaxBetLabel", "TableNumLabel" }) Add<UILabel>(view.gameObject, label);
		view.tableColorSprites = new[] { Add<UISprite>(view.gameObject, "Table") };
		view.listplayer = Enumerable.Range(0, 5).Select(i => Add<UIToggle>(view.gameObject, "Player" + i)).ToList();
		view.gameObject.SetActive(true);
		return view;
	}

	/// The blackjack lobby scene: the common bars, the lobby's UI (bet-group locks, table list,
	/// jackpot), a button per bet group and the lobby's controller.
	[Fact]
	public void TheLobbyLocksBetGroupsAboveTheLevelListsTheGroupsTablesAndShowsTheJackpot()
	{
		Login();
		// Level 10 leaves the third group, which needs level 20, locked.
		server.Find(GameInfoManager.Instance.UserInfo.userid).level = 10;
		Make<SQLiteReader>("SQLiteReader");
		Loading();
		GameObject root = Child(new GameObject("UI Root"), "BlackjackLobby", false);
		var top = Add<CommonTopView>(Child(root, "Comm", false), "Comm_Top"); // its own Start is LobbyTests' part
		Fill(top);
		top.starPointObject.AddComponent<Slot_StarPointInfo>().m_StarPointGauge = top.expBar;
		GameObject social = Child(top.gameObject, "Button_socialLevel");
		foreach (string s in new[] { "effect_up" }.Concat(Enumerable.Range(1, 6).Select(i => "Sprite_vip_level0" + i))) Child(social, s);
		var clock = Add<ClockSystem>(top.BuyCoinsHotDeal, "Label_DealTime");
		clock.clockText = clock.gameObject.AddComponent<UILabel>();
		Add<UILabel>(top.BuyCoinsHotDeal, "Label_Deal");
		var under = Add<CommonUnderView>(root, "Comm_Under");
		Fill(under);
		var manager = Add<CommonManager>(root, "CommonManager");
		manager.m_TopView = top;
		manager.m_UnderView = under;
		var lobby = Add<BlackjackLobbyUIController>(root, "LobbyUI");
		lobby.commonTopView = top;
		lobby.commonUnderView = under;
		Fill(lobby);
		var groups = Get<List<BlackjackLobbyUIController.BetGroupButtonData>>(lobby, "listBetGoupButtonData");
		// Filling through the lobby puts each group's component children under the lobby object.
		for (int i = 0; i < 3; i++)
		{
			groups.Add(new BlackjackLobbyUIController.BetGroupButtonData());
			Fill(lobby, groups[i]);
		}
		lobby.normalTableListVew.pTable = TableButton().gameObject;
		Fill(lobby.normalTableListVew);
		var views = new BlackjackLobbyBetGroupButtonView[3];
		for (int i = 0; i < 3; i++)
		{
			views[i] = Add<BlackjackLobbyBetGroupButtonView>(root, "BetGroup" + i);
			views[i].betGroupType = (Baccarat.BlackjackBetGroup)i;
			views[i].betGroupLabel = Add<UILabel>(views[i].gameObject, "Label");
			views[i].gameObject.AddComponent<UIToggle>();
		}
		Add<BlackjackLobbyGameController>(root, "GameController");
		root.SetActive(true);
		UILabel[] tables() => lobby.normalTableListVew.tableUIGrid.GetComponentsInChildren<UILabel>().Where(l => l.name == "TableNumLabel").ToArray();
		// Waits for the three tables, the jackpot label and the third group's lock.
		RunUntil(() => tables().Length == 3 && lobby.jackpotInfoNum.text != "" && groups[2].lockBetGroup.activeSelf);
		Assert.Equal("5,000,000", lobby.jackpotInfoNum.text);
		Assert.Equal(new[] { "1001", "1002", "1003" }, tables().Select(l => l.text));
		Assert.Equal(new[] { true, true, false }, groups.Select(g => g.collider.enabled));
		Assert.Equal("LV.20 ~", groups[2].labelminLevel.text);
		// The selected group's label is white and the other gray.
		Assert.Equal(new[] { Color.white, Color.gray }, views.Take(2).Select(v => v.betGroupLabel.color));

		views[1].ClickAction();
		RunUntil(() => string.Join(" ", tables().Select(l => l.text)) == "2001 2002 2003");
		// The group click requests the lobby again with bet_group 1 and lists 2001 to 2003.
		Assert.Equal("1", server.Requests.Last(r => r.uri == "/blackjack/lobby").fields["bet_group"]);
	}

	[Fact]
	public void ATableButtonShowsItsTableAndJoinsIt()
	{
		Login();
		GameObject loading = Loading();
		var view = TableButton();
		// Each nonzero entry of users checks that seat's toggle; a max bet of 100000 shows as
		// 100K.
		view.TableButtonSetup(new BlackjackLobbyTable { tableNum = 1003, minBet = 100, maxBet = 100000, users = new[] { 0, 1, 0, 0, 1 } });
		Assert.Equal(new[] { "100", "100K", "1003" }, view.GetComponentsInChildren<UILabel>().Select(l => l.text));
		Assert.Equal(new[] { false, true, false, false, true }, view.listplayer.Select(t => t.value));

		UICamera.Notify(view.gameObject, "OnClick", null);
		Assert.Equal(1003, GlobalVariables.SelectedTableID);
		RunUntil(() => loading.activeSelf);
		Assert.Equal("1003", server.Requests.Last().fields["tablenum"]);
		RunUntil(() => Application.loadedLevelName == "BlackjackTable");
	}

	[Fact]
	public void TheTableShowsItsJackpotAndGoingBackBetweenRoundsExitsToTheLobbyThenToTheGameSelect()
	{
		GameObject loading = Loading();
		Online(1);
		// The setter is internal, so reflection makes Application report the table as loaded,
		// which Online's direct build never did.
		typeof(Application).GetProperty("loadedLevelName").SetValue(null, "BlackjackTable");
		BlackjackGameController game = BlackjackGameController.Instance;
		server.BlackjackJackpot = 1234567;
		socket.CallJackpotAmount();
		RunUntil(() => game.labelJackpot.text == "1,234,567");

		Sit();
		ui.SendBet();
		ui.SendDeal();
		RunUntil(() => BlackjackGameController.IsPlaying);
		new GoToSelectAction().ClickAction();
		// Going back mid-round does not load the lobby at once.
		Assert.False(loading.activeSelf);
		RunUntil(() => Enabled("Button_Stand"));
		server.BlackjackJackpot = 2345678;
		ui.SendCardStand();
		// After the round the controller allows leaving, and the jackpot label shows the server's
		// new amount.
		RunUntil(() => game.CheckGotoLobby() && game.labelJackpot.text == "2,345,678");
		new GoToSelectAction().ClickAction();
		Assert.StartsWith("enterRoom", table.Sent.Last());
		// Substring(10) drops "enterRoom "; a tablenum of 0 leaves the table.
		Assert.Equal(0, (int)LitJson.JsonMapper.ToObject(table.Sent.Last().Substring(10))["tablenum"]);
		RunUntil(() => Application.loadedLevelName == "BlackjackLobby" && !loading.activeSelf);

		new GoToSelectAction().ClickAction();
		// LoadLevel only records the scene name, so a frame is run before it is checked.
		EngineLoop.Frame();
		Assert.Equal("GameSelectScene", Application.loadedLevelName);
	}

	[Fact]
	public void TheTopBarsBackButtonTakesTheTableToTheBlackjackLobby()
	{
		GameObject loading = Loading();
		Online(1);
		Make<CommonTopView>("Comm_Top", false).SetBackButton();
		// The back button shows the loading screen at once.
		Assert.True(loading.activeSelf);
		RunUntil(() => Application.loadedLevelName == "BlackjackLobby" && !loading.activeSelf);
	}

	[Fact]
	public void WithoutATableServerTheSocketFailsAndSittingAsksForTheConnectPopup()
	{
		// The table address is given but nothing listens there, so the socket fails to connect.
		server.BlackjackAddress = TableAddress;
		Login();
		Table(false);
		RunUntil(() => socket.client != null);
		Assert.False(socket.client.IsConnected);
		// The failed connect is recorded once.
		Assert.Single(BlackjackGameController.Instance.socket_failure_list);
		object popup = null;
		EventManager.RegisterListener(EventManager.EVENTTYPE.CommonConnectException, (type, pars) => popup = pars[0]);
		ui.SendSit(seat.btnSit);
		// Sitting without a connection raises the connect popup with Error.
		Assert.Equal(ConnectPopupManager.ConnectMsgType.Error, popup);
	}
}
