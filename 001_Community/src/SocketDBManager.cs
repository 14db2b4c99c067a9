/*
 * Start opens the socket, subscribes OnMessage and emits enter at once, so the enter request goes
 * out before Initialized can become true. CheckInitialize then yields each frame until an enter
 * event with an argument comes back, while Initialize finishes immediately. Every outgoing payload
 * is serialized to JSON by LitJson, and most of them carry the user's uid and the selected table
 * number as a string.
 */
using System.Collections;
using LitJson;
using SocketIOClient;
using UnityEngine;

/// <summary>
/// The baccarat table's socket: sends the user's table actions to the table server at
/// ServerAddress.SocketAddress, and hands the server's squeeze steps and cut to the table, its
/// other events to the table's GameController. Entering the table is done when the enter reply is in.
/// </summary>
public class SocketDBManager : MonoBehaviour, IInitializer
{
	public static SocketDBManager Instance;

	public bool Initialized { get; private set; }

	private Client client;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		client = new Client(ServerAddress.Instance.SocketAddress);
		client.Message += OnMessage;
		client.Connect("/");
		// The reply to this enter arrives later through OnMessage, which is what sets Initialized.
		Emit("enter", TableUser());
	}

	void OnDestroy()
	{
		client.Close();
	}

	public IEnumerator Initialize()
	{
		yield break;
	}

	public IEnumerator CheckInitialize()
	{
		// Polls once per frame and keeps waiting for as long as no enter event carrying an
		// argument has arrived.
		while (!Initialized)
			yield return null;
	}

	public void SendBet(Baccarat.Location location, double money)
	{
		Emit("bet", new BetUser { userid = GameInfoManager.Instance.UserInfo.useruid, tablenum = GlobalVariables.SelectedTableID.ToString(), betMoney = money, betType = location });
	}

	public void SendPipingLevel(PipingLevel pipingLevel)
	{
		Emit("piping", pipingLevel);
	}

	public void SendExit()
	{
		Emit("exit", TableUser());
	}

	public void SendTableReset()
	{
		Emit("table_reset", TableUser());
	}

	public void SendCardCutEndFromUser(float pos)
	{
		Emit("card_cut_end", new CardCutInfo { userid = GameInfoManager.Instance.UserInfo.useruid, tablenum = GlobalVariables.SelectedTableID.ToString(), pos = pos });
	}

	private TableUserInfo TableUser()
	{
		return new TableUserInfo { userid = GameInfoManager.Instance.UserInfo.useruid, tablenum = GlobalVariables.SelectedTableID.ToString() };
	}

	private void Emit(string eventName, object payload)
	{
		client.Emit(eventName, JsonMapper.ToJson(payload));
	}

	private void OnMessage(object sender, MessageEventArgs e)
	{
		if (e.Message.Event == "piping")
		{
			PipingLevel level = JsonMapper.ToObject<PipingLevel>((string)e.Message.Json.args[0]);
			// Every Piping in the scene is searched, and only those whose card order matches the
			// server's order take the level.
			foreach (Piping piping in FindObjectsOfType<Piping>())
			{
				if (piping.card.cardOrder == level.order)
					piping.SetPipingLevelFromServer(level);
			}
		}
		else if (e.Message.Event == "card_cut")
		{
			CardShuffle.Instance.PlayCardCutAnimation(JsonMapper.ToObject<CardCutInfo>((string)e.Message.Json.args[0]).pos);
		}
		else if (e.Message.Json.args.Length > 0)
		{
			GameController.Instance.OnTableEvent(e.Message.Event, (string)e.Message.Json.args[0]);
			// Because |= never clears it, Initialized stays true once any enter event has come
			// through.
			Initialized |= e.Message.Event == "enter";
		}
	}
}
