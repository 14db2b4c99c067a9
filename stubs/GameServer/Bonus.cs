// Part of the game-server stand-in (GameServer.cs): the URIs of the slot's bonus rounds, mini games
// (and their paid replay) and double-up, and the values of the slot's bonus select screen.
using System.Collections.Generic;
using System.Linq;

public partial class GameServer
{
	public partial class Account
	{
		public double minigameBet = 100;
		public double minigameMoney;
		public int minigameSeq;
		public int minigameGame;
		public int minigameStep;
		public int minigamePosition = 1;
		public List<object> minigameContents = new List<object>();
		public double doubleUpMoney;
		public List<int> doubleUpHistory = new List<int>();
		public int slotStage = 1;
		public int selectedFreeSpins;
	}

	/// <summary>The slot stages whose bonus opens the select screen (four picks: 5 or 10 free spins, or the bonus game).</summary>
	public HashSet<int> BonusSelectStages = new HashSet<int> { 3 };

	public double DoubleUpJackpot = 5000000;
	public const int SEQUENCE_NOT_MATCHED = 4001;
	public const int BoxGame = 1;
	public const int ShowMeTheMoney = 2;
	public const int RollOrDie = 3;
	public const int RollOrDieSteps = 5;
	public const int DressUp = 6;
	static readonly int[] StandardScores = { 10, 20, 50, 100 };

	/// <summary>The board of a dice or digit game: square id to its multiplier.</summary>
	static int BoardScore(int game, int id)
	{
		return game == ShowMeTheMoney ? id % 10 * 5 + 5 : id % 5 + 1;
	}

	object AnswerBonus(Request request, Account account)
	{
		Dictionary<string, string> f = request.fields;
		int game = int.Parse(f.GetValueOrDefault("game_id", "0"));
		switch (request.uri)
		{
			case "/minigame/play":
				return f.ContainsKey("seq") ? PlayMiniGame(account, game, int.Parse(f["seq"])) : PlayStages(account, game);
			case "/minigame/info":
				return MiniGameInfo(account, game);
			case "/minigame/retry":
				return Retry(account, game, f.GetValueOrDefault("receipt"));
			case "/minigame/collect":
				account.minigameStep = RollOrDieSteps;
				return new Dictionary<string, object> { { "result_code", 0 }, { "earned_money", account.minigameMoney } };
			case "/minigame/commit":
				double earned = account.minigameMoney;
				account.balance += earned;
				account.minigameMoney = 0;
				account.minigameGame = 0;
				account.minigameStep = 0;
				account.minigamePosition = 1;
				account.minigameContents.Clear();
				var result = new Dictionary<string, object> { { "balance", account.balance }, { "earned_money", earned } };
				return new Dictionary<string, object> { { "result_code", 0 }, { "balance", account.balance }, { "earned_money", earned }, { "data", result } };
			case "/slot/doubleup/enter":
				return DoubleUp(account, null);
			case "/slot/doubleup/play":
				bool win = account.debug && f.GetValueOrDefault("double_up") == "True" || random.Next(2) == 0;
				int choice = int.Parse(f.GetValueOrDefault("choice", "1"));
				account.doubleUpHistory.Add(win ? choice : 3 - choice);
				account.balance += win ? account.doubleUpMoney : -account.doubleUpMoney;
				account.doubleUpMoney = win ? account.doubleUpMoney * 2 : 0;
				return DoubleUp(account, win);
		}
		return null;
	}

	/// <summary>
	/// A stage round: some picks that hit a standard score, then one that misses (score 0); the
	/// first pick always hits. In the dress-up game (6, MiniGamePage4's mID) the closing fifth stage
	/// after four hits is the hat's bonus, which hits at times. Each stage's first score is the one
	/// won, two others follow it. The box game (game 1) plays one pick: one stage that hits.
	/// </summary>
	object PlayStages(Account account, int game)
	{
		var stages = new List<object>();
		int hits = game == BoxGame ? 1 : random.Next(2, 5);
		bool bonus = game == DressUp && hits == 4 && random.Next(2) == 0;
		double sum = 0;
		for (int i = 0; i < hits + (game == BoxGame ? 0 : 1); i++)
		{
			bool hit = i < hits || bonus;
			int score = hit ? StandardScores[random.Next(StandardScores.Length)] : 0;
			sum += score;
			int[] shown = { score, StandardScores[random.Next(StandardScores.Length)], StandardScores[random.Next(StandardScores.Length)] };
			stages.Add(new Dictionary<string, object> { { "win", hit }, { "score", shown }, { "hit", new[] { hit } } });
		}
		account.minigameMoney = sum * account.minigameBet;
		var minigame = new Dictionary<string, object>
		{
			{ "stages", stages }, { "earned_money", account.minigameMoney }, { "standard_score_list", StandardScores },
			{ "calc_type", "sum" }, { "is_jackpot", false }, { "jackpot_money", 0 },
		};
		return new Dictionary<string, object> { { "result_code", 0 }, { "minigame", minigame } };
	}

	object MiniGameInfo(Account account, int game)
	{
		var board = Board(game);
		object before = null;
		if (account.minigameGame == game && account.minigameContents.Count > 0)
		{
			before = new Dictionary<string, object>
			{
				{ "game_id", game }, { "bet_money", account.minigameBet }, { "bet_lines", 1 }, { "current_id", account.minigamePosition },
				{ "earned_money", account.minigameMoney }, { "step", account.minigameStep }, { "contents", account.minigameContents },
			};
		}
		return new Dictionary<string, object> { { "result_code", 0 }, { "max_step", game == RollOrDie ? RollOrDieSteps : 1 }, { "minigame_info", board }, { "before_minigame", before } };
	}

	static Dictionary<string, int>[] Board(int game)
	{
		return Enumerable.Range(1, 20).Select(id => new Dictionary<string, int> { { "id", id }, { "score", BoardScore(game, id) } }).ToArray();
	}

	/// <summary>
	/// The paid replay (its store receipt given): the finished round's money goes to the balance, then a
	/// new round of the same game starts on square 1 with its stake (the round's line bet) taken.
	/// </summary>
	object Retry(Account account, int game, string receipt)
	{
		if (string.IsNullOrEmpty(receipt)) return Error(PARAMETER_IS_MISSING, "PARAMETER_IS_MISSING");
		account.balance += account.minigameMoney - account.minigameBet;
		account.minigameMoney = 0;
		account.minigameGame = game;
		account.minigameStep = 0;
		account.minigamePosition = 1;
		account.minigameContents.Clear();
		return new Dictionary<string, object>
		{
			{ "result_code", 0 }, { "class_point", account.bigman_class }, { "minigame_info", Board(game) },
			{ "max_step", game == RollOrDie ? RollOrDieSteps : 1 }, { "game_id", game }, { "step", 0 },
		};
	}

	/// <summary>
	/// The bonus of a stage with the select screen: the four values (1: 5 free spins, 2: 10 free spins,
	/// 3 and 4: the bonus game) shuffled; the first is the pick's, and its free spins start with the next
	/// spin. Other stages answer -1 (nothing to select).
	/// </summary>
	int[] BonusSelected(Account account)
	{
		if (!BonusSelectStages.Contains(account.slotStage)) return new[] { -1 };
		int[] values = new[] { 1, 2, 3, 4 }.OrderBy(_ => random.Next()).ToArray();
		account.selectedFreeSpins = values[0] == 1 ? 5 : values[0] == 2 ? 10 : 0;
		return values;
	}

	/// <summary>The free spins a select pick won start with this spin.</summary>
	static void TakeSelectedFreeSpins(Account account)
	{
		if (account.selectedFreeSpins == 0) return;
		account.freeSpins = account.freeSpinTotal = account.selectedFreeSpins;
		account.freeSpinMoney = 0;
		account.selectedFreeSpins = 0;
	}

	/// <summary>One draw of ShowMeTheMoney or one roll of Roll or Die; the client's seq must be the server's.</summary>
	object PlayMiniGame(Account account, int game, int seq)
	{
		if (seq != account.minigameSeq) return Error(SEQUENCE_NOT_MATCHED, "SEQUENCE_NOT_MATCHED");
		if (account.minigameGame != game)
		{
			account.minigameGame = game;
			account.minigameContents.Clear();
			account.minigameStep = 0;
			account.minigamePosition = 1;
			account.minigameMoney = 0;
		}
		int[] dice = { random.Next(1, 7), random.Next(1, 7) };
		int id = game == RollOrDie ? (account.minigamePosition - 1 + dice[0] + dice[1]) % 20 + 1 : random.Next(1, 21);
		int score = BoardScore(game, id);
		account.minigamePosition = id;
		account.minigameStep++;
		account.minigameMoney = (game == RollOrDie ? account.minigameMoney : 0) + score * account.minigameBet;
		var result = new Dictionary<string, object> { { "id", id }, { "score", score }, { "step", account.minigameStep }, { "dice", dice } };
		account.minigameContents.Add(new Dictionary<string, object> { { "earned_money", account.minigameMoney }, { "result", result } });
		var minigame = new Dictionary<string, object>(result) { { "game_over", game != RollOrDie || account.minigameStep >= RollOrDieSteps } };
		return new Dictionary<string, object> { { "result_code", 0 }, { "seq", account.minigameSeq++ }, { "earned_money", account.minigameMoney }, { "minigame", minigame } };
	}

	object DoubleUp(Account account, bool? win)
	{
		var reply = new Dictionary<string, object>
		{
			{ "result_code", 0 }, { "balance", account.balance }, { "double_up_jackpot", DoubleUpJackpot }, { "double_up_money", account.doubleUpMoney },
			{ "double_up_next_money", account.doubleUpMoney * 2 }, { "double_up_last_history", account.doubleUpHistory.TakeLast(5).ToArray() },
		};
		if (win != null) reply["double_up"] = win.Value;
		return reply;
	}
}
