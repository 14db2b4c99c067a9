/*
 * Builds pieces of the baccarat scenes by hand, drives them through the engine loop, and checks
 * what they draw, which users and bets they show, and what reaches the servers. Each test instance
 * gets its own GameServer and a BaccaratTableServer listening at a fixed address, and disposes
 * both at the end. Socket and Login point the scene's ServerAddress at these servers before a test
 * touches them; Login also rewrites the scores the server holds for the account's tables. Marks
 * turns sprites into "name@x,y" text, so one string compares a whole road. Board, LobbyTables,
 * Seats, Card and Shuffle wire up the objects and fields that each scene's controllers read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using S = Table.Score;

public class BaccaratTests : EngineTest, System.IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test, so every test gets its own game server, and
	/// Dispose tears it down again.
	/// </summary>
	readonly GameServer server = new GameServer(3);

	/// <summary>
	/// The table server's Address is what Socket hands to ServerAddress.SocketAddress and what a
	/// second Client connects to. Its Received list holds the events that the scene emitted.
	/// </summary>
	readonly BaccaratTableServer table = new BaccaratTableServer("127.0.0.1:7070");

	public void Dispose()
	{
		// The table server is disposed too, so the next test can open its own server at the same
		// address.
		server.Dispose();
		table.Dispose();
	}

	/// The table's socket, and the user at table 101.
	void Socket()
	{
		// The user id "me" matters because UserController and the squeeze tests tell the local
		// user from the others by this id.
		GameInfoManager.Instance.UserInfo.useruid = "me";
		GlobalVariables.SelectedTableID = 101;
		// ServerAddress is reused when one already exists, so an address that Login set earlier in
		// the same test survives.
		if (ServerAddress.Instance == null) Make<ServerAddress>("ServerAddress");
		ServerAddress.Instance.SocketAddress = table.Address;
		Make<SocketDBManager>("SocketDBManager");
		// One frame lets SocketDBManager run its start-up code, so the socket is open before the
		// test emits anything.
		EngineLoop.Frame();
	}

	/// Logs in through DBManager and gives the account's tables 101 and 102 the scores given, 103 to 106 none.
	void Login(int[] table101, int[] table102)
	{
		// IsLogin is cleared first, so RunUntil waits for this login and not for the flag an
		// earlier test left set.
		GlobalVariables.IsLogin = false;
		Make<ServerAddress>("ServerAddress").Address = server.Address;
		DBManager.Instance.SendLogin<DataBase>(none => { });
		// The login answer comes back through the engine loop, so frames are run until the flag
		// flips.
		RunUntil(() => GlobalVariables.IsLogin);
		// Scores are written into the account that the server looks up by device id, after login,
		// so the lobby calls that follow read these lists.
		server.Find(SystemInfo.deviceUniqueIdentifier).baccaratTables = new Dictionary<int, List<int>> { { 101, table101.ToList() }, { 102, table102.ToList() } };
		// Tables 103 to 106 start empty so the lobby always has six tables to lay out; LobbyTables
		// waits for exactly six.
		for (int num = 103; num <= 106; num++) server.Find(SystemInfo.deviceUniqueIdentifier).baccaratTables[num] = new List<int>();
	}

	/// <summary>
	/// GetComponentsInChildren walks the hierarchy in order, starts at the board itself and skips
	/// inactive objects, so the string lists the visible sprites in the order they were drawn.
	/// Positions are local, for example "P@0,-30" is the second row of the first column.
	/// </summary>
	static string Marks(Component board)
	{
		return string.Join(" ", board.GetComponentsInChildren<UISprite>().Select(s =>
			s.spriteName + "@" + s.transform.localPosition.x + "," + s.transform.localPosition.y));
	}

	/// The table's scoreboard objects as the scene holds them; enabling the big road draws every road.
	static BigRoadMarker Board(params S[] scores)
	{
		// The scoreboard is set before the marker is made, because the marker reads the current
		// table's scores when it becomes active.
		GameInfoManager.Instance.CurTableInfo.table = new Table { num = 101, scoreboard = scores.ToList() };
		// The marker is created inactive so all its fields can be wired before its enable code
		// runs.
		BigRoadMarker board = Make<BigRoadMarker>("BigRoad", false);
		board.grid = new GameObject("Grid").transform;
		board.BeadPlateMarker = Make<BeadPlateMarker>("BeadPlate");
		board.BigEyeMarker = Make<BigEyeMarker>("BigEye");
		board.SmallBoardMarker = Make<SmallBoardMarker>("Small");
		board.CockpoachPigMarker = Make<CockpoachPigMarker>("Cockroach");
		// All four derived roads share one grid transform with the big road.
		board.BeadPlateMarker.grid = board.BigEyeMarker.grid = board.SmallBoardMarker.grid = board.CockpoachPigMarker.grid = board.grid;
		ForecastMarker f = board.forecastMarker = Make<ForecastMarker>("Forecast");
		f.BigEyeForecastMarkerP = Make<UISprite>("BigEyeP"); f.SmallEyeForecastMarkerP = Make<UISprite>("SmallP"); f.CockroachForecastMarkerP = Make<UISprite>("CockroachP");
		f.BigEyeForecastMarkerB = Make<UISprite>("BigEyeB"); f.SmallEyeForecastMarkerB = Make<UISprite>("SmallB"); f.CockroachForecastMarkerB = Make<UISprite>("CockroachB");
		// Activating the board makes it draw; the frame after that lets any per-frame work settle
		// before the test reads the sprites.
		board.gameObject.SetActive(true);
		EngineLoop.Frame();
		return board;
	}

	[Fact]
	public void TheScoreboardDrawsEveryRoadAndTheForecast()
	{
		// Worked example: P and P_pp fill column 0 at rows 0 and -30, then B opens column 30. The
		// two ties sit on that B's cell with a TieNum02 count, the next B goes to -30, and three
		// Ps fill column 60. Cells are 30 units apart.
		BigRoadMarker board = Board(S.player, S.player_pp, S.banker, S.tie, S.tie, S.banker, S.player, S.player, S.player, S.banker_bp, S.banker);

		Assert.Equal("P@0,0 P_pp@0,-30 B@30,0 T@30,0 TieNum02@30,0 B@30,-30 P@60,0 P@60,-30 P@60,-60 B_bp@90,0 B@90,-30", Marks(board));
		// The bead plate takes every hand in order, ties included, six rows per column: eleven
		// hands give six in column 0 and five in column 30.
		Assert.Equal("BeadP@0,0 BeadP_pp@0,-30 BeadB@0,-60 BeadT@0,-90 BeadT@0,-120 BeadB@0,-150 BeadP@30,0 BeadP@30,-30 BeadP@30,-60 BeadB_bp@30,-90 BeadB@30,-120",
			Marks(board.BeadPlateMarker));
		// The derived roads use 18-unit steps with extra space between some columns, as the
		// expected x values 18 and 39 and y value -40 show.
		Assert.Equal("BN@0,0 BN@0,-18 BN@0,-40 PN@18,0 PN@18,-18 BN@39,0", Marks(board.BigEyeMarker));
		Assert.Equal("BN@0,0 PN@18,0 PN@18,-18 BN@39,0", Marks(board.SmallBoardMarker));
		Assert.Equal("BS@0,0", Marks(board.CockpoachPigMarker));
		ForecastMarker f = board.forecastMarker;
		// Each forecast row shows what the three derived roads would draw if the next hand went to
		// player, and the next row does the same for banker.
		Assert.Equal("PW BN BS", f.BigEyeForecastMarkerP.spriteName + " " + f.SmallEyeForecastMarkerP.spriteName + " " + f.CockroachForecastMarkerP.spriteName);
		Assert.Equal("BW PN PS", f.BigEyeForecastMarkerB.spriteName + " " + f.SmallEyeForecastMarkerB.spriteName + " " + f.CockroachForecastMarkerB.spriteName);

		// A leading tie shares the first cell, and a short road forecasts nothing.
		board = Board(S.tie, S.player);
		// A tie with no earlier hand shares cell 0,0 with the first player hand and does not take
		// a cell of its own.
		Assert.Equal("T@0,0 P@0,0", Marks(board));
		Assert.Equal("BeadT@0,0 BeadP@0,-30", Marks(board.BeadPlateMarker));
		Assert.Empty(board.BigEyeMarker.GetComponentsInChildren<UISprite>());
		// Every UISprite field on the forecast marker is read by reflection, so a forecast sprite
		// added to the class is checked here too. "BJackpot_Bg" is the sprite the test expects
		// when there is nothing to forecast.
		Assert.All(board.forecastMarker.GetType().GetFields().Where(field => field.FieldType == typeof(UISprite)),
			field => Assert.Equal("BJackpot_Bg", ((UISprite)field.GetValue(board.forecastMarker)).spriteName));
	}

	/// The lobby's table list and best table as the scene holds them, filled from the server's tables.
	internal static LobbyUIController LobbyTables()
	{
		// The table item is the template that the lobby copies once per table; its child label
		// holds the table's name.
		LobbyUIController lobby = Make<LobbyUIController>("LobbyUI");
		lobby.tableItem = Make<LobbyBigRoadMarker>("TableItem", false);
		Make<UILabel>("Name").transform.parent = lobby.tableItem.transform;
		lobby.tableGrid = new GameObject("Tables").transform;
		lobby.bestTableMarker = Make<LobbyBestBigRoadMarker>("Best", false);
		lobby.bestTableMarker.grid = new GameObject("BestGrid").transform;
		lobby.bestTableLabel = Make<UILabel>("BestName");
		// The lobby's table request goes to the game server; the callback stores each table by
		// number and then redraws the list.
		DBManager.Instance.lobbyTables(data =>
		{
			foreach (LobbyTable t in data.data) GameInfoManager.Instance.LobbyTablesInfo.Datas[t.num] = t;
			lobby.SetTableListView();
		}, 0, 1);
		// The reply arrives on the frame loop, so frames run until all six copies of the template
		// are under the grid.
		RunUntil(() => lobby.tableGrid.childCount == 6);
		return lobby;
	}

	[Fact]
	public void TheLobbyThumbnailsTheBestTableAndTheTableInfoBoardDrawTheServersTables()
	{
		// 102 has fifteen columns, so its thumbnail shows the last eight.
		Login(new[] { 1, 1, 5, 9, 5, 5, 5, 5 }, Enumerable.Range(0, 15).Select(i => i % 2 == 0 ? 1 : 5).ToArray());
		// 103's rows 4 and 5 each hold two ties, so each shows its own tie count.
		server.Find(SystemInfo.deviceUniqueIdentifier).baccaratTables[103] = new List<int> { 1, 5, 1, 5, 1, 9, 9, 5, 9, 9, 1, 5, 1, 5 };
		LobbyUIController lobby = LobbyTables();
		// One more frame lets the copied thumbnails and the best table draw their roads.
		EngineLoop.Frame();

		// Tie counts sit at x 51 and 69, which is columns 2 and 3 of a thumbnail whose first
		// column is at x 15 and whose columns are 18 apart.
		Assert.Equal(new[] { "TS@51,0", "TS@69,0" }, Marks(lobby.tableGrid.Find("Table103")).Split(' ').Where(m => m.StartsWith("TS")));
		Transform t101 = lobby.tableGrid.Find("Table101"), t102 = lobby.tableGrid.Find("Table102");
		Assert.Equal("Table 101", t101.GetComponentInChildren<UILabel>().text);
		// Thumbnail cells are 18 units across and 19 units down, starting at x 15. Table 101's
		// five-banker run fills rows 0 to -76 of its second column.
		Assert.Equal("P@15,0 P@15,-19 B@33,0 T@33,0 B@33,-19 B@33,-38 B@33,-57 B@33,-76", Marks(t101));
		// Fifteen alternating hands give fifteen one-hand columns. Only the last eight are kept,
		// at x 15, 33 and so on up to 141, and the first kept one is a B.
		Assert.Equal("B@15,0 P@33,0 B@51,0 P@69,0 B@87,0 P@105,0 B@123,0 P@141,0", Marks(t102));
		Assert.Equal(6, lobby.tableGrid.childCount);
		Assert.Equal("Table 101", lobby.bestTableLabel.text);
		// The best table is 101, drawn again at full 30-unit cells.
		Assert.Equal("P@0,0 P@0,-30 B@30,0 T@30,0 B@30,-30 B@30,-60 B@30,-90 B@30,-120", Marks(lobby.bestTableMarker));

		// The table info board reads the current table, so it gets table 101's scores from the
		// lobby data.
		GameInfoManager.Instance.CurTableInfo.table = new Table { num = 101, scoreboard = GameInfoManager.Instance.LobbyTablesInfo.Datas[101].scoreboard };
		TableInfoBigRoadMarker info = Make<TableInfoBigRoadMarker>("TableInfo");
		EngineLoop.Frame();
		// The info board draws the same road with 37-unit cells.
		Assert.Equal("P@0,0 P@0,-37 B@37,0 T@37,0 B@37,-37 B@37,-74 B@37,-111 B@37,-148", Marks(info));
	}

	[Fact]
	public void NewHandsGoOnTheRoadsAfterTheReplayAndAfterAResetAndADragonGoesOnRight()
	{
		// Seven players then six bankers are chosen to force both kinds of turn: a run that
		// reaches the bottom, and a run blocked by a cell already taken.
		BigRoadMarker board = Board(Enumerable.Repeat(S.player, 7).Concat(Enumerable.Repeat(S.banker, 6)).ToArray());
		List<S> scores = GameInfoManager.Instance.CurTableInfo.table.scoreboard;
		// The big road turns right at the bottom and before a taken cell.
		Assert.StartsWith("P@0,0 P@0,-30 P@0,-60 P@0,-90 P@0,-120 P@0,-150 P@30,-150 B@30,0 B@30,-30 B@30,-60 B@30,-90 B@30,-120 B@60,-120", Marks(board));

		scores.Add(S.banker);
		// UpdateScoreBoard draws only what the list has gained; the new B carries the tail on to
		// 90,-120.
		board.UpdateScoreBoard();
		Assert.EndsWith("B@30,-120 B@60,-120 B@90,-120", Marks(board));
		// Hand fourteen is the second bead of column 2: 60,-30.
		Assert.EndsWith("BeadB@60,-30", Marks(board.BeadPlateMarker));
		// After Reset and a frame, the next hand must still land after the replayed ones and must
		// not start the roads again at 0,0.
		board.Reset();
		EngineLoop.Frame();
		scores.Add(S.player);
		board.UpdateScoreBoard();
		// The new P opens the column after the banker run's own column (x 30), which is x 60,
		// because the tail cells do not count as columns.
		Assert.EndsWith("B@60,-120 B@90,-120 P@60,0", Marks(board));
		Assert.EndsWith("BeadB@60,-30 BeadP@60,-60", Marks(board.BeadPlateMarker));
	}

	[Fact]
	public void TheHelpButtonsOpenTheirPages()
	{
		// The help actions reach the popup controller without being given it, so it must exist
		// before the first click.
		LobbyPopupController popup = Make<LobbyPopupController>("LobbyPopup");
		popup.helpView = Make<HelpView>("Help", false);
		popup.helpView.pages = new[] { "Rules", "Drawing", "PairTie", "Jackpot" }.Select(n => new GameObject(n)).ToArray();

		new HelpAction().ClickAction();
		Assert.True(popup.helpView.gameObject.activeSelf);
		Assert.Equal("Rules", popup.helpView.pages.Single(p => p.activeSelf).name);
		new HelpPariTieAction().ClickAction();
		Assert.Equal("PairTie", popup.helpView.pages.Single(p => p.activeSelf).name);
		new HelpJackpotAction().ClickAction();
		// The jackpot page is clicked without a check; the drawing click then proves that a later
		// click replaces the active page.
		new HelpDrawingAction().ClickAction();
		Assert.Equal("Drawing", popup.helpView.pages.Single(p => p.activeSelf).name);
		new HelpCloseAction().ClickAction();
		Assert.False(popup.helpView.gameObject.activeSelf);
	}

	/// <summary>
	/// One seat with its labels, its squeeze-mark objects, and a chip view under the shared chip
	/// root; the chip view carries the same sitIndex so the two can be paired.
	/// </summary>
	static UserUIView Seat(int i, GameObject root, GameObject chipRoot)
	{
		UserUIView seat = Make<UserUIView>("Seat" + i);
		seat.transform.parent = root.transform;
		seat.sitIndex = i;
		seat.userRoot = new GameObject("User" + i);
		seat.nameLabel = Make<UILabel>("Name"); seat.levelLabel = Make<UILabel>("Level"); seat.moneyLabel = Make<UILabel>("Money");
		seat.profileTexture = Make<UITexture>("Picture"); seat.jackpotLabel = Make<UILabel>("Jackpot");
		seat.pipingMark = new GameObject("Piping"); seat.winEffect = new GameObject("Win");
		seat.maxBettingUserMark = Make<MaxBettingUserMark>("Mark");
		seat.maxBettingUserMark.PlayerDefault = new GameObject("P"); seat.maxBettingUserMark.BankerDefault = new GameObject("B");
		UserChipView chips = Make<UserChipView>("Chips" + i);
		chips.transform.parent = chipRoot.transform;
		chips.sitIndex = i;
		chips.chipLabel = Make<UILabel>("ChipLabel"); chips.winEffect = new GameObject("ChipWin");
		// The chip win effect starts hidden, so the payout test can see which seat turned it on.
		chips.winEffect.SetActive(false);
		return seat;
	}

	/// The table scene's seats, chip views, bet spots and controllers; "other" and then "me" enter.
	UserModel Seats(out UserUIView[] seats)
	{
		GameInfoManager.Instance.UserInfo.useruid = "me";
		GlobalVariables.CurMinBet = 100;
		TableUIController ui = Make<TableUIController>("TableUI");
		ui.myWinImage = new GameObject("MyWin"); ui.winNumber = Make<WinNumberView>("WinNumber"); ui.winNumber.label = Make<UILabel>("WinLabel");
		TablePopupUIController popup = Make<TablePopupUIController>("TablePopup");
		popup.levelUpPopup = new GameObject("LevelUp"); popup.levelUpLabel = Make<UILabel>("NewLevel");
		GameObject root = new GameObject("Users");
		// The root stays inactive while UserModel, UserController, seats and bet views are
		// attached, so their start-up code sees a complete scene when the root is activated.
		root.SetActive(false);
		UserModel model = root.AddComponent<UserModel>();
		UserController users = root.AddComponent<UserController>();
		model.chipViewRoot = new GameObject("ChipViews");
		seats = Enumerable.Range(0, 5).Select(i => Seat(i, root, model.chipViewRoot)).ToArray();
		// Both bet views sit under the chip root; the player one keeps the default location, and
		// only the banker one is set.
		BetView player = Make<BetView>("PlayerBet"), banker = Make<BetView>("BankerBet");
		player.transform.parent = banker.transform.parent = model.chipViewRoot.transform;
		banker.location = Baccarat.Location.Banker;
		player.label = Make<UILabel>("PlayerBetLabel"); banker.label = Make<UILabel>("BankerBetLabel");
		model.totalBetView = Make<TotalBetView>("TotalBet"); model.totalBetView.label = Make<UILabel>("TotalBetLabel");
		root.SetActive(true);

		// "other" enters first, but "me" is still shown in seat 0, as the next test checks, so the
		// local user's seat does not depend on the order of entry.
		users.EnterUser(new PririlinUserInfo { useruid = "other", name = "Other", level = 3, balance = 50000, profile_img_url = "http://" + server.Address + "/picture" });
		users.EnterUser(new PririlinUserInfo { useruid = "me", name = "Me", level = 7, balance = 100000, profile_img_url = "http://" + server.Address + "/picture" });
		return model;
	}

	[Fact]
	public void SeatsTakeUsersBetsSqueezeMarksAndThePayout()
	{
		UserModel model = Seats(out UserUIView[] seats);
		UserController users = UserController.Instance;
		BetView player = model.betViewDic[Baccarat.Location.Player], banker = model.betViewDic[Baccarat.Location.Banker];
		Assert.Equal("Me Lv.7 100,000", seats[0].nameLabel.text + " " + seats[0].levelLabel.text + " " + seats[0].moneyLabel.text);
		Assert.Equal("Other", seats[1].nameLabel.text);

		// A 90,000 bet against a 50,000 balance leaves the balance unchanged, which the next
		// assertion checks.
		users.Bet(new BetUser { userid = "other", betMoney = 90000, betType = Baccarat.Location.Player });
		Assert.Equal("50,000", seats[1].moneyLabel.text);
		users.Bet(new BetUser { userid = "me", betMoney = 1000, betType = Baccarat.Location.Player });
		users.Bet(new BetUser { userid = "other", betMoney = 5000, betType = Baccarat.Location.Banker });
		users.Bet(new BetUser { userid = "other", betMoney = 40000, betType = Baccarat.Location.Player });
		// Balances: 100,000 - 1,000 = 99,000 for me, and 50,000 - 5,000 - 40,000 = 5,000 for
		// other.
		Assert.Equal("99,000 5,000", seats[0].moneyLabel.text + " " + seats[1].moneyLabel.text);
		// The total and the player spot show only the local user's bets, so 1,000, and the banker
		// spot stays hidden because "me" has no banker bet.
		Assert.Equal("1,000", model.totalBetView.label.text);
		// A seat's chip label sums that user's bets on every spot: 5,000 + 40,000.
		Assert.Equal("45,000", model.chipViewRoot.transform.Find("Chips1").GetComponent<UserChipView>().chipLabel.text);
		Assert.True(player.gameObject.activeSelf);
		Assert.Equal("1,000", player.label.text);
		Assert.False(banker.gameObject.activeSelf);
		Assert.False(seats[0].maxBettingUserMark.PlayerDefault.activeSelf);
		// The squeeze mark for each side goes to the largest bet on it: other's 40,000 beats my
		// 1,000 on player, and other alone bet banker.
		Assert.True(seats[1].maxBettingUserMark.PlayerDefault.activeSelf);
		Assert.True(seats[1].maxBettingUserMark.BankerDefault.activeSelf);

		// When a user leaves, its seat empties and its marks pass on: player goes to me, with
		// 1,000, and banker goes to nobody. The squeeze user stored for the result follows.
		users.LeaveUser(new TableUserInfo { userid = "other" });
		Assert.False(seats[1].userRoot.activeSelf);
		Assert.False(seats[1].maxBettingUserMark.BankerDefault.activeSelf);
		Assert.True(seats[0].maxBettingUserMark.PlayerDefault.activeSelf);
		Assert.Equal("me", GameInfoManager.Instance.GameResultInfo.player_pip_user);

		GameInfoManager.Instance.GameResultInfo = new BaccaratGameResult
		{
			win = BetResult.Bet.player,
			payout = new[] { new PayOutData { userid = "me", getPlay = 2000, getTotal = 2000, totalMoney = 101000 } },
			betinfo = new[] { new Betinfo { userid = "me" } },
			levelup = new[] { new LevelUpData { userid = "me", new_level = 8 } },
		};
		// The payout credits totalMoney to the seat and to the user's balance, applies the
		// level-up, and clears the local bets back to 0.
		users.NaturalWinner();
		users.Payout();
		Assert.True(seats[0].winEffect.activeSelf);
		Assert.True(TableUIController.Instance.myWinImage.activeSelf);
		Assert.Equal("101,000 Lv.8 8", seats[0].moneyLabel.text + " " + seats[0].levelLabel.text + " " + TablePopupUIController.Instance.levelUpLabel.text);
		Assert.Equal(101000, GameInfoManager.Instance.UserInfo.balance);
		Assert.Equal("0", model.totalBetView.label.text);
		Assert.False(player.gameObject.activeSelf);
	}

	[Fact]
	public void EachHandShowsOneSqueezeMarkAndALeaversBetsStopCounting()
	{
		Seats(out UserUIView[] seats);
		UserController users = UserController.Instance;
		users.Bet(new BetUser { userid = "me", betMoney = 1000, betType = Baccarat.Location.Banker });
		users.Bet(new BetUser { userid = "me", betMoney = 2000, betType = Baccarat.Location.Player });
		users.Bet(new BetUser { userid = "other", betMoney = 3000, betType = Baccarat.Location.Player });
		Assert.False(seats[0].maxBettingUserMark.PlayerDefault.activeSelf);
		Assert.True(seats[0].maxBettingUserMark.BankerDefault.activeSelf);
		Assert.True(seats[1].maxBettingUserMark.PlayerDefault.activeSelf);

		users.LeaveUser(new TableUserInfo { userid = "other" });
		// "third" takes the free seat 1. Other's 3,000 no longer counts, so third's 2,500 beats my
		// 2,000 and the player mark moves to seat 1.
		users.EnterUser(new PririlinUserInfo { useruid = "third", name = "Third", balance = 50000, profile_img_url = "http://" + server.Address + "/picture" });
		users.Bet(new BetUser { userid = "third", betMoney = 2500, betType = Baccarat.Location.Player });
		Assert.True(seats[1].maxBettingUserMark.PlayerDefault.activeSelf);
		Assert.False(seats[0].maxBettingUserMark.PlayerDefault.activeSelf);

		GameInfoManager.Instance.GameResultInfo = new BaccaratGameResult { payout = new PayOutData[0], betinfo = new Betinfo[0], levelup = new LevelUpData[0] };
		// A new hand after Payout: third's 1,000 is the only player bet. A user who enters and
		// leaves again without betting does not move the mark.
		users.Payout();
		users.Bet(new BetUser { userid = "third", betMoney = 1000, betType = Baccarat.Location.Player });
		users.EnterUser(new PririlinUserInfo { useruid = "fourth", name = "Fourth", balance = 50000, profile_img_url = "http://" + server.Address + "/picture" });
		users.LeaveUser(new TableUserInfo { userid = "fourth" });
		Assert.True(seats[1].maxBettingUserMark.PlayerDefault.activeSelf);
		Assert.False(seats[0].maxBettingUserMark.PlayerDefault.activeSelf);
	}

	[Fact]
	public void ClearingASeatsChipsPassesItsMarksOnAndAFullClearEmptiesTheLocalBets()
	{
		UserModel model = Seats(out UserUIView[] seats);
		UserController users = UserController.Instance;
		users.Bet(new BetUser { userid = "me", betMoney = 5000, betType = Baccarat.Location.Banker });
		users.Bet(new BetUser { userid = "other", betMoney = 3000, betType = Baccarat.Location.Player });
		users.Bet(new BetUser { userid = "other", betMoney = 4000, betType = Baccarat.Location.Banker });
		// Clearing my chips removes my 5,000 banker bet, so other's 4,000 takes the banker mark.
		users.ClearChip("me");
		Assert.True(seats[1].maxBettingUserMark.PlayerDefault.activeSelf);
		Assert.True(seats[1].maxBettingUserMark.BankerDefault.activeSelf);
		Assert.False(seats[0].maxBettingUserMark.BankerDefault.activeSelf);

		users.Bet(new BetUser { userid = "me", betMoney = 1000, betType = Baccarat.Location.Player });
		// A null user clears every seat, and with it the local total and bet spots.
		users.ClearChip(null);
		Assert.Equal("0", model.totalBetView.label.text);
		Assert.False(model.betViewDic[Baccarat.Location.Player].gameObject.activeSelf);

		double balance = GameInfoManager.Instance.UserInfo.balance;
		// Setting another user's money must not touch the local user's balance.
		users.SetRealMoney("other", 7777);
		Assert.Equal(balance, GameInfoManager.Instance.UserInfo.balance);
	}

	[Fact]
	public void OnlyASeatThatWonTheRoundPlaysTheWinEffectAtThePayout()
	{
		UserModel model = Seats(out _);
		// Other bet banker while player won; other's payout entry has no winnings, so only my chip
		// view (seat 0) shows the win effect.
		UserController.Instance.Bet(new BetUser { userid = "other", betMoney = 5000, betType = Baccarat.Location.Banker });
		GameInfoManager.Instance.GameResultInfo = new BaccaratGameResult
		{
			win = BetResult.Bet.player,
			payout = new[] { new PayOutData { userid = "me", getPlay = 2000, getTotal = 2000, totalMoney = 101000 }, new PayOutData { userid = "other", totalMoney = 45000 } },
		};
		UserController.Instance.Payout();

		UserChipView[] chips = model.chipViewRoot.GetComponentsInChildren<UserChipView>();
		// The chip views come back in child order, Chips0 then Chips1.
		Assert.Equal("True False", chips[0].winEffect.activeSelf + " " + chips[1].winEffect.activeSelf);
	}

	/// A dealt card as the table scene holds it: the Piping and card view, the "Card" mesh with its bend, the touch areas.
	static Piping Card()
	{
		GameObject go = new GameObject("FirstPlayer");
		// The card object is built inactive and activated after all its parts exist;
		// PipingOn(true) then hands the squeeze to this client.
		go.SetActive(false);
		new GameObject("Card").transform.parent = go.transform;
		go.transform.Find("Card").gameObject.AddComponent<MegaModifier>();
		go.AddComponent<TableCardView>();
		Piping piping = go.AddComponent<Piping>();
		piping.rotArea = new GameObject("Rot"); piping.verticalArea = new GameObject("Vertical"); piping.horizontalArea = new GameObject("Horizontal");
		piping.touchBottom = new GameObject("Bottom"); piping.touchSide = new GameObject("Side"); piping.touchCenterLeft = new GameObject("Left"); piping.touchCenterRight = new GameObject("Right");
		go.SetActive(true);
		piping.PipingOn(true);
		return piping;
	}

	[Fact]
	public void DraggingTheCardSqueezesItOpenAndSendsTheLevel()
	{
		Socket();
		Piping piping = Card();
		PipingTouchArea area = Make<PipingTouchArea>("BottomArea");
		area.piping = piping;
		area.type = Piping.Type.BottomCenter;
		MegaModifier bend = piping.transform.Find("Card").GetComponent<MegaModifier>();
		bool opened = false;
		// The callback records that the squeeze opened the card.
		piping.PipingCardOpenAction = () => opened = true;

		Input.mousePosition = new Vector3(0, 0, 0);
		// SendMessage calls the touch area's mouse handlers directly, as the engine would on a
		// click; Input.mousePosition is set before each call.
		area.SendMessage("OnMouseDown", null);
		Input.mousePosition = new Vector3(0, 200, 0);
		area.SendMessage("OnMouseDrag", null);
		// A 200-unit upward drag bends the card's z offset to 1.5; the bottom touch hint hides
		// once the drag starts.
		Assert.Equal(1.5f, bend.Offset.z, 3);
		Assert.False(piping.touchBottom.activeSelf);
		Input.mousePosition = new Vector3(0, 400, 0);
		// A 400-unit drag opens the card and turns the mesh by mirroring its x scale to -1.
		area.SendMessage("OnMouseDrag", null);

		Assert.True(opened);
		Assert.True(piping.card.IsOpen);
		Assert.Equal(-1f, piping.transform.Find("Card").localScale.x);
		// Each received entry starts with the six-letter event name and one more character, so
		// Substring(7) leaves the JSON. Two levels went out, 50 then 100.
		Assert.Equal(new[] { 50, 100 }, table.Received.Where(r => r.StartsWith("piping")).Select(r => (int)LitJson.JsonMapper.ToObject(r.Substring(7))["level"]));
	}

	[Fact]
	public void ALevelFromTheServerOpensTheCardAndTurningItSwitchesTheSqueeze()
	{
		Socket();
		TableUIController ui = Make<TableUIController>("TableUI");
		ui.playerOpenLabel = Make<UILabel>("PlayerOpen");
		Piping piping = Card();
		MegaModifier bend = piping.transform.Find("Card").GetComponent<MegaModifier>();
		// A Renderer on the card mesh is needed by the scene code that runs when this card opens.
		piping.transform.Find("Card").gameObject.AddComponent<Renderer>();

		RotArea rot = Make<RotArea>("RotArea");
		rot.piping = piping;
		// Pressing the rotate area turns the card 90 degrees, switches to the horizontal squeeze
		// with its side touch area, and tells the server with modeChange.
		rot.SendMessage("OnMouseDown", null);
		Assert.True(piping.horizontalArea.activeSelf);
		Assert.False(piping.verticalArea.activeSelf);
		Assert.True(piping.touchSide.activeSelf);
		Assert.Equal(90f, piping.transform.rotation.eulerAngles.y);
		Assert.Contains(table.Received, r => r.StartsWith("piping") && r.Contains("\"modeChange\":true") && r.Contains("\"mode\":1"));

		// A second client on the same table server plays the other user; its piping events come
		// back to the scene's socket.
		var other = new SocketIOClient.Client(table.Address);
		other.Connect("/");
		other.Emit("piping", "{\"tablenum\":\"101\",\"userid\":\"other\",\"level\":50,\"modeChange\":false,\"order\":0,\"mode\":1,\"type\":2}");
		// The answer is delivered on the frame loop, so a frame must run before the bend can
		// change.
		EngineLoop.Frame();
		// The expected bend for level 50 is written as the same interpolation the scene is
		// expected to use.
		Assert.Equal(Mathf.Lerp(3f, -0.5f, 0.51f), bend.Offset.z, 3);
		Assert.False(piping.card.IsOpen);
		other.Emit("piping", "{\"tablenum\":\"101\",\"userid\":\"other\",\"level\":95,\"modeChange\":false,\"order\":0,\"mode\":1,\"type\":2}");
		EngineLoop.Frame();
		Assert.True(piping.card.IsOpen);
		Assert.Equal(-1f, piping.transform.Find("Card").localScale.x);
		// Level 95 opens the card from the server's side; the player open label then reads "1".
		Assert.Equal("1", ui.playerOpenLabel.text);
	}

	/// The shuffle and cut objects of the table scene: eleven card slots, the deck cut in two meshes of ten cards.
	static CardShuffle Shuffle()
	{
		CardShuffle shuffle = Make<CardShuffle>("CardShuffle");
		shuffle.cards11 = new GameObject("Cards11"); shuffle.cardShuffles = new GameObject("CardShuffles"); shuffle.cardShuffleBG = new GameObject("BG");
		// The card slots and each slot's card start hidden; the shuffle code shows them one by
		// one.
		shuffle.cards11.SetActive(false);
		for (int i = 1; i <= 11; i++)
		{
			GameObject pos = new GameObject(string.Format("CardPos{0:d2}", i));
			pos.transform.parent = shuffle.cards11.transform;
			pos.SetActive(false);
			new GameObject("Card").AddComponent<Renderer>().transform.parent = pos.transform;
		}
		shuffle.heartTexture = new Texture2D(4, 4);
		CardCutting cut = shuffle.cardCutting = Make<CardCutting>("CardCutting", false);
		cut.anim = MakeAnimation(cut.gameObject, "Cut");
		cut.c = Make<Camera>("Camera");
		cut.coll = Make<BoxCollider>("Deck");
		// The deck collider's bounds are 10 wide, centred at 0; the cut point comes from where the
		// touch lands on it.
		cut.coll.bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(10, 2, 1));
		cut.mesh1 = new GameObject("Mesh1");
		MakeAnimation(cut.mesh1, "Move");
		cut.mesh2 = new GameObject("Mesh2");
		// Mesh2 holds the ten cards that the cut splits between the two meshes.
		for (int i = 1; i <= 10; i++)
			new GameObject(string.Format("Cardshuffle{0:d2}", i)).transform.parent = cut.mesh2.transform;
		return shuffle;
	}

	[Fact]
	public void TheCuttingUserCutsTheDeckWhereTheTouchEnds()
	{
		Socket();
		GlobalVariables.cardCuttingUser = "me";
		CardShuffle shuffle = Shuffle();
		CardCutting cut = shuffle.cardCutting;
		cut.gameObject.SetActive(true);
		EngineLoop.Frame();
		// Enabling the cutter for the cutting user turns the deck collider on.
		Assert.True(cut.coll.enabled);

		// A touch that ends at screen 0,0 ends the cut; touches are cleared again right after the
		// frame so later frames do not see it.
		Input.touches = new[] { new Touch { position = new Vector2(0, 0), phase = TouchPhase.Ended } };
		EngineLoop.Frame();
		Input.touches = new Touch[0];
		// The cut sends card_cut_end with the cut point 4.8, disables the collider and starts the
		// cut animation; the next frame moves the cut marker there.
		Assert.Contains(table.Received, r => r.StartsWith("card_cut_end") && r.Contains("4.8"));
		Assert.False(cut.coll.enabled);
		Assert.True(cut.anim.isPlaying);
		EngineLoop.Frame();
		Assert.Equal(4.8f, cut.transform.localPosition.x, 3);

		cut.gameObject.AddComponent<Cutter>().cardCutting = cut;
		// The cut animation's end callback moves five of the cards to mesh1. Two seconds then
		// slide mesh2 to -4.9, and mesh1's move callback followed by two more seconds brings mesh1
		// to 4.9.
		cut.GetComponent<Cutter>().animComplete();
		Assert.Equal(5, cut.mesh1.transform.childCount);
		EngineLoop.Run(2f);
		Assert.Equal(-4.9f, cut.mesh2.transform.localPosition.x, 2);
		cut.mesh1.AddComponent<Mesh1>().cardCutting = cut;
		cut.mesh1.GetComponent<Mesh1>().cardMoveComplete();
		EngineLoop.Run(2f);
		Assert.Equal(4.9f, cut.mesh1.transform.localPosition.x, 2);
	}

	[Fact]
	public void TheShuffleDealsTheCardsOpensTheFirstAndShowsTheCardsLeft()
	{
		// Login is needed because the card count shown after the shuffle comes from the game
		// server.
		Login(new[] { 1, 5, 9 }, new int[0]);
		GlobalVariables.SelectedTableID = 101;
		TableUIController ui = Make<TableUIController>("TableUI");
		ui.tableInfoView = Make<TableInfoView>("TableInfo");
		ui.tableInfoView.cardCountLabel = Make<UILabel>("Cards");
		CardShuffle shuffle = Shuffle();

		// The first slot gets the suit's texture with the UV offset for the card given.
		shuffle.DrawCards(5, Baccarat.CardType.heart);
		Material first = shuffle.cards11.transform.Find("CardPos01/Card").GetComponent<Renderer>().material;
		Assert.Same(shuffle.heartTexture, first.mainTexture);
		Assert.Equal(CardUtils.GetUVOffset(5), first.offsets["_MainTex"]);
		Assert.True(shuffle.cards11.activeSelf);
		Assert.False(shuffle.cardShuffles.activeSelf);
		// After one second six slots are active; GetComponentsInChildren skips inactive slots.
		EngineLoop.Run(1f);
		Assert.Equal(6, shuffle.cards11.GetComponentsInChildren<Renderer>().Length);
		// RunUntil waits for the server's card count; six more seconds hide every slot again.
		RunUntil(() => ui.tableInfoView.cardCountLabel.text == "401");
		EngineLoop.Run(6f);
		Assert.Empty(shuffle.cards11.GetComponentsInChildren<Renderer>());
	}

	[Fact]
	public void TheTableResetPopupAsksTheServerToResetOrReopensTheJoinView()
	{
		Socket();
		GlobalVariables.CurMinBet = 1000;
		TablePopupUIController popup = Make<TablePopupUIController>("TablePopup");
		popup.joinView = Make<UILabel>("JoinView", false).gameObject;
		TableResetPopupView reset = Make<TableResetPopupView>("ResetPopup");
		reset.chipLabel = Make<UILabel>("Chips");
		// The game controller's board is reset along with the table's scores.
		Make<GameController>("GameController").bigRoadMarker = Board(S.player, S.banker);

		reset.Init();
		// The label shows ten times the current minimum bet: 1000 gives "10000 chips".
		Assert.Equal("10000 chips", reset.chipLabel.text);
		// OK sends table_reset for table 101, empties the scoreboard and hides the popup.
		reset.OnResetOk();
		Assert.Contains(table.Received, r => r.StartsWith("table_reset") && r.Contains("\"tablenum\":\"101\""));
		Assert.Empty(GameInfoManager.Instance.CurTableInfo.table.scoreboard);
		Assert.False(reset.gameObject.activeSelf);

		reset.gameObject.SetActive(true);
		GameInfoManager.Instance.CurTableInfo.table.scoreboard.Add(S.tie);
		// Cancel also empties the scoreboard but reopens the join view and sends nothing, so the
		// table_reset from OK stays the only one.
		reset.OnResetCancel();
		Assert.Empty(GameInfoManager.Instance.CurTableInfo.table.scoreboard);
		Assert.True(popup.joinView.activeSelf);
		Assert.Single(table.Received, r => r.StartsWith("table_reset"));
	}

	static LobbyBetGroupButtonView Group(Baccarat.BetGroup group)
	{
		LobbyBetGroupButtonView view = Make<LobbyBetGroupButtonView>("Group" + group);
		view.betGroupType = group;
		view.betGroupLabel = Make<UILabel>("Name"); view.betGroupSprite = Make<UISprite>("Selected"); view.betRangeLabel = Make<UILabel>("Range");
		return view;
	}

	[Fact]
	public void TheLobbyLogsInShowsTheBetGroupsTablesAndJackpotAndABetGroupSetsTheBets()
	{
		GlobalVariables.IsLogin = false;
		Make<ServerAddress>("ServerAddress").Address = server.Address;
		Make<EventManager>("EventManager");
		// The daily event with a stamp and the under bar's balloon and bonus objects are filled
		// because the lobby's login path reads them.
		Make<LoadingUIController>("Loading").LoadingUIRoot = new GameObject("LoadingRoot");
		GlobalVariables.loginPacket.daily_event = new[] { new LoginPacket.DailyEvent { daily_stamp = 1 } };
		CommonUnderView under = Make<CommonUnderView>("Under");
		under.newMailCntBalloon = new GameObject("MailBalloon");
		under.bonusTimeButton = new GameObject("Collect");
		Make<CommonManager>("CommonManager").m_UnderView = under;
		LobbyUIController lobby = Make<LobbyUIController>("LobbyUI");
		lobby.moneyLabel = Make<UILabel>("Money"); lobby.levelLabel = Make<UILabel>("Level"); lobby.jackpotLabel = Make<UILabel>("Jackpot");
		lobby.greenBetGroupButtonView = Group(Baccarat.BetGroup.Green); lobby.blueBetGroupButtonView = Group(Baccarat.BetGroup.Blue); lobby.redBetGroupButtonView = Group(Baccarat.BetGroup.Red);
		lobby.tableItem = Make<LobbyBigRoadMarker>("TableItem", false);
		Make<UILabel>("Name").transform.parent = lobby.tableItem.transform;
		lobby.tableGrid = new GameObject("Tables").transform;
		lobby.bestTableMarker = Make<LobbyBestBigRoadMarker>("Best", false);
		lobby.bestTableMarker.grid = new GameObject("BestGrid").transform;
		lobby.bestTableLabel = Make<UILabel>("BestName");

		// Making LobbyGameController starts the whole lobby flow: login, then money, tables and
		// jackpot, all answered on the frame loop.
		Make<LobbyGameController>("LobbyGameController");
		RunUntil(() => lobby.jackpotLabel.text != "" && lobby.tableGrid.childCount == 6 && lobby.moneyLabel.text != "");
		Assert.True(GlobalVariables.IsLogin);
		// The jackpot is shown in thousands with a K.
		Assert.Equal("100,000 Lv.1 12,345K", lobby.moneyLabel.text + " " + lobby.levelLabel.text + " " + lobby.jackpotLabel.text);
		Assert.Equal("1,000 - 100,000", lobby.blueBetGroupButtonView.betRangeLabel.text);
		Assert.NotNull(lobby.tableGrid.Find("Table106"));

		// Choosing the blue group sets the bet range and chip id and highlights only that group's
		// button.
		new BattingSelectAction(Baccarat.BetGroup.Blue).ClickAction();
		Assert.Equal("1000 100000", GlobalVariables.CurMinBet + " " + GlobalVariables.CurMaxBet);
		Assert.Equal(3, GlobalVariables.SelectedChipID);
		Assert.True(lobby.blueBetGroupButtonView.betGroupSprite.gameObject.activeSelf);
		Assert.False(lobby.greenBetGroupButtonView.betGroupSprite.gameObject.activeSelf);
		// After a group is chosen the lobby fetches that group's tables and jackpot again, so the
		// list now holds table 201.
		RunUntil(() => lobby.tableGrid.Find("Table201") != null && lobby.jackpotLabel.text == "24,691K");
	}
}
