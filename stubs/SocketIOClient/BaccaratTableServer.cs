// Plain stand-in for the baccarat table server behind the socket client, not a rebuild of it: it
// keeps who sits at which table (from each event's userid and tablenum), hands a squeeze step on to
// the table's other users, answers the cut with the cut for everyone at the table, and on a reset
// clears the user's scores of the table (kept per account by the game-server stand-in).
// With the game-server stand-in it also runs each table's rounds on the frame loop: a user who enters
// is seated with a few stand-in users; a new shoe (Decks decks shuffled by a seeded System.Random)
// brings the shuffle, the cut by the richest seat (a stand-in user cuts at once) and the burn; then
// betting (the stand-in users bet too), the deal by the drawing rules, the squeeze of each hand by its
// top bettor (a stand-in user at once, the user until both cards are open or SqueezeTime is up), and
// the result with each seat's payout. The user's stakes and payouts go to the game-server account,
// each hand to the account's scores of the table.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using SocketIOClient;
using UnityEngine;

public class BaccaratTableServer : SocketServer
{
	class Seat
	{
		public Client client;
		public string userid;
		public int level;
		public double money;
		public double[] bets = new double[6];
		public GameServer.Account account;
		public List<int> scores;
	}

	class Game
	{
		public string table;
		public double minBet;
		public List<Seat> seats = new List<Seat>();
		public List<int[]> shoe = new List<int[]>();
		public bool running, betting, cut;
		public HashSet<int> opened = new HashSet<int>();
	}

	public float BetTime = 10f, SqueezeTime = 10f;
	public int Decks = 8;

	readonly Dictionary<Client, string> tables = new Dictionary<Client, string>();
	readonly Dictionary<string, Game> games = new Dictionary<string, Game>();
	readonly GameServer gameServer;
	readonly System.Random random;
	MonoBehaviour host;

	/// <summary>Every event received, as "name json".</summary>
	public readonly List<string> Received = new List<string>();

	public BaccaratTableServer(string address, GameServer gameServer = null, int seed = 0) : base(address)
	{
		this.gameServer = gameServer;
		random = new System.Random(seed);
	}

	internal override void Receive(Client client, string eventName, string json)
	{
		Received.Add(eventName + " " + json);
		JsonData data = JsonMapper.ToObject(json);
		string table = (string)data["tablenum"];
		tables[client] = table;
		games.TryGetValue(table, out Game game);
		Seat seat = game == null ? null : game.seats.Find(s => s.userid == (string)data["userid"]);
		switch (eventName)
		{
			case "enter":
				if (gameServer != null)
					Enter(client, (string)data["userid"], table);
				break;
			case "bet":
				if (seat != null && game.betting)
					Bet(game, seat, (int)data["betType"], Convert.ToDouble(data["betMoney"].ToString(), System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "piping":
				foreach (var other in tables)
					if (other.Key != client && other.Value == table)
						Send(other.Key, eventName, json);
				if (game != null && (int)data["level"] >= 90)
					game.opened.Add((int)data["order"]);
				break;
			case "card_cut_end":
				All(table, "card_cut", json);
				if (game != null)
					game.cut = true;
				break;
			case "table_reset":
				if (seat != null)
					seat.scores.Clear();
				break;
			case "exit":
				Leave(client);
				break;
		}
	}

	internal override void Leave(Client client)
	{
		base.Leave(client);
		tables.Remove(client);
		foreach (Game game in games.Values)
			game.seats.RemoveAll(s => s.client == client);
	}

	void Enter(Client client, string userid, string table)
	{
		if (!games.TryGetValue(table, out Game game))
		{
			games[table] = game = new Game { table = table, minBet = Math.Pow(10, int.Parse(table) / 100 + 1) };
			for (int i = random.Next(2, 4); i > 0; i--)
				game.seats.Add(new Seat { userid = random.Next(100000, 999999).ToString(), level = random.Next(1, 30), money = random.Next(5, 50) * 100 * game.minBet });
		}
		Seat seat = new Seat { client = client, userid = userid };
		seat.account = gameServer.BaccaratUser(userid, int.Parse(table), out seat.scores);
		if (seat.account == null)
			return;
		seat.level = seat.account.level;
		seat.money = seat.account.balance;
		game.seats.RemoveAll(s => s.userid == userid);
		game.seats.Insert(0, seat);
		All(table, "enter", Payload(game, "users", Users(game)));
		if (game.running)
			return;
		game.running = true;
		if (host == null)
		{
			host = new GameObject("BaccaratTableServer").AddComponent<MonoBehaviour>();
			UnityEngine.Object.DontDestroyOnLoad(host.gameObject);
		}
		host.StartCoroutine(Rounds(game));
	}

	IEnumerator Rounds(Game game)
	{
		while (game.seats.Any(s => s.client != null))
		{
			if (game.shoe.Count < 16)
			{
				game.shoe.Clear();
				for (int i = 0; i < Decks * 52; i++)
					game.shoe.Insert(random.Next(game.shoe.Count + 1), new[] { i % 13 + 1, i / 13 % 4 });
				Seat cutter = game.seats.OrderByDescending(s => s.money).First();
				game.cut = false;
				All(game.table, "shuffle", Payload(game, "userid", cutter.userid));
				if (cutter.client == null)
				{
					yield return new WaitForSeconds(2f);
					All(game.table, "card_cut", Payload(game, "userid", cutter.userid, "pos", random.Next(10, 90) / 10.0));
					game.cut = true;
				}
				while (!game.cut && game.seats.Any(s => s.client != null))
					yield return null;
				yield return new WaitForSeconds(2f);
				int[] burn = Draw(game);
				for (int i = Value(burn) == 0 ? 10 : Value(burn); i > 0; i--)
					Draw(game);
				All(game.table, "burn", Payload(game, "num", burn[0], "type", burn[1]));
				yield return new WaitForSeconds(5f);
			}

			foreach (Seat seat in game.seats)
				seat.bets = new double[6];
			game.betting = true;
			All(game.table, "betting_start", Payload(game, "users", Users(game)));
			foreach (Seat seat in game.seats.Where(s => s.client == null).ToList())
			{
				yield return new WaitForSeconds(1f);
				Bet(game, seat, random.Next(2), game.minBet * random.Next(1, 6));
			}
			yield return new WaitForSeconds(BetTime);
			game.betting = false;
			All(game.table, "betting_end", Payload(game));

			var hands = new[] { new List<int[]>(), new List<int[]>() };
			for (int order = 0; order < 4; order++)
				Card(game, hands[order % 2], order, false);
			for (int hand = 0; hand < 2; hand++)
			{
				Seat pip = game.seats.Where(s => s.bets[hand] > 0).OrderByDescending(s => s.bets[hand]).FirstOrDefault();
				string pipUser = pip == null ? "" : pip.userid;
				All(game.table, "piping_start", Payload(game, "userid", pipUser, "hand", hand));
				game.opened.Clear();
				if (pip != null && pip.client == null)
					for (int order = hand; order < 4; order += 2)
					{
						yield return new WaitForSeconds(1f);
						All(game.table, "piping", Payload(game, "userid", pipUser, "level", 100, "modeChange", false, "order", order, "mode", 0, "type", 2));
					}
				else if (pip != null)
					for (float end = Time.time + SqueezeTime; Time.time < end && game.opened.Count < 2;)
						yield return null;
				yield return new WaitForSeconds(1f);
				All(game.table, "piping_end", Payload(game, "userid", pipUser, "hand", hand));
			}
			// The third-card rules: the Player draws on 0-5; the Banker draws on 0-2, on 3-6 as the Player's third card says, or on 0-5 when the Player stood.
			int player = Total(hands[0]), banker = Total(hands[1]);
			int third = -1;
			if (player < 8 && banker < 8)
			{
				if (player <= 5)
				{
					third = Value(Card(game, hands[0], 4, true));
					yield return new WaitForSeconds(1f);
				}
				if (third < 0 ? banker <= 5 : banker <= 2 || banker == 3 && third != 8 || banker == 4 && third >= 2 && third <= 7
					|| banker == 5 && third >= 4 && third <= 7 || banker == 6 && (third == 6 || third == 7))
				{
					Card(game, hands[1], 5, true);
					yield return new WaitForSeconds(1f);
				}
			}
			Result(game, hands);
			yield return new WaitForSeconds(5f);
		}
		game.running = false;
	}

	void Bet(Game game, Seat seat, int location, double money)
	{
		if (seat.money < money)
			return;
		seat.money -= money;
		seat.bets[location] += money;
		if (seat.account != null)
			gameServer.BlackjackPay(seat.account.userid, -money);
		All(game.table, "bet", Payload(game, "userid", seat.userid, "betMoney", money, "betType", location));
	}

	/// <summary>Player pays 1 to 1, Banker 0.95 to 1, Tie 8 to 1 (a tie gives the Player and Banker bets back), each pair 11 to 1.</summary>
	void Result(Game game, List<int[]>[] hands)
	{
		int player = Total(hands[0]), banker = Total(hands[1]);
		int win = player > banker ? 0 : banker > player ? 1 : 2;
		bool pp = hands[0][0][0] == hands[0][1][0], bp = hands[1][0][0] == hands[1][1][0];
		var payout = new List<object>();
		foreach (Seat seat in game.seats)
		{
			double[] get = { win == 0 ? seat.bets[0] * 2 : 0, win == 1 ? seat.bets[1] * 1.95 : 0, win == 2 ? seat.bets[2] * 9 : 0, pp ? seat.bets[3] * 12 : 0, bp ? seat.bets[4] * 12 : 0 };
			double total = get.Sum() + (win == 2 ? seat.bets[0] + seat.bets[1] : 0);
			seat.money += total;
			if (seat.account != null)
				seat.money = gameServer.BlackjackPay(seat.account.userid, total);
			payout.Add(new Dictionary<string, object> { { "userid", seat.userid }, { "getPlay", get[0] }, { "getBanker", get[1] }, { "getTie", get[2] },
				{ "getPP", get[3] }, { "getBP", get[4] }, { "getTotal", total }, { "totalMoney", seat.money } });
		}
		int score = (win == 0 ? 1 : win == 1 ? 5 : 9) + (pp ? 1 : 0) + (bp ? 2 : 0);
		foreach (Seat seat in game.seats.Where(s => s.scores != null))
			seat.scores.Add(score);
		string Pip(int hand) { Seat pip = game.seats.Where(s => s.bets[hand] > 0).OrderByDescending(s => s.bets[hand]).FirstOrDefault(); return pip == null ? "" : pip.userid; }
		All(game.table, "result", Payload(game, "win", win, "player_pip_user", Pip(0), "banker_pip_user", Pip(1), "payout", payout,
			"betinfo", game.seats.Select(s => new Dictionary<string, object> { { "userid", s.userid } }).ToList(), "levelup", new List<object>(),
			"player", player, "banker", banker, "score", score));
	}

	int[] Card(Game game, List<int[]> hand, int order, bool open)
	{
		int[] card = Draw(game);
		hand.Add(card);
		All(game.table, "card", Payload(game, "order", order, "num", card[0], "type", card[1], "open", open));
		return card;
	}

	int[] Draw(Game game)
	{
		int[] card = game.shoe[game.shoe.Count - 1];
		game.shoe.RemoveAt(game.shoe.Count - 1);
		return card;
	}

	static int Value(int[] card)
	{
		return card[0] >= 10 ? 0 : card[0];
	}

	static int Total(List<int[]> cards)
	{
		return cards.Sum(Value) % 10;
	}

	List<object> Users(Game game)
	{
		return game.seats.Select(s => (object)new Dictionary<string, object> { { "useruid", s.userid }, { "userid", s.userid }, { "name", "User " + s.userid },
			{ "level", s.level }, { "balance", s.money }, { "profile_img_url", "http://" + gameServer.Address + "/picture" } }).ToList();
	}

	static string Payload(Game game, params object[] pars)
	{
		var payload = new Dictionary<string, object> { { "tablenum", game.table } };
		for (int i = 0; i < pars.Length; i += 2)
			payload[(string)pars[i]] = pars[i + 1];
		return JsonMapper.ToJson(payload);
	}

	void All(string table, string eventName, string json)
	{
		foreach (var seat in tables.ToList())
			if (seat.Value == table)
				Send(seat.Key, eventName, json);
	}
}
