using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

/// Does the Unity player's part: starts the game-server stand-in on 127.0.0.1, creates the objects
/// the first scene holds, logs in, runs frames and prints what came back and the screen's labels.
public static class Program
{
	public static void Main()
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
