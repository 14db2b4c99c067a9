/*
 * Drives the login scene's networking objects against a local GameServer whose address is given to
 * ServerAddress. The constructor gives every test a fresh server and scene, and Dispose shuts the
 * server down. Tests log in through NetWork when they need a session, trigger client calls, and
 * poll frames with RunUntil until the reply shows up in static client state such as
 * GlobalVariables.SID, UserInfo.mGameLogin or GameInfoManager. They then compare that state with
 * the requests the server recorded, which they read through Last.
 */
using System;
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// The scene's shared objects talking to the game-server stand-in on 127.0.0.1.
public class NetworkTests : EngineTest, IDisposable
{
	readonly GameServer server = new GameServer(7);
	readonly NetWork network;

	/// <summary>
	/// The session id and login flag are static, so they are cleared here; otherwise an earlier
	/// test's login would carry over. The last frame lets the new objects run their start-up before
	/// a test calls them.
	/// </summary>
	public NetworkTests()
	{
		GlobalVariables.SID = "";
		UserInfo.mGameLogin = false;
		Application.LoadLevel("LoginScene");
		EngineLoop.Frame();
		Make<ServerAddress>("ServerAddress").Address = server.Address;
		Make<EventManager>("EventManager");
		Make<SQLiteReader>("SQLiteReader");
		network = Make<NetWork>("NetWork");
		EngineLoop.Frame();
	}

	public void Dispose()
	{
		server.Dispose();
	}

	void Login()
	{
		network.SendLogin();
		RunUntil(() => UserInfo.mGameLogin);
	}

	GameServer.Request Last(string uri)
	{
		// Locks the request list while searching because the server records requests as the test
		// polls. Returns null until a request for that path arrives, and callers wait on that.
		lock (server.Requests) return server.Requests.FindLast(r => r.uri == uri);
	}

	/// Waits until the server has the request and the client has had time to take its answer.
	void Answered(string uri)
	{
		RunUntil(() => Last(uri) != null);
		// A request reaching the server does not mean its reply has been handled. The client
		// therefore gets frames both before and after a real sleep, for checks that nothing
		// changed, which RunUntil cannot wait for.
		EngineLoop.Run(0.2f);
		System.Threading.Thread.Sleep(100);
		EngineLoop.Run(0.2f);
	}

	[Fact]
	public void LoginByDeviceIdStoresTheSessionCookieAndSendsItBack()
	{
		// Before login, the status call reaches the server but its callback never fires. After
		// login, the same call sends the stored session cookie back and returns the device's
		// account.
		bool answered = false;
		DBManager.Instance.Status(info => answered = true);
		Answered("/account/status");
		Assert.False(answered);

		Login();
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, Last("/account/login").fields["userid"]);
		Assert.StartsWith("session=", GlobalVariables.SID);

		PririlinUserInfo status = null;
		DBManager.Instance.Status(info => status = info);
		RunUntil(() => status != null);
		Assert.Equal(GlobalVariables.SID, Last("/account/status").cookie);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, status.userid);
	}

	[Fact]
	public void LoginByUserIdAndPasswordIsNotTakenWhenTheReplyHoldsAnErrorCode()
	{
		// A reply carrying an error must leave the login flag off and SID empty. Retrying with the
		// registered password then logs in.
		server.Register("tester", "secret");
		GlobalVariables.userLoginID = "tester";
		GlobalVariables.userLoginPassword = "wrong";
		network.registered_login();
		Answered("/account/registered_login");
		Assert.False(UserInfo.mGameLogin);
		Assert.Equal("", GlobalVariables.SID);

		GlobalVariables.userLoginPassword = "secret";
		network.registered_login();
		RunUntil(() => UserInfo.mGameLogin);
		Assert.StartsWith("session=", GlobalVariables.SID);
	}

	[Fact]
	public void AccountStatusLandsInGameInfoManagersUserInfo()
	{
		Login();
		GameServer.Account account = server.Find(SystemInfo.deviceUniqueIdentifier);
		account.balance = 12345;
		account.level = 7;
		account.exp = 420;
		account.point = 33;
		network.SendGetUserInfo();
		RunUntil(() => GameInfoManager.Instance.UserInfo.balance == 12345);
		Assert.Equal(7, GameInfoManager.Instance.UserInfo.level);
		Assert.Equal(420, GameInfoManager.Instance.UserInfo.exp);
		Assert.Equal(33, GameInfoManager.Instance.UserInfo.point);
	}

	[Fact]
	public void TheAnnounceTickerFormatsEachWinAndRollsTheText()
	{
		network.SendGetAnnounceInfo();
		// With no wins recorded, the ticker shows database main text 71. After two announcements,
		// each becomes its own sentence ending in a space, and the one announced with 1 is worded
		// as a jackpot.
		RunUntil(() => network.m_AnnounceText != null);
		Assert.Equal(SQLiteReader.Instance.GetMainText(71), network.m_AnnounceText);

		network.m_AnnounceText = null;
		server.Announce("Alice", 0, 5000);
		server.Announce("Bob", 1, 250000);
		network.SendGetAnnounceInfo();
		RunUntil(() => network.m_AnnounceText != null);
		Assert.Equal("Alice won 5000 coins! Bob hit the JACKPOT and won 250000 coins! ", network.m_AnnounceText);

		var label = Make<UILabel>("Label_Announce");
		// Made inactive so labelObject is set before it starts. Activation copies the text into
		// the label, and one second later the label's x lies between 390 and 410.
		var rolling = Make<RollingLabelEffect>("Announce", false);
		rolling.labelObject = label.gameObject;
		rolling.gameObject.SetActive(true);
		Assert.Equal(network.m_AnnounceText, label.text);
		EngineLoop.Run(1f);
		Assert.InRange(label.transform.localPosition.x, 390f, 410f);
	}

	[Fact]
	public void VersionGcmAndNotificationCallsReachTheServerAndCallBackWithItsText()
	{
		Login();
		var texts = new List<string>();
		CookieWeb.OnNetResult collect = (code, text) => texts.Add(code + " " + text);
		network.SendAndroidVersionCheck(collect);
		RunUntil(() => texts.Count == 1);
		Assert.Equal("2", Last("/client/version").fields["user_service_type_id"]);
		Assert.StartsWith("OK ", texts[0]);
		Assert.Contains("\"version\":\"1.0.0\"", texts[0]);

		network.SendAndroidGCMRegisteredID("gcm-42", collect);
		RunUntil(() => texts.Count == 2);
		Assert.Equal("gcm-42", server.Find(SystemInfo.deviceUniqueIdentifier).gcmRegisteredID);

		network.SendNotificationEnabled(false, collect);
		RunUntil(() => texts.Count == 3);
		// The bool is sent as its .NET string "False", and the settings reply reports it back as
		// JSON false.
		Assert.Equal("False", Last("/android/settings/notification").fields["notification_enabled"]);
		network.SendGetAndroidSettings(collect);
		RunUntil(() => texts.Count == 4);
		Assert.Contains("\"notification_enabled\":false", texts[3]);
	}

	[Fact]
	public void APurchaseRequestStaysUnpaidUntilTheStoreReportsThePurchase()
	{
		Login();
		CashStoreScripts store = Make<CashStoreScripts>("CashStoreScripts");
		// RequestBuy only marks the store busy: half a second later there is no /store/buy request
		// and the balance is still 100,000. The store's purchase event then sends the buy, clears
		// onRequest, and the balance becomes 200,000.
		store.RequestBuy("coins_pack1", "key", 1, 5);
		EngineLoop.Run(0.5f);
		Assert.True(store.onRequest);
		Assert.Null(Last("/store/buy"));
		Assert.Equal(100000, server.Find(SystemInfo.deviceUniqueIdentifier).balance);

		StoreEvents.OnMarketPurchase(new PurchasableVirtualItem(), "token-1", new Dictionary<string, string>(), "");
		RunUntil(() => GameInfoManager.Instance.UserInfo.balance == 200000);
		Assert.False(store.onRequest);
		Assert.Equal("coins_pack1", Last("/store/buy").fields["product_id"]);
	}
}
