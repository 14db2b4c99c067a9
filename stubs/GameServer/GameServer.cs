// Plain stand-in for the game's HTTP server, not a rebuild of it: an HttpListener on 127.0.0.1 at a
// free port, one in-memory account per session cookie ("session=<id>"), each URI the client calls
// answered in the JSON shape its reader parses. What the server decides is drawn from a seeded
// System.Random.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public partial class GameServer : IDisposable
{
	public partial class Account
	{
		public string userid;
		public string useruid;
		public bool debug;
		public double balance = 100000;
		public int level = 1;
		public double exp;
		public double point;
		public double mileage;
		public double max_mileage = 100;
		public int bigman_class = 1;
		public int tutorial;
		public bool spinTutorial;
		public DateTime nextTimeBonus = DateTime.UtcNow;
		public string gcmRegisteredID;
		public bool notificationEnabled = true;
	}

	public class Request
	{
		public string uri;
		public string cookie;
		public Dictionary<string, string> fields;
	}

	public const int SESSION_NOT_EXIST = 1008;
	public const int USER_NOT_EXIST = 2001;
	public const int USER_PASSWORD_NOT_MATCHED = 2002;
	public const int PARAMETER_IS_MISSING = 1005;

	public readonly string Address;
	public readonly List<Request> Requests = new List<Request>();
	public string BlackjackAddress = "";
	public string ClientVersion = "1.0.0";
	public double TimeBonusCoins = 1000;
	public double ProductCoins = 100000;
	/// <summary>The users whose login answers debug 1 (the slot's cheat panel) and whose cheat flags are honoured.</summary>
	public readonly HashSet<string> DebugUsers = new HashSet<string>();

	readonly HttpListener listener = new HttpListener();
	readonly Random random;
	readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
	readonly Dictionary<string, string> passwords = new Dictionary<string, string>();
	readonly Dictionary<string, Account> sessions = new Dictionary<string, Account>();
	readonly List<object[]> announces = new List<object[]>();
	readonly object gate = new object();

	public GameServer(int seed = 0)
	{
		random = new Random(seed);
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Address = "127.0.0.1:" + port;
		listener.Prefixes.Add("http://" + Address + "/");
		listener.Start();
		Task.Run(Serve);
	}

	/// <summary>A user who logs in with id and password.</summary>
	public void Register(string userid, string password)
	{
		lock (gate) passwords[userid] = password;
	}

	/// <summary>A win that the announce ticker shows: type 0 a big win, 1 a jackpot.</summary>
	public void Announce(string name, int type, double amount)
	{
		lock (gate) announces.Add(new object[] { name, type, amount });
	}

	public Account Find(string userid)
	{
		lock (gate) return accounts.TryGetValue(userid, out Account account) ? account : null;
	}

	public void Dispose()
	{
		listener.Close();
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await listener.GetContextAsync();
			}
			catch (Exception)
			{
				return;
			}
			string body;
			using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
			var request = new Request
			{
				uri = context.Request.Url.AbsolutePath,
				cookie = context.Request.Headers["Cookie"] ?? "",
				fields = body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
					.ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : ""),
			};
			object reply;
			lock (gate)
			{
				Requests.Add(request);
				reply = Answer(request, context.Response);
			}
			byte[] bytes = reply as byte[] ?? Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
			context.Response.ContentType = reply is byte[] ? "image/png" : "application/json";
			context.Response.StatusCode = reply == null ? 404 : 200;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	static object Error(int code, string message)
	{
		return new Dictionary<string, object> { { "error_code", code }, { "error_message", message } };
	}

	object Answer(Request request, HttpListenerResponse response)
	{
		Dictionary<string, string> f = request.fields;
		switch (request.uri)
		{
			case "/account/login":
				if (!f.ContainsKey("userid")) return Error(PARAMETER_IS_MISSING, "PARAMETER_IS_MISSING");
				return Login(f["userid"], response);
			case "/account/registered_login":
				if (!f.ContainsKey("userid") || !passwords.ContainsKey(f["userid"])) return Error(USER_NOT_EXIST, "USER_NOT_EXIST");
				if (!f.ContainsKey("passwd") || passwords[f["userid"]] != f["passwd"]) return Error(USER_PASSWORD_NOT_MATCHED, "USER_PASSWORD_NOT_MATCHED");
				return Login(f["userid"], response);
			case "/slotgame/announce":
				return new Dictionary<string, object> { { "announce_msg", announces.ToArray() } };
			case string uri when BannerLocations.Any(loc => uri == "/banner/" + loc + ".png"):
				return BannerImage;
			case "/client/version":
				return new Dictionary<string, object> { { "version", ClientVersion }, { "user_service_type_id", f.GetValueOrDefault("user_service_type_id") } };
		}

		string session = request.cookie.Split(';').Select(c => c.Trim()).FirstOrDefault(c => c.StartsWith("session="));
		if (session == null || !sessions.TryGetValue(session.Substring("session=".Length), out Account account))
			return Error(SESSION_NOT_EXIST, "SESSION_NOT_EXIST");

		switch (request.uri)
		{
			case "/account/status":
			case "/account/star-point":
				return Status(account);
			case "/account/tutorial":
				int reward = account.tutorial == 0 ? 100 : 0;
				account.tutorial = 11;
				account.point += reward;
				return new Dictionary<string, object> { { "result_code", 0 }, { "point", reward }, { "milege", account.mileage } };
			case "/account/spin-tutorial":
				account.spinTutorial = true;
				return new Dictionary<string, object> { { "result_code", 0 } };
			case "/account/push":
				return new Dictionary<string, object> { { "result_code", 0 } };
			case "/account/time-bonus":
				double bonus = DateTime.UtcNow >= account.nextTimeBonus ? TimeBonusCoins : 0;
				if (bonus > 0) account.nextTimeBonus = DateTime.UtcNow.AddHours(1);
				account.balance += bonus;
				return new Dictionary<string, object> { { "result_code", 0 }, { "balance", account.balance }, { "bonus_coin", bonus }, { "time_bonus", SecondsToTimeBonus(account) } };
			case "/account/sharepost":
				return new Dictionary<string, object> { { "result_code", 0 }, { "link", "http://" + Address + "/share/" + f.GetValueOrDefault("type") }, { "url", "http://" + Address + "/share.png" }, { "bonus_coins", 0 }, { "param", f.GetValueOrDefault("param") } };
			case "/store/payload":
				return new Dictionary<string, object> { { "result_code", 0 }, { "android_random_key", random.Next().ToString("x8") } };
			case "/store/buy":
				if (string.IsNullOrEmpty(f.GetValueOrDefault("purchase_token"))) return Error(PARAMETER_IS_MISSING, "PARAMETER_IS_MISSING");
				account.balance += ProductCoins;
				return Status(account);
			case "/android/gcm-registered-id":
				account.gcmRegisteredID = f.GetValueOrDefault("android_gcm_registered_id");
				return new Dictionary<string, object> { { "result_code", 0 }, { "android_gcm_registered_id", account.gcmRegisteredID } };
			case "/android/settings/notification":
				account.notificationEnabled = f.GetValueOrDefault("notification_enabled") == "True";
				return new Dictionary<string, object> { { "result_code", 0 }, { "notification_enabled", account.notificationEnabled } };
			case "/android/settings/get":
				return new Dictionary<string, object> { { "result_code", 0 }, { "notification_enabled", account.notificationEnabled } };
		}
		return AnswerLobby(request, account) ?? AnswerSlot(request, account) ?? AnswerBonus(request, account) ?? AnswerBlackjack(request, account) ?? AnswerBaccarat(request, account);
	}

	object Login(string userid, HttpListenerResponse response)
	{
		if (!accounts.TryGetValue(userid, out Account account))
			accounts[userid] = account = new Account { userid = userid, useruid = random.Next(100000, 999999).ToString() };
		account.debug = DebugUsers.Contains(userid);
		string id = random.Next().ToString("x8") + random.Next().ToString("x8");
		sessions[id] = account;
		response.Headers.Add("Set-Cookie", "session=" + id);
		return new Dictionary<string, object>
		{
			{ "result_code", 0 },
			{ "debug", account.debug ? 1 : 0 },
			{ "tutorial", account.tutorial },
			{ "server_time", DateTimeOffset.UtcNow.ToUnixTimeSeconds() },
			{ "blackjack_ip", BlackjackAddress },
			{ "daily_event", new[] { new Dictionary<string, int> { { "daily_stamp", 1 }, { "daily_spin", 0 }, { "daily_spin_cash", 0 } } } },
		};
	}

	static double SecondsToTimeBonus(Account account)
	{
		return Math.Max(0, Math.Ceiling((account.nextTimeBonus - DateTime.UtcNow).TotalSeconds));
	}

	static object Status(Account account)
	{
		return new Dictionary<string, object>
		{
			{ "result_code", 0 },
			{ "useruid", account.useruid },
			{ "userid", account.userid },
			{ "balance", account.balance },
			{ "level", account.level },
			{ "exp", account.exp },
			{ "point", account.point },
			{ "mileage", account.mileage },
			{ "max_mileage", account.max_mileage },
			{ "time_bonus", SecondsToTimeBonus(account) },
			{ "new_mail_cnt", 0 },
			{ "server_time", DateTimeOffset.UtcNow.ToUnixTimeSeconds() },
			{ "bigman_class", account.bigman_class },
			{ "big_sale", account.big_sale },
			{ "hot_deal_timer", account.HotDealTimer() },
		};
	}
}
