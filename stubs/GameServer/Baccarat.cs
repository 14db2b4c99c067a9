// Part of the game-server stand-in (GameServer.cs): the URIs of the baccarat lobby and tables.
// Each bet group has six tables whose score history (Table.Score numbers) is drawn once per account;
// the table server stand-in (BaccaratTableServer) finds the account of a table user and adds its hands.
using System.Collections.Generic;
using System.Linq;

public partial class GameServer
{
	public partial class Account
	{
		public Dictionary<int, List<int>> baccaratTables;
	}

	public double BaccaratJackpot = 12345678;

	object AnswerBaccarat(Request request, Account account)
	{
		var f = request.fields;
		switch (request.uri)
		{
			case "/table/bet-group":
				return new[] { BetGroup(1, 100, 10000, 1), BetGroup(2, 1000, 100000, 10), BetGroup(3, 10000, 1000000, 20) };
			case "/baccarat/chip":
				var chips = new List<object>();
				double[] values = { 100, 500, 1000, 5000, 10000, 50000 };
				for (int i = 0; i < values.Length; i++)
					chips.Add(new Dictionary<string, object> { { "ID", i + 1 }, { "User_Chip", values[i] } });
				return chips;
			case "/baccarat/jackpot":
				return new Dictionary<string, object> { { "grand_jackpot", BaccaratJackpot * int.Parse(f.GetValueOrDefault("bet_group", "1")) } };
			case "/baccarat/lobby":
				int group = int.Parse(f.GetValueOrDefault("bet_group", "1"));
				var data = new List<object>();
				for (int num = group * 100 + 1; num <= group * 100 + 6; num++)
					data.Add(new Dictionary<string, object> { { "num", num }, { "scoreboard", BaccaratTable(account, num) } });
				return new Dictionary<string, object> { { "data", data } };
			case "/baccarat/table-score":
				var scores = BaccaratTable(account, int.Parse(f.GetValueOrDefault("tablenum", "101")));
				return new Dictionary<string, object> { { "cards", 416 - scores.Count * 5 } };
			case "/baccarat/join":
				int join = int.Parse(f.GetValueOrDefault("tablenum", "101"));
				return new Dictionary<string, object> { { "table", new Dictionary<string, object> { { "num", join }, { "scoreboard", BaccaratTable(account, join) } } } };
		}
		return null;
	}

	static Dictionary<string, object> BetGroup(int id, double min, double max, int level)
	{
		return new Dictionary<string, object> { { "ID", id }, { "Min_Bet", min }, { "Max_Bet", max }, { "Min_Level", level } };
	}

	/// <summary>The account of a table user (its useruid) and its scores of the table.</summary>
	internal Account BaccaratUser(string useruid, int num, out List<int> scores)
	{
		lock (gate)
		{
			Account account = accounts.Values.FirstOrDefault(a => a.useruid == useruid);
			scores = account == null ? null : BaccaratTable(account, num);
			return account;
		}
	}

	/// <summary>Player 44.6%, Banker 45.8%, Tie 9.6%; each pair about one hand in thirteen.</summary>
	List<int> BaccaratTable(Account account, int num)
	{
		if (account.baccaratTables == null) account.baccaratTables = new Dictionary<int, List<int>>();
		if (!account.baccaratTables.TryGetValue(num, out List<int> scores))
		{
			scores = new List<int>();
			int hands = random.Next(10, 60);
			for (int i = 0; i < hands; i++)
			{
				double r = random.NextDouble();
				int first = r < 0.446 ? 1 : r < 0.904 ? 5 : 9;
				int pairs = (random.Next(13) == 0 ? 1 : 0) + (random.Next(13) == 0 ? 2 : 0);
				scores.Add(first + pairs);
			}
			account.baccaratTables[num] = scores;
		}
		return scores;
	}
}
