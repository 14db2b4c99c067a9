using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

/// Does the Unity player's part: starts the game-server stand-in on 127.0.0.1, creates the objects
/// the first scene holds, logs in, runs frames and prints what came back and the screen's labels.
public static class Program
{
	public static void Main(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		using (var server = new GameServer())
		{
			Application.LoadLevel("MainScene");
			EngineLoop.Frame();
			new GameObject("ServerAddress").AddComponent<ServerAddress>().Address = server.Address;
			new GameObject("EventManager").AddComponent<EventManager>();
			new GameObject("SQLiteReader").AddComponent<SQLiteReader>();
			new GameObject("PrefabManager").AddComponent<PrefabManager>().btdtabletext = Resources.Load("btdtabletext") as TextAsset;
			new GameObject("GameInfoManager").AddComponent<GameInfoManager>();
			new GameObject("DBManager").AddComponent<DBManager>();
			NetWork network = new GameObject("NetWork").AddComponent<NetWork>();
			var announce = new GameObject("Label_Announce").AddComponent<UILabel>();
			EngineLoop.Frame();
			if (args.Length > 0 && args[0] == "baccarat") { Baccarat(); return; }

			network.SendLogin();
			Run(() => GameInfoManager.Instance.UserInfo.userid != null);
			network.SendGetAnnounceInfo();
			Run(() => network.m_AnnounceText != null);
			new GameObject("Announce").AddComponent<RollingLabelEffect>().labelObject = announce.gameObject;
			// The lobby: its login keeps the login packet (daily events), then the bars and popup hub are filled by the status reply.
			bool lobbyLogin = false;
			DBManager.Instance.SendLogin<DataBase>(reply => lobbyLogin = true);
			Run(() => lobbyLogin);
			LobbyScene.Build();
			Run(() => false, 3);

			PririlinUserInfo user = GameInfoManager.Instance.UserInfo;
			Console.WriteLine("login: " + (UserInfo.mGameLogin ? "ok" : "failed") + ", session " + GlobalVariables.SID);
			Console.WriteLine("status: user " + user.userid + ", level " + user.level + ", exp " + user.exp + ", balance " + user.balance.ToString("N0") + ", points " + user.point);
			foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
				Console.WriteLine(label.name + ": " + label.text);
		}
	}

	/// The baccarat lobby scene: LobbyGameController logs in and fetches the bet groups, the tables and
	/// the jackpot; then the labels and each table's big road are printed.
	static void Baccarat()
	{
		LobbyUIController lobby = new GameObject("LobbyUI").AddComponent<LobbyUIController>();
		lobby.moneyLabel = Label("Label_Money"); lobby.levelLabel = Label("Label_Level"); lobby.jackpotLabel = Label("Label_Jackpot");
		LobbyBetGroupButtonView[] groups = new LobbyBetGroupButtonView[3];
		for (int i = 0; i < 3; i++)
		{
			groups[i] = new GameObject("BetGroup_" + (Baccarat.BetGroup)(i + 1)).AddComponent<LobbyBetGroupButtonView>();
			groups[i].betGroupType = (Baccarat.BetGroup)(i + 1);
			groups[i].betRangeLabel = Label("Label_BetGroup_" + groups[i].betGroupType);
		}
		lobby.greenBetGroupButtonView = groups[0]; lobby.blueBetGroupButtonView = groups[1]; lobby.redBetGroupButtonView = groups[2];
		GameObject item = new GameObject("TableItem");
		item.SetActive(false);
		lobby.tableItem = item.AddComponent<LobbyBigRoadMarker>();
		Label("Label_Table").transform.parent = item.transform;
		lobby.tableGrid = new GameObject("TableGrid").transform;
		GameObject best = new GameObject("BestTable");
		best.SetActive(false);
		lobby.bestTableMarker = best.AddComponent<LobbyBestBigRoadMarker>();
		lobby.bestTableMarker.grid = new GameObject("BestGrid").transform;
		lobby.bestTableLabel = Label("Label_BestTable");
		EngineLoop.Frame();

		LoadingUIController loading = new GameObject("LoadingUI").AddComponent<LoadingUIController>();
		loading.LoadingUIRoot = new GameObject("LoadingUIRoot");
		loading.LoadingUIRoot.AddComponent<LobbyLoading>();
		new GameObject("LobbyGameController").AddComponent<LobbyGameController>();
		Run(() => GlobalVariables.IsLogin);
		LobbyScene.Build();
		Run(() => lobby.tableGrid.childCount > 0 && lobby.jackpotLabel.text != "" && lobby.moneyLabel.text != "");
		EngineLoop.Frame();

		Console.WriteLine("baccarat lobby: login " + (GlobalVariables.IsLogin ? "ok" : "failed"));
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			Console.WriteLine(label.name + ": " + label.text);
		foreach (Transform table in lobby.tableGrid.Cast<Transform>().Append(best.transform))
			Console.WriteLine(table.name + " big road: " + string.Join(" ", table.GetComponentsInChildren<UISprite>().Select(s =>
				s.spriteName + "@" + s.transform.localPosition.x + "," + (s.transform.localPosition.y + 0f))));
	}

	static UILabel Label(string name)
	{
		return new GameObject(name).AddComponent<UILabel>();
	}

	static void Run(Func<bool> done, double seconds = 10)
	{
		var clock = System.Diagnostics.Stopwatch.StartNew();
		while (!done() && clock.Elapsed.TotalSeconds < seconds)
		{
			EngineLoop.Frame();
			Thread.Sleep(16);
		}
	}
}
