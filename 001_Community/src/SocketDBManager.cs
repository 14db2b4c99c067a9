using LitJson;
using SocketIOClient;
using UnityEngine;

/// <summary>
/// The baccarat table's socket: sends the user's table actions to the table server at
/// ServerAddress.SocketAddress, and hands the server's squeeze steps and cut to the table.
/// </summary>
public class SocketDBManager : MonoBehaviour
{
	public static SocketDBManager Instance;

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
		Emit("enter", TableUser());
	}

	void OnDestroy()
	{
		client.Close();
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
	}
}
