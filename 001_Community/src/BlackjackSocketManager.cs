/*
 * Bridges the blackjack table to either a socket.io server or a local virtual server, depending on
 * connect_virtual_server. Game code raises EventManager send events, and onSendSocketEvent turns
 * each one into a payload carrying the login ID and the selected table. That payload goes to Send,
 * receive_socket or Emit, which either call BlackjackVirtualServer or emit JSON on the /blackjack
 * namespace. Server messages, and enterRoom payloads looped back in virtual mode, come back out as
 * BlackjackReceiveSocket events carrying an event name and a JSON string. Start registers the
 * listeners before Init raises the enter-room event, and OnDestroy removes them and closes the
 * client.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SocketIOClient;
using SocketIOClient.Messages;
using LitJson;

public class BlackjackSocketManager : GameObjectSingleton<BlackjackSocketManager>
{
    /// <summary>
    /// When true, Connect opens no socket, and outgoing messages either go to
    /// BlackjackVirtualServer or are raised locally as received events.
    /// </summary>
    public bool connect_virtual_server;
    public Client client = null;
	/// <summary>
	/// Awake sets both this private field and the public Instance below. sendReplay sends through
	/// this one and the other senders through Instance.
	/// </summary>
	static BlackjackSocketManager instance;
    public static BlackjackSocketManager Instance;

    /// <summary>
    /// These two test values are used only in virtual-server mode, where Init copies them into the
    /// global login ID and the selected table.
    /// </summary>
    public string testUserID = "testtest11";
    public int testTableNum = 1009;

	private static Dictionary<string, int> socket_id_list;
	private bool isSocketError;

    /// <summary>
    /// Namespace that Connect joins and that Emit passes with every message.
    /// </summary>
    private string ns = "/blackjack";
    private static string serverURL = string.Empty;

    /// <summary>
    /// Sent as cheat_type with each deal or rebet and then reset to 0, so a value chosen in Update
    /// applies to one deal only.
    /// </summary>
    public int mode = 0;
	private static System.Action<blackJackJackpotInfo> onJackpotAmountChanged;

    private void Awake()
    {
        if(ServerAddress.Instance.SocketAddress == string.Empty)
        {
            serverURL = "http://192.168.0.121:5004/";
        }
        else
		{
            serverURL = ServerAddress.Instance.SocketAddress;
        }

        Instance = this;
        instance = this;
        // This overwrites the value chosen above. Connect builds its client from this one: the
        // login packet's blackjack address with a trailing slash.
        serverURL = GlobalVariables.loginPacket.blackjack_ip + "/";
    }
    private void Start()
    {
        // Every send event shares one handler, which switches on the event type. These
        // registrations must stay in step with the unregistrations in OnDestroy.
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackSendSocketEnterRoom, onSendSocketEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackSendSocketSit, onSendSocketEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackSendSocketBet, onSendSocketEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackSendSocketDeal, onSendSocketEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackSendSocketRebet, onSendSocketEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackSendSocketAction, onSendSocketEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackSendSocketInsurance, onSendSocketEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackSendSocketReplay, onSendSocketEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackSendSocketReceived, onSendSocketEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackSendSocketResume, onSendSocketEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackSocketDisconnect, onSendSocketEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackCallJackpotAmount, OnJackpotAmountEvent);
		// Init first waits half a second, so its work runs after these registrations are in place.
		StartCoroutine(Init());
    }

    IEnumerator Init()
    {
        yield return new WaitForSeconds(0.5f);
		
        // Virtual mode substitutes the test user and table, starts the local server, and skips
        // connecting, the jackpot request and the enter-room event.
        if (connect_virtual_server)
        {
            GlobalVariables.userLoginID = testUserID;
            GlobalVariables.SelectedTableID = testTableNum;
            BlackjackVirtualServer.Instance.virtual_server_start();
            yield break;
        }
		
        // A player who is not logged in goes through the virtual server's WebLogin instead of
        // connecting.
        if (!GlobalVariables.IsLogin)
        {
			BlackjackVirtualServer.Instance.WebLogin();
            
        }
        else
        {
			// Connect must come before the enter-room event, because Emit sends nothing while
			// client is null.
			Connect();
			CallJackpotAmount();
            BriredorDebug.Log("## OnApplicationFocus :: focus");
            EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackSendSocketEnterRoom);
            EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackRoomInfo);

		}
    }
    /// <summary>
    /// In development builds, maps Q, W, E, R, A, S, D and F to modes 1 to 8. If several keys are
    /// pressed in one frame, the first in this order wins.
    /// </summary>
    private void Update()
    {
        // Outside development builds this method never changes mode, so deals send whatever mode
        // holds, which is 0 by default and after every deal.
        if (!Debug.isDebugBuild)
        {
            return;
        }
        if(Input.GetKeyDown(KeyCode.Q))
        {
            mode = 1;
        }
        else if(Input.GetKeyDown(KeyCode.W))
        {
            mode = 2;
        }
        else if(Input.GetKeyDown(KeyCode.E))
        {
            mode = 3;
        }
        else if(Input.GetKeyDown(KeyCode.R))
        {
            mode = 4;
        }
        else if(Input.GetKeyDown(KeyCode.A))
        {
            mode = 5;
        }
        else if(Input.GetKeyDown(KeyCode.S))
        {
            mode = 6;
        }
        else if(Input.GetKeyDown(KeyCode.D))
        {
            mode = 7;
        }
        else if(Input.GetKeyDown(KeyCode.F))
        {
            mode = 8;
        }
    }
    private void OnDestroy()
    {
		if(client != null)
		{
            client.Close();
		}
		// Mirrors the twelve registrations in Start one for one.
		EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackSendSocketEnterRoom, onSendSocketEvent);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackSendSocketSit, onSendSocketEvent);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackSendSocketBet, onSendSocketEvent);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackSendSocketDeal, onSendSocketEvent);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackSendSocketRebet, onSendSocketEvent);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackSendSocketAction, onSendSocketEvent);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackSendSocketInsurance, onSendSocketEvent);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackSendSocketReplay, onSendSocketEvent);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackSendSocketReceived, onSendSocketEvent);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackSendSocketResume, onSendSocketEvent);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackSocketDisconnect, onSendSocketEvent);
        EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackCallJackpotAmount, OnJackpotAmountEvent);
    }
    private void OnApplicationPause(bool pauseStatus)
    {
	    BriredorDebug.Log("pauseStatus :: " + pauseStatus);
        if(pauseStatus)
        {
        }
    }

	/// <summary>
	/// param[0] is the event name and param[1] the payload. In virtual mode the payload is
	/// serialized and raised straight back as a received event under the same name. Otherwise it is
	/// emitted to the server. T plays no part.
	/// </summary>
	public void receive_socket<T>(params object[] param)
	{
		string event_name = (string)param[0];
		if (connect_virtual_server)
		{
			string json_str = JsonMapper.ToJson(param[1]);
			EventManager.InvokeEvent (EventManager.EVENTTYPE.BlackjackReceiveSocket, event_name, json_str);
		}
		else {
			Emit(event_name, param[1]);
		}
	}

	/// <summary>
	/// Outside virtual mode this returns a freshly constructed T. In virtual mode it returns
	/// e.TestData parsed into T. socket_name is not read.
	/// </summary>
	T return_data_as_socket_name<T>(string socket_name, SocketIOClient.Messages.BlackjackIMessage e) where T : SocketBase, new()
	{
		T ret = new T();
		if (connect_virtual_server)
		{
			ret = JsonMapper.ToObject<T> (e.TestData);
		}
		return ret;
	}

	/// <summary>
	/// In virtual mode only stand, bet, betdouble and deal map to their own virtual-server calls.
	/// For example, sendAction("hit") arrives here as "action" and falls to resume().
	/// </summary>
	public void Send<T>(string socket_name, T json)
	{
		if (connect_virtual_server) 
		{
			switch(socket_name)
			{
			case "stand":
				BlackjackVirtualServer.Instance.stand ();
				break;
			case "bet":
				BlackjackVirtualServer.Instance.bet(JsonMapper.ToJson(json));
				break;
			case "betdouble":
				BlackjackVirtualServer.Instance.betdouble(JsonMapper.ToJson(json));
				break;
			case "deal":
				BlackjackVirtualServer.Instance.deal(JsonMapper.ToJson(json));
				break;
			default:
				BlackjackVirtualServer.Instance.resume();
				break;
			}
		}
		else {
			Emit (socket_name, json);
		}
	}

    public void Connect()
    {
        if (connect_virtual_server)
        {
            return;
        }

        BriredorDebug.Log("## Connect - serverURL :: " + serverURL);
        client = new Client(serverURL);
        client.Opened += SocketOpened;
        client.Message += SocketMessage;
        client.SocketConnectionClosed += SocketConnectionClosed;
        client.Error += SocketError;
        // Drops the first eight characters of the global SID. A SID shorter than eight characters
        // makes Substring throw ArgumentOutOfRangeException.
        client.SID = GlobalVariables.SID.Substring(8);

        if (client.IsConnected)
        {
            client.Close();
        }
        client.Connect(ns);
    }

	void OnJackpotAmountEvent(EventManager.EVENTTYPE type, params object[] pars) {
		CallJackpotAmount ();
	}

    /// <summary>
    /// pars are unboxed with exact-type casts. Sit and Insurance need a boxed int, Bet needs a
    /// double and then an int, and Deal and Rebet need two ints. A boxed value of another type,
    /// such as an int for bet chips, throws InvalidCastException instead of converting.
    /// </summary>
    void onSendSocketEvent(EventManager.EVENTTYPE type, params object[] pars)
    {
        switch (type)
        {
            case EventManager.EVENTTYPE.BlackjackSendSocketEnterRoom:
                sendEnterRoom();
                break;
            case EventManager.EVENTTYPE.BlackjackSendSocketSit:
                sendSit((int)pars[0]);
                break;
            case EventManager.EVENTTYPE.BlackjackSendSocketBet:
                sendBet((double)pars[0], (BlackjackUserChipController.settle_type)(int)pars[1]);
                break;
            case EventManager.EVENTTYPE.BlackjackSendSocketDeal:
                // The current mode rides along with this single deal and is then cleared.
                sendDeal((int)pars[0], (int)pars[1], mode);
                Debug.Log("### cheat :: " + mode);
                mode = 0;
                break;
            case EventManager.EVENTTYPE.BlackjackSendSocketRebet:
                // Rebet sends the same "deal" event and Socket_Deal payload that sendDeal builds.
                sendRebet((int)pars[0], (int)pars[1], mode);
                Debug.Log("### cheat :: " + mode);
                mode = 0;
                break;
            case EventManager.EVENTTYPE.BlackjackSendSocketAction:
                sendAction((string)pars[0]);
                break;
            case EventManager.EVENTTYPE.BlackjackSendSocketInsurance:
                sendInsurance((Socket_Insurance.Answer)(int)pars[0]);
                break;
            case EventManager.EVENTTYPE.BlackjackSendSocketReplay:
                sendReplay();
                break;
            case EventManager.EVENTTYPE.BlackjackSendSocketReceived:
                sendReceived();
                break;
            case EventManager.EVENTTYPE.BlackjackSendSocketResume:
                sendResume();
                break;
            case EventManager.EVENTTYPE.BlackjackSocketDisconnect:
				if(client != null)
				{
                	client.Close();
				}
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// The jackpot value from DBManager's callback is re-raised as BlackjackJackpotAmount for UI
    /// listeners.
    /// </summary>
    public void CallJackpotAmount()
    {
        DBManager.Instance.blackjackGetJackpotInfo((blackJackJackpotInfo jackpotInfo) => {
            BriredorDebug.Log("## CallJackpotAmount - jackpotInfo :: " + jackpotInfo.jackpot);
            EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackJackpotAmount, jackpotInfo.jackpot);
        });
    }
    void SocketOpened(object sender, System.EventArgs e)
    {
        BriredorDebug.Log("soket is opened");
		
    }

    void SocketMessage(object sender, SocketIOClient.MessageEventArgs e)
    {
		BriredorDebug.Log ("$$ SocketEvent : " + e.Message.Event);
		// These two events are logged and never forwarded.
		if (e.Message.Event == "open" || e.Message.Event == "response") {
			return;
		}

		string jsonStr = string.Empty;
		// connect is forwarded with an empty payload string. While isSocketError is true, it also
		// adds an entry to the game controller's success list.
		if (e.Message.Event == "connect")
		{
			if(isSocketError == true)
			{
				GameObjectSingleton<BlackjackGameController>.Instance.socket_success_list.Add(0);
			}
			jsonStr = string.Empty;
		}
		else if (e.Message.Event == "replay")
		{
            // For replay, the first argument is taken by parsing the raw MessageText with LitJson
            // and re-serializing args[0]. Every other event uses the library's already parsed
            // args.
            JsonData json = JsonMapper.ToObject(e.Message.MessageText);
			jsonStr = JsonMapper.ToJson(json["args"][0]);
		}
		else
		{
            jsonStr = e.Message.Json.args[0].ToString();
        }

		// Listeners receive two parameters: the socket event name, then its first argument as a
		// JSON string.
		EventManager.InvokeEvent (EventManager.EVENTTYPE.BlackjackReceiveSocket, e.Message.Event, jsonStr);
    }

    void SocketConnectionClosed(object sender, System.EventArgs e)
    {
        BriredorDebug.Log("SocketConnectionClosed");
		// A closed connection counts as a failure only while a client exists. A socket error below
		// counts as a failure even when client is null.
		if (client != null) {
			client.Close ();
			GameObjectSingleton<BlackjackGameController>.Instance.socket_failure_list.Add(0);
		}
    }
    void SocketError(object sender, SocketIOClient.ErrorEventArgs e)
    {
        BriredorDebug.Log("SocketError");
		GameObjectSingleton<BlackjackGameController>.Instance.socket_failure_list.Add (0);
		if (client != null) {
			client.Close ();
		}
    }
    public void sendEnterRoom()
    {
		Socket_Enterroom json = new Socket_Enterroom();
		json.userid = GlobalVariables.userLoginID;
		json.tablenum = GlobalVariables.SelectedTableID;
		// Goes through receive_socket, so in virtual mode this payload is looped back as a
		// received enterRoom event.
		Instance.receive_socket<Socket_Enterroom>("enterRoom", json);
    }
    public void sendSit(int sit_num)
    {
        Socket_Sit json = new Socket_Sit();
        json.userid = GlobalVariables.userLoginID;
        json.tablenum = GlobalVariables.SelectedTableID;
        json.pos = (sit_num);
        // Sit bypasses Send and emits directly. In virtual mode Connect never creates a client, so
        // this sends nothing unless client was assigned elsewhere.
        Emit("sit", json);
    }
    void sendDeal(int chip,int jackChip, int cheatmode)
    {
        Socket_Deal json = new Socket_Deal();
        json.userid = GlobalVariables.userLoginID;
        json.tablenum = GlobalVariables.SelectedTableID;
        json.chips = chip;
        json.jackpotChips = jackChip;
        json.cheat_type = cheatmode;
        Instance.Send("deal", json);
    }
    void sendBet(double chip, BlackjackUserChipController.settle_type type)
    {
        Socket_Bet json = new Socket_Bet();
        json.userid = GlobalVariables.userLoginID;
        json.tablenum = GlobalVariables.SelectedTableID;
        json.chips = chip;
        json.betType = type;
        Instance.Send("bet", json);
    }
    void sendRebet(int chips, int jackpotChips, int cheatmode)
    {
        Socket_Deal json = new Socket_Deal();
        json.userid = GlobalVariables.userLoginID;
        json.tablenum = GlobalVariables.SelectedTableID;
        json.chips = chips;
        json.jackpotChips = jackpotChips;
        json.cheat_type = cheatmode;
        Instance.Send("deal", json);
    }
    void sendAction(string actionName)
    {
        Socket_Action json = new Socket_Action();
        json.userid = GlobalVariables.userLoginID;
        json.tablenum = GlobalVariables.SelectedTableID;
        json.action = actionName;
        // In virtual mode, actions reach the virtual server only as resume(), because Send has no
        // "action" case.
        Instance.Send("action", json);
    }
    void sendInsurance(Socket_Insurance.Answer insurance)
    {
        Socket_Insurance json = new Socket_Insurance();
        json.userid = GlobalVariables.userLoginID;
        json.tablenum = GlobalVariables.SelectedTableID;
        json.answer = insurance;
        Instance.Send("insurance", json);
    }
    void sendReplay()
    {
        Socket_Replay json = new Socket_Replay();
        json.userid = GlobalVariables.userLoginID;
        json.tablenum = GlobalVariables.SelectedTableID;
          
        instance.Send("replay", json);
    }
    void sendReceived()
    {
        SocketBase json = new SocketBase();
        json.userid = GlobalVariables.userLoginID;
        json.tablenum = GlobalVariables.SelectedTableID;
        Instance.Send("received", json);
    }
    void sendResume()
    {
        SocketBase json = new SocketBase();
        json.userid = GlobalVariables.userLoginID;
        json.tablenum = GlobalVariables.SelectedTableID;
        Instance.Send("resume", json);
    }

	/// <summary>
	/// The payload is serialized with LitJson and handed to the client as a string, together with
	/// the namespace and the optional callback.
	/// </summary>
	void Emit<T>(string evt, T payload, System.Action<object> cb = null)
	{
        if (client == null)
            return;

        BriredorDebug.Log(evt + " :: " + JsonMapper.ToJson(payload));
        client.Emit(evt, JsonMapper.ToJson(payload), ns , cb);
	}

    /// <summary>
    /// Only logs. Connecting is done by Connect, which differs from this method in case.
    /// </summary>
    public void connect()
    {
        BriredorDebug.Log("connect");
    }

    public void disconnect()
    {
        BriredorDebug.Log("disconnect");
		if (client != null) {
			client.Close ();
		}
    }

    public void Exit()
    {
        BriredorDebug.Log("### Exit ###");
        Socket_Enterroom json = new Socket_Enterroom();
        json.userid = GlobalVariables.userLoginID;
        // Exit reuses the enterRoom message, sending table number 0 instead of the selected table.
        json.tablenum = 0;
        Instance.receive_socket<Socket_Enterroom>("enterRoom", json);
    }
}
