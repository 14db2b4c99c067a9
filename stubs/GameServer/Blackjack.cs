// Part of the game-server stand-in (GameServer.cs): the URIs of the blackjack lobby (tables, best
// table, table join, jackpot), and the balance the blackjack table stand-in (stubs/SocketIOClient/
// BlackjackTableServer.cs) takes and pays. Three tables per bet group: group g has tables
// 1001+1000g .. 1003+1000g, minimum bet 100 x 10^g, maximum 1000 times that.
using System.Collections.Generic;

public partial class GameServer
{
	public double BlackjackJackpot = 5000000;

	object AnswerBlackjack(Request request, Account account)
	{
		var f = request.fields;
		switch (request.uri)
		{
			case "/blackjack/lobby":
				int group = int.Parse(f["bet_group"]);
				var tables = new List<object>();
				for (int i = 1; i <= 3; i++)
					tables.Add(new Dictionary<string, object> { { "tableNum", group * 1000 + 1000 + i }, { "minBet", 100 * (int)System.Math.Pow(10, group) }, { "maxBet", 100000 * (int)System.Math.Pow(10, group) }, { "betGroup", group }, { "users", new int[5] } });
				return new Dictionary<string, object> { { "result_code", 0 }, { "betGroup", group }, { "data", tables } };
			case "/blackjack/best-table":
				return BlackjackTable(int.Parse(f["bet_group"]) * 1000 + 1001);
			case "/blackjack/join":
				return BlackjackTable(int.Parse(f["tablenum"]));
			case "/blackjack/jackpot":
				return new Dictionary<string, object> { { "result_code", 0 }, { "betGroup", 0 }, { "jackpot", BlackjackJackpot } };
		}
		return null;
	}

	static object BlackjackTable(int tablenum)
	{
		int betGroup = tablenum / 1000 - 1;
		double minBet = 100 * System.Math.Pow(10, betGroup);
		return new Dictionary<string, object> { { "result_code", 0 }, { "betGroup", betGroup }, { "tablenum", tablenum.ToString() }, { "minBet", minBet }, { "maxBet", minBet * 1000 } };
	}

	/// <summary>Adds amount (negative for a stake) to the user's balance and returns it.</summary>
	public double BlackjackPay(string userid, double amount)
	{
		lock (gate)
		{
			Account account = accounts[userid];
			account.balance += amount;
			return account.balance;
		}
	}
}
