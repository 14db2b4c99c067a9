// Part of the game-server stand-in (GameServer.cs): the URIs of the slot machine (stage start, spin).
// A spin draws 15 plain symbols and pays its bet lines (3 or more equal symbols from the first reel
// along a line of the client's line table), unless a cheat flag a debug account sends forces an
// outcome: five in a row on line 1, a bonus, free spins, the grand jackpot or an ultimate win. Its line
// bet is the stake of a bonus round, its win the stake of the double-up.
using System.Collections.Generic;
using System.Linq;

public partial class GameServer
{
	public partial class Account
	{
		public double lastLineBet = 100;
		public int freeSpins;
		public int freeSpinTotal;
		public double freeSpinMoney;
	}

	public double GrandJackpot = 1000000;
	public int MinBet = 100;
	public int MaxBet = 500;

	// The client's pay lines (SlotBox's line table): each reel's row, line 1 first.
	static readonly string[] PayLines = { "11111", "22222", "00000", "21012", "01210", "12221", "10001", "22100", "00122", "10121",
		"12101", "21112", "01110", "21212", "01010", "11211", "11011", "22022", "00200", "20002", "02220", "10201", "12021", "20202", "02020" };
	static readonly Dictionary<int, double> LineFactor = new Dictionary<int, double> { { 3, 5 }, { 4, 20 }, { 5, 100 } };

	object AnswerSlot(Request request, Account account)
	{
		Dictionary<string, string> f = request.fields;
		switch (request.uri)
		{
			case "/slotgame/start":
				account.slotStage = int.Parse(f.GetValueOrDefault("game_id", "1"));
				return new Dictionary<string, object>
				{
					{ "result_code", 0 }, { "grand_jackpot_amount", GrandJackpot }, { "last_line_bet", (int)account.lastLineBet },
					{ "min_bet", MinBet }, { "max_bet", MaxBet }, { "slot_game_id", int.Parse(f.GetValueOrDefault("game_id", "1")) },
				};
			case "/slotgame/spin":
				return Spin(account, int.Parse(f["bet_line"]), double.Parse(f["bet_money"]), k => account.debug && f.GetValueOrDefault(k) == "True");
		}
		return null;
	}

	object Spin(Account account, int lines, double bet, System.Func<string, bool> cheat)
	{
		TakeSelectedFreeSpins(account);
		bool free = account.freeSpins > 0;
		double totalBet = lines * bet;
		if (!free && account.balance < totalBet) return Error(3001, "NOT_ENOUGH_BALANCE");
		if (free) account.freeSpins--;
		else account.balance -= totalBet;
		account.lastLineBet = account.minigameBet = bet;

		int[][] reels = Enumerable.Range(0, 5).Select(_ => Enumerable.Range(0, 3).Select(_ => random.Next(0, 11)).ToArray()).ToArray();
		var reply = new Dictionary<string, object> { { "result_code", 0 }, { "current_is_free_spin", free } };
		double win = 0;
		int[] all = { 0, 1, 2, 3, 4 };
		if (cheat("five_in_row") || cheat("ultimate"))
		{
			win = totalBet * (cheat("ultimate") ? 100 : 10);
			foreach (int[] reel in reels) reel[1] = 9;
			reply["normal_match"] = new[] { new Dictionary<string, object> { { "payline", 1 }, { "symbol", 9 }, { "count", 5 }, { "winmoney", win }, { "mArrBoxIndex", all } } };
		}
		else if (cheat("free_jackpot"))
		{
			win = GrandJackpot;
			GrandJackpot = 1000000;
			foreach (int[] reel in reels) reel[1] = 12;
			reply["jackpot_match"] = new[] { new Dictionary<string, object> { { "payline", 1 }, { "symbol", 12 }, { "count", 5 }, { "winmoney", win }, { "mArrBoxIndex", all } } };
		}
		else if (cheat("free_spin") || cheat("bonus_game"))
		{
			int symbol = cheat("free_spin") ? 13 : 14;
			int[][] cells = { new[] { 1, 2 }, new[] { 3, 2 }, new[] { 5, 2 } };
			foreach (int[] cell in cells) reels[cell[0] - 1][1] = symbol;
			if (symbol == 13)
			{
				reply["scatter_match"] = cells;
				account.freeSpins = account.freeSpinTotal = 10;
				account.freeSpinMoney = 0;
			}
			else
				reply["bonus_match"] = new Dictionary<string, object> { { "bonus_selected", BonusSelected(account) }, { "columns", cells }, { "payline", 0 } };
		}
		else
		{
			List<Dictionary<string, object>> matches = Pay(reels, lines, bet);
			win = matches.Sum(m => (double)m["winmoney"]);
			reply["normal_match"] = matches;
		}
		if (!free && !cheat("free_jackpot")) GrandJackpot += totalBet / 100;
		account.balance += win;
		account.doubleUpMoney = win;
		if (free || account.freeSpins > 0) account.freeSpinMoney += win;
		reply["reel_stops"] = reels;
		reply["reel_composition"] = reels;
		reply["win_money_sum"] = win;
		reply["origin_win_coins"] = win;
		reply["balance"] = account.balance;
		reply["freespin_count"] = account.freeSpins;
		reply["grand_jackpot_amount"] = GrandJackpot;
		reply["exp"] = account.exp;
		reply["point"] = account.point;
		reply["mileage"] = account.mileage;
		if (free || account.freeSpins > 0)
			reply["free_spin_information"] = new Dictionary<string, object>
			{
				{ "bet_line", lines }, { "bet_money", bet }, { "count", account.freeSpins }, { "multiply", 1 },
				{ "total_count", account.freeSpinTotal }, { "total_money", account.freeSpinMoney }, { "max_multiply", 1 },
			};
		return reply;
	}

	/// The bet lines whose symbols, from the first reel on, are equal 3 or more times: line bet x the count's factor.
	static List<Dictionary<string, object>> Pay(int[][] reels, int lines, double bet)
	{
		var matches = new List<Dictionary<string, object>>();
		for (int line = 1; line <= lines; line++)
		{
			int[] symbols = Enumerable.Range(0, 5).Select(r => reels[r][PayLines[line - 1][r] - '0']).ToArray();
			int count = 1;
			while (count < 5 && symbols[count] == symbols[0]) count++;
			if (count >= 3)
				matches.Add(new Dictionary<string, object> { { "payline", line }, { "symbol", symbols[0] }, { "count", count }, { "winmoney", bet * LineFactor[count] }, { "mArrBoxIndex", Enumerable.Range(0, count).ToArray() } });
		}
		return matches;
	}
}
