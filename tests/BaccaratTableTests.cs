/*
 * Drives the baccarat table end to end against the test's own GameServer and BaccaratTableServer.
 * Join logs in through DBManager, sets the server account's balance and Table101 board, clicks
 * Table101 in the lobby and, once the Table scene is reported loaded, builds that scene's object
 * tree by hand under an inactive root before activating it. Rig and Part take the inspector's
 * place, giving every unset reference a child object, so the scene's scripts find their fields
 * filled. Each test then steps frames with RunUntil and compares GameInfoManager, the UI objects
 * and the server's account. Dispose shuts both servers down after each test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BaccaratTableTests : EngineTest, System.IDisposable
{
	readonly GameServer server = new GameServer(3);
	readonly BaccaratTableServer table;

	public BaccaratTableTests()
	{
		// A short BetTime keeps each betting phase brief, so a round fits in the tests' waits.
		table = new BaccaratTableServer("127.0.0.1:7071", server, 5) { BetTime = 3f };
	}

	public void Dispose()
	{
		server.Dispose();
		table.Dispose();
	}

	static GameObject Child(Component parent, string name)
	{
		// Parents the new object under the given component's transform, so name lookups and
		// GetComponentsInChildren from the parent reach it.
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// The inspector's part: each unset GameObject or component field gets a child of its name holding it, filled the same way.
	static T Rig<T>(T c, params System.Type[] above) where T : Component
	{
		// Only GameObject fields and fields whose type derives from Behaviour are filled; other
		// component types stay null and are set by hand in Join, as the card-cut BoxCollider is.
		// Fields already set, and fields whose type is one of the enclosing types in above, are
		// skipped, so a child that refers back to its parent's type does not recurse without end:
		// rigging GameController passes typeof(GameController) down to every Behaviour child it
		// rigs.
		foreach (var f in c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).Where(f => f.GetValue(c) == null && !above.Contains(f.FieldType)))
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, Child(c, f.Name));
			else if (f.FieldType.IsSubclassOf(typeof(Behaviour))) f.SetValue(c, Rig(Child(c, f.Name).AddComponent(f.FieldType), above.Append(c.GetType()).ToArray()));
		return c;
	}

	static T Part<T>(Component parent, string name) where T : Component
	{
		// Shorthand for a new named child holding a fully rigged T.
		return Rig(Child(parent, name).AddComponent<T>());
	}

	/// <summary>
	/// Table101's scoreboard length in the lobby before joining; the first test expects the table
	/// to show the same count and then one more after a round.
	/// </summary>
	int marks;
	GameObject root;
	GameController game;
	UserModel users;
	TableUIController ui;
	UIButton betPlayer;
	CardShuffle shuffle;
	TableLoading loading;

	/// Logs in (the server's account then holds balance, and Table101's board at least hands scores), touches Table101 in the lobby and builds the table scene.
	void Join(double balance = 100000, int hands = 0)
	{
		// ServerAddress and the two managers are kept by DontDestroyOnLoad because a scene load
		// drops every other object, and the lobby-to-Table load would lose them.
		ServerAddress address = Make<ServerAddress>("ServerAddress");
		address.Address = server.Address;
		address.SocketAddress = table.Address;
		foreach (Component kept in new Component[] { address, DBManager.Instance, GameInfoManager.Instance })
			Object.DontDestroyOnLoad(kept.gameObject);
		// GlobalVariables are static and outlive a test, so login state and bet group are reset
		// before each join.
		GlobalVariables.IsLogin = false;
		GlobalVariables.curBetGroup = Baccarat.BetGroup.Green;
		// Login is chained to a status request that fills UserInfo; the RunUntil below waits for
		// its useruid.
		DBManager.Instance.SendLogin<DataBase>(none => DBManager.Instance.Status(user => GameInfoManager.Instance.UserInfo = user));
		// Bet group 1 gets Min_Bet 100; the first test expects a single BetPlayer click to cost
		// exactly 100.
		GameInfoManager.Instance.TableBetGroupInfos[1] = new TableBetGroupInfomation { ID = 1, Min_Bet = 100, Max_Bet = 10000 };
		Make<LoadingUIController>("LoadingUI").LoadingUIRoot = Part<LobbyLoading>(LoadingUIController.Instance, "Loading").gameObject;
		RunUntil(() => GameInfoManager.Instance.UserInfo.useruid != null);
		// Set only after login, since the server account looked up by the device identifier exists
		// once login has run.
		server.Find(SystemInfo.deviceUniqueIdentifier).balance = balance;
		LobbyUIController lobby = BaccaratTests.LobbyTables();
		List<int> board = server.Find(SystemInfo.deviceUniqueIdentifier).baccaratTables[101];
		while (board.Count < hands) board.AddRange(board.ToArray());
		marks = GameInfoManager.Instance.LobbyTablesInfo.Datas[101].scoreboard.Count;

		UICamera.Notify(lobby.tableGrid.Find("Table101").gameObject, "OnClick", null);
		RunUntil(() => Application.loadedLevelName == "Table");

		// The table scene: the socket and controller, five seats, the spots, the screen, the shuffle and cut, six cards, the big road and the loading bar.
		root = new GameObject("Table");
		// The root stays inactive while it is wired, so no component starts up before its
		// references exist; activation at the end starts them all together.
		root.SetActive(false);
		Child(root.transform, "Socket").AddComponent<SocketDBManager>();
		game = Part<GameController>(root.transform, "GameController");
		users = Part<UserModel>(root.transform, "Users");
		users.gameObject.AddComponent<UserController>();
		for (int i = 0; i < 5; i++)
		{
			Part<UserUIView>(users, "Seat" + i).sitIndex = i;
			Part<UserChipView>(users.chipViewRoot.transform, "Chips" + i).sitIndex = i;
		}
		// Six bet spots, one per Baccarat.Location value 0 to 5.
		for (int i = 0; i < 6; i++) Part<BetView>(users.chipViewRoot.transform, "Spot" + i).location = (Baccarat.Location)i;
		ui = Part<TableUIController>(root.transform, "TableUI");
		betPlayer = Child(ui.bettingButtons.transform, "Player").AddComponent<UIButton>();
		betPlayer.onClick.Add(new EventDelegate(ui, "BetPlayer"));
		// Hidden until the game opens betting; the tests wait for it to become active as their
		// sign that bets are taken.
		ui.bettingButtons.SetActive(false);
		shuffle = Part<CardShuffle>(root.transform, "CardShuffle");
		// The d2 format names the slots CardPos01 to CardPos11, each holding a Card with a
		// Renderer.
		for (int i = 1; i <= 11; i++) Child(Child(shuffle.cards11.transform, string.Format("CardPos{0:d2}", i)).transform, "Card").AddComponent<Renderer>();
		shuffle.cardCutting.gameObject.SetActive(false);
		shuffle.cardCutting.anim.AddClip(new AnimationClip(), "Cut");
		shuffle.cardCutting.coll = shuffle.cardCutting.gameObject.AddComponent<BoxCollider>();
		// Centred on the origin with size 10 by 2, so it spans x -5 to 5 and y -1 to 1; the
		// shuffle test's touch at (2, 0) lies inside.
		shuffle.cardCutting.coll.bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(10, 2, 1));
		game.cards = new Piping[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject card = Child(root.transform, ((Baccarat.CardOrder)i).ToString());
			Child(card.transform, "Card").AddComponent<MegaModifier>().gameObject.AddComponent<Renderer>();
			card.AddComponent<TableCardView>().cardOrder = (Baccarat.CardOrder)i;
			// i % 2 alternates the hand type over the six card positions: 0, 1, 0, 1, 0, 1.
			card.GetComponent<TableCardView>().handType = (Baccarat.HandType)(i % 2);
			game.cards[i] = Rig(card.AddComponent<Piping>());
		}
		// ToList copies the children first because reparenting changes the list being enumerated;
		// moving Rig's children out leaves only marks drawn later under the marker, which the
		// tests count by UISprite.
		foreach (Transform t in game.bigRoadMarker.transform.Cast<Transform>().ToList()) t.parent = root.transform;
		game.bigRoadMarker.grid = Child(root.transform, "Grid").transform;
		game.bigRoadMarker.BigEyeMarker.grid = Child(root.transform, "BigEyeGrid").transform;
		// The bead plate, small and cockroach-pig markers share the big road's grid; only the big
		// eye marker has its own, whose position the reset test checks.
		game.bigRoadMarker.BeadPlateMarker.grid = game.bigRoadMarker.SmallBoardMarker.grid = game.bigRoadMarker.CockpoachPigMarker.grid = game.bigRoadMarker.grid;
		loading = Part<TableLoading>(root.transform, "TableLoading");
		loading.rootObject = root;
		root.SetActive(true);
	}

	[Fact]
	public void ALobbyTablesTouchJoinsItAndARoundPaysTheSeatsAndMarksTheBoard()
	{
		Join();
		Assert.Equal(marks, GameInfoManager.Instance.CurTableInfo.table.scoreboard.Count);

		// Waits for the loading bar to hide and betting to open, then checks the bar reached full.
		RunUntil(() => !loading.gameObject.activeSelf && ui.bettingButtons.activeSelf, 30);
		Assert.Equal(1f, loading.progressUISlider.sliderValue);
		UserController seats = users.GetComponent<UserController>();
		// The card-cutting user must be one of the five seated user IDs.
		Assert.Contains(GlobalVariables.cardCuttingUser, Enumerable.Range(0, 5).Select(seats.GetUserID));
		UICamera.Notify(betPlayer.gameObject, "OnClick", null);
		RunUntil(() => GameInfoManager.Instance.GameResultInfo.payout != null, 60);

		string me = GameInfoManager.Instance.UserInfo.useruid;
		// Each payout's total must show on the label of the seat whose user ID matches it.
		foreach (PayOutData pay in GameInfoManager.Instance.GameResultInfo.payout)
			Assert.Equal(ChipUtils.ChipToString(pay.totalMoney), users.GetComponentsInChildren<UserUIView>().Single(s => seats.GetUserID(s.sitIndex) == pay.userid).moneyLabel.text);
		PayOutData mine = GameInfoManager.Instance.GameResultInfo.GetPayoutData(me);
		// Start balance 100000, less the 100 stake, plus what the round returned.
		Assert.Equal(100000 - 100 + mine.getTotal, mine.totalMoney);
		Assert.Equal(mine.totalMoney, server.Find(SystemInfo.deviceUniqueIdentifier).balance);
		Assert.Equal(marks + 1, GameInfoManager.Instance.CurTableInfo.table.scoreboard.Count);
		// The newest big road sprite must match the sprite for the newest scoreboard mark.
		Assert.Equal(ScoreBoardUtils.GetMarkSpriteName(GameInfoManager.Instance.CurTableInfo.table.scoreboard.Last()), game.bigRoadMarker.GetComponentsInChildren<UISprite>().Last().spriteName);
		Assert.Equal(marks + 1, server.Find(SystemInfo.deviceUniqueIdentifier).baccaratTables[101].Count);

		Part<TableResetPopupView>(root.transform, "ResetPopup").OnResetOk();
		// The reset empties the server's board for Table101.
		RunUntil(() => server.Find(SystemInfo.deviceUniqueIdentifier).baccaratTables[101].Count == 0);
		game.GoToLobby();
		RunUntil(() => Application.loadedLevelName == "Lobby");
		// Leaving for the lobby must send the table server an exit message.
		Assert.Contains(table.Received, r => r.StartsWith("exit"));
	}

	[Fact]
	public void WhenBettingOpensTheLastRoundsWinEffectsAndWinImageGo()
	{
		Join();
		UserChipView[] chips = users.chipViewRoot.GetComponentsInChildren<UserChipView>();
		// Hidden first, so the assertions below see the round's result turn them on.
		foreach (UserChipView c in chips) c.winEffect.SetActive(false);
		ui.myWinImage.SetActive(false);
		RunUntil(() => ui.bettingButtons.activeSelf, 30);
		UICamera.Notify(betPlayer.gameObject, "OnClick", null);
		RunUntil(() => GameInfoManager.Instance.GameResultInfo.payout != null, 60);
		Assert.Contains(chips, c => c.winEffect.activeSelf);
		Assert.True(ui.myWinImage.activeSelf);

		// The next opening of betting must clear the last round's effects and win image.
		RunUntil(() => ui.bettingButtons.activeSelf, 30);
		Assert.DoesNotContain(chips, c => c.winEffect.activeSelf);
		Assert.False(ui.myWinImage.activeSelf);
	}

	[Fact]
	public void EachShoesShuffleShowsTheDeckAndLetsTheUserWhoCutsCutAgain()
	{
		// A single deck runs the shoe out quickly, so a second shuffle follows within the test.
		table.Decks = 1;
		Join(10000000);
		System.Func<int> cuts = () => table.Received.Count(r => r.StartsWith("card_cut_end"));
		RunUntil(() => shuffle.cardCutting.gameObject.activeSelf, 30);
		// An Ended touch inside the cut collider's bounds; it is cleared once the cut is sent so
		// it is not read again.
		Input.touches = new[] { new Touch { position = new Vector2(2, 0), phase = TouchPhase.Ended } };
		RunUntil(() => cuts() == 1);
		Input.touches = new Touch[0];
		RunUntil(() => !shuffle.cardShuffles.activeSelf, 30);

		RunUntil(() => shuffle.cardShuffles.activeSelf && shuffle.cardShuffleBG.activeSelf, 60);
		// After the first cut this user is the card-cutting user, so the next shuffle asks the
		// same user to cut.
		Assert.Equal(GameInfoManager.Instance.UserInfo.useruid, GlobalVariables.cardCuttingUser);
		Input.touches = new[] { new Touch { position = new Vector2(2, 0), phase = TouchPhase.Ended } };
		RunUntil(() => cuts() == 2);
		Input.touches = new Touch[0];
	}

	[Fact]
	public void TheResetsOkEmptiesTheBoardAndTheNextHandGoesOnItsFirstCell()
	{
		// 240 hands give the big eye road enough marks to scroll its grid left (x below 0).
		Join(hands: 240);
		Transform bigEye = game.bigRoadMarker.BigEyeMarker.grid;
		RunUntil(() => ui.bettingButtons.activeSelf, 30);
		Assert.NotEmpty(game.bigRoadMarker.GetComponentsInChildren<UISprite>());
		Assert.True(bigEye.localPosition.x < 0);

		Part<TableResetPopupView>(root.transform, "ResetPopup").OnResetOk();
		// One frame is enough for the reset to clear the marks and move the grid back to 0.
		EngineLoop.Frame();
		Assert.Empty(game.bigRoadMarker.GetComponentsInChildren<UISprite>());
		Assert.Equal(0f, bigEye.localPosition.x);
		RunUntil(() => GameInfoManager.Instance.GameResultInfo.payout != null, 60);
		UISprite mark = game.bigRoadMarker.GetComponentsInChildren<UISprite>().Single();
		Assert.Equal(ScoreBoardUtils.GetMarkSpriteName(GameInfoManager.Instance.CurTableInfo.table.scoreboard.Single()), mark.spriteName);
		// The first mark after the reset goes on the first cell, at local (0, 0).
		Assert.Equal(0f, mark.transform.localPosition.x);
		Assert.Equal(0f, mark.transform.localPosition.y);
	}
}
