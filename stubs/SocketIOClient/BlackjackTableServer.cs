// Plain stand-in for the blackjack table server behind the socket client, not a rebuild of it: it
// answers each event with the same event name and payload back (as BlackjackVirtualServer's
// loop-back does) and runs the round a table server would: bet start, the deal's cards from a seeded
// System.Random, the user's turn, hit/stand/double/split (each hand with its own stake), insurance,
// the dealer drawing to 17 and the result, taking stakes from and paying into the game-server
// stand-in's account. The deal's cheat_type 1 gives the user a pair, 2 shows the dealer an ace.
using System.Collections.Generic;
using System.Linq;
using LitJson;
using SocketIOClient;

public class BlackjackTableServer : SocketServer
{
	class Seat
	{
		public Client client;
		public int tablenum;
		public double chips, jackpotChips, insurance;
		public List<double> stakes = new List<double>();
		public List<List<int[]>> hands = new List<List<int[]>>();
		public int hand;
		public int combo;
	}

	public const float CardDelay = 0.5f;

	readonly GameServer gameServer;
	readonly System.Random random;
	readonly Dictionary<string, Seat> seats = new Dictionary<string, Seat>();
	readonly List<int[]> dealerCards = new List<int[]>();

	/// <summary>Every event sent, as "name json".</summary>
	public readonly List<string> Sent = new List<string>();

	public BlackjackTableServer(string address, GameServer gameServer, int seed = 0) : base(address)
	{
		this.gameServer = gameServer;
		random = new System.Random(seed);
	}

	internal override void Receive(Client client, string eventName, string json)
	{
		JsonData data = JsonMapper.ToObject(json);
		string userid = (string)data["userid"];
		Seat seat;
		if (!seats.TryGetValue(userid, out seat))
			seats[userid] = seat = new Seat();
		seat.client = client;
		seat.tablenum = (int)data["tablenum"];
		switch (eventName)
		{
			case "enterRoom":
				Send(seat, eventName, json);
				if (seat.tablenum > 0)
					Send(seat, "betStart", Payload(userid, seat, "timeout", 15));
				break;
			case "sit":
				int pos = (int)data["pos"];
				GameServer.Account account = gameServer.Find(userid);
				Send(seat, eventName, pos > 0
					? Payload(userid, seat, "pos", pos, "balance", account.balance, "name", userid, "level", account.level, "combo", seat.combo)
					: Payload(userid, seat, "pos", 0));
				break;
			case "bet":
				Send(seat, eventName, json);
				break;
			case "deal":
				seat.chips = (int)data["chips"];
				seat.jackpotChips = (int)data["jackpotChips"];
				seat.stakes = new List<double> { seat.chips };
				seat.insurance = 0;
				gameServer.BlackjackPay(userid, -seat.chips - seat.jackpotChips);
				Send(seat, eventName, json);
				Send(seat, "betStop", Payload(userid, seat));
				Deal(userid, seat, (int)data["cheat_type"]);
				break;
			case "action":
				Send(seat, eventName, json);
				Action(userid, seat, (string)data["action"]);
				break;
			case "insurance":
				if ((int)data["answer"] == 1)
				{
					seat.insurance = seat.chips / 2;
					gameServer.BlackjackPay(userid, -seat.insurance);
				}
				Send(seat, eventName, json);
				break;
			default:
				Send(seat, eventName, json);
				break;
		}
	}

	void Deal(string userid, Seat seat, int cheat)
	{
		seat.hands = new List<List<int[]>> { new List<int[]>() };
		seat.hand = 0;
		dealerCards.Clear();
		int[] first = Draw();
		Card(userid, seat, first);
		Card("dealer", seat, cheat == 2 ? new[] { 1, 1 } : null);
		Card(userid, seat, cheat == 1 ? new[] { first[0], first[1] % 4 + 1 } : null);
		dealerCards.Add(Draw());
		if (dealerCards[0][0] == 1)
		{
			Send(seat, "insurancestart", Payload(userid, seat), CardDelay);
			Send(seat, "insurancestop", Payload(userid, seat), 5f);
		}
		if (Total(seat.hands[0]) == 21)
			Finish(userid, seat);
		else
			Turn(userid, seat);
	}

	void Action(string userid, Seat seat, string action)
	{
		List<int[]> hand = seat.hands[seat.hand];
		switch (action)
		{
			case "hit":
				Card(userid, seat);
				if (Total(hand) >= 21)
					NextHand(userid, seat);
				else
					Turn(userid, seat);
				break;
			case "stand":
				NextHand(userid, seat);
				break;
			case "double":
				gameServer.BlackjackPay(userid, -seat.chips);
				seat.stakes[seat.hand] += seat.chips;
				Send(seat, "betdouble", Payload(userid, seat));
				Card(userid, seat);
				NextHand(userid, seat);
				break;
			case "split":
				gameServer.BlackjackPay(userid, -seat.chips);
				seat.stakes.Add(seat.chips);
				seat.hands.Add(new List<int[]> { hand[1] });
				hand.RemoveAt(1);
				Card(userid, seat);
				Turn(userid, seat);
				break;
		}
	}

	void NextHand(string userid, Seat seat)
	{
		if (++seat.hand < seat.hands.Count)
		{
			Card(userid, seat);
			Turn(userid, seat);
		}
		else
			Finish(userid, seat);
	}

	/// <summary>
	/// The dealer shows the hidden card and draws to 17; each hand wins twice its own stake (a
	/// blackjack 2.5 times), a push gives the stake back; insurance pays 2 to 1 on a dealer blackjack.
	/// </summary>
	void Finish(string userid, Seat seat)
	{
		Send(seat, "card", Card("dealer", dealerCards[1]), CardDelay);
		while (Total(dealerCards) < 17 && seat.hands.Any(h => Total(h) <= 21))
		{
			dealerCards.Add(Draw());
			Send(seat, "card", Card("dealer", dealerCards[dealerCards.Count - 1]), CardDelay);
		}
		int dealer = Total(dealerCards);
		bool dealerBlackjack = dealer == 21 && dealerCards.Count == 2;
		double paid = 0;
		var results = new List<object>();
		for (int i = 0; i < seat.hands.Count; i++)
		{
			List<int[]> hand = seat.hands[i];
			double stake = seat.stakes[i];
			int total = Total(hand);
			bool blackjack = total == 21 && hand.Count == 2 && seat.hands.Count == 1;
			int result = total > 21 || (dealer <= 21 && dealer > total) || (dealerBlackjack && !blackjack) ? 0
				: total == dealer && blackjack == dealerBlackjack ? 1 : 2;
			double reward = result == 2 ? stake * (blackjack ? 2.5 : 2) : result == 1 ? stake : 0;
			paid += reward;
			results.Add(new Dictionary<string, object> { { "result", result }, { "reward", reward } });
		}
		seat.combo = paid > seat.stakes.Sum() ? seat.combo + 1 : 0;
		double balance = gameServer.BlackjackPay(userid, paid + (dealerBlackjack ? seat.insurance * 3 : 0));
		var user = new Dictionary<string, object> { { "userid", userid }, { "tablenum", seat.tablenum }, { "combo", seat.combo }, { "balance", balance }, { "result", results } };
		Send(seat, "result", JsonMapper.ToJson(new Dictionary<string, object> { { "result", new List<object> { user } } }), 1f);
		Send(seat, "betStart", Payload(userid, seat, "timeout", 15), 3f);
	}

	void Turn(string userid, Seat seat)
	{
		List<int[]> hand = seat.hands[seat.hand];
		bool split = seat.hands.Count == 1 && hand.Count == 2 && Value(hand[0]) == Value(hand[1]);
		Send(seat, "userTurn", Payload(userid, seat, "split", split ? 1 : 0, "order", seat.hand), CardDelay);
	}

	void Card(string userid, Seat seat, int[] card = null)
	{
		card = card ?? Draw();
		(userid == "dealer" ? dealerCards : seat.hands[seat.hand]).Add(card);
		Send(seat, "card", Card(userid, card), CardDelay);
	}

	string Card(string userid, int[] card)
	{
		return JsonMapper.ToJson(new Dictionary<string, object> { { "userid", userid }, { "card", new Dictionary<string, object> { { "cardNum", card[0] }, { "cardType", card[1] } } }, { "remain", 0 } });
	}

	int[] Draw()
	{
		return new[] { random.Next(1, 14), random.Next(1, 5) };
	}

	static int Value(int[] card)
	{
		return card[0] > 10 ? 10 : card[0];
	}

	/// <summary>The best total: one ace counts 11 where that stays at 21 or under.</summary>
	public static int Total(List<int[]> cards)
	{
		int total = cards.Sum(Value);
		return cards.Any(c => c[0] == 1) && total + 10 <= 21 ? total + 10 : total;
	}

	string Payload(string userid, Seat seat, params object[] pars)
	{
		var payload = new Dictionary<string, object> { { "userid", userid }, { "tablenum", seat.tablenum } };
		for (int i = 0; i < pars.Length; i += 2)
			payload[(string)pars[i]] = pars[i + 1];
		return JsonMapper.ToJson(payload);
	}

	void Send(Seat seat, string eventName, string json, float delay = 0f)
	{
		Sent.Add(eventName + " " + json);
		Send(seat.client, eventName, json, delay);
	}
}
