/*
 * Replays a scripted list of socket messages into the blackjack socket manager as if a server had
 * sent them, and defines the plain data classes those messages map to. virtual_server_start runs a
 * coroutine that walks socket_list in order. It skips entries already marked passed, dispatches
 * each entry by name to a builder method, and then waits that entry's delay. Each builder either
 * parses the entry's JSON with LitJson or fills in defaults from GlobalVariables or the manager's
 * test fields, then hands the object to BlackjackSocketManager.Instance.receive_socket. An entry
 * flagged stop ends the walk, and resume starts a new walk that carries on past the passed
 * entries.
 */
using UnityEngine;
using System.Collections;
using Taltelor.SNS.Util;
using System;
using System.Collections.Generic;
using LitJson;
using SocketIOClient.Messages;

public class BlackjackVirtualServer : MonoBehaviour {


    /// <summary>
    /// Scripted entries in send order. Their passed flags persist between walks and nothing in this
    /// class clears them, so once every entry has been walked, further starts send nothing.
    /// </summary>
    public List<TestSocket>       socket_list;

    void Awake()
    {
        // The static Instance is set here, so other scripts and the sit case can reach this object
        // only after it has awoken; a second copy replaces the reference.
        Instance = this;
    }

    void Start()
    {
        

    }



    public void virtual_server_start()
    {
        // Each call starts an independent walk; because an entry is marked passed before its walk
        // yields, a concurrent walk will not send the same entry again.
        StartCoroutine(socket_caller());
    }

    IEnumerator socket_caller()
    {
        foreach (TestSocket s in socket_list)
        {
            // Skipping passed entries is what lets a walk started by resume pick up after the last
            // entry an earlier walk handled.
            if (s.passed)
                continue;

            BriredorDebug.Log(s.name);
            // Names with no case are still marked passed and still wait their delay.
            switch (s.name)
            {
                default:
                    break;
                // enterroom does not read the entry's data; it builds its message from test or
                // login fields.
                case "enterRoom":
                    enterroom(s.data);
                    break;
                case "sit":
                    sit(s.data);
                    // Marked passed first: the new walk goes on after the sit, and this one ends
                    // here when the entry stops.
                    s.passed = true;
                    // StartCoroutine runs the new walk synchronously up to its first wait, so the
                    // entry right after the sit is dispatched before this call returns, without
                    // waiting for the sit entry's delay.
                    Instance.resume();
                    break;
                case "betStart":
                    betstart(s.data);
                    break;
                case "betStop":
                    betstop(s.data);
                    break;
                case "card":
                    // The JSON is parsed here only to read userid, and the chosen builder parses
                    // the same string again. A userid of exactly "dealer" routes to dealercard;
                    // any other value routes to usercard.
                    var socket = JsonMapper.ToObject<SocketBase>(s.data);
                    if(socket.userid == "dealer")
                        dealercard(s.data); 
                    else
                        usercard(s.data); 
                    break;
                case "result":
                    result(s.data);
                    break;
                case "userTurn":
                    // userturn ignores the entry's data and always uses the logged-in user and
                    // selected table.
                    userturn(s.data);
                    break;
            }

            // Marked before any wait, so a walk started meanwhile by resume skips this entry.
            s.passed = true;




            // A stop entry ends this walk after one frame and skips its own delay; the remaining
            // entries wait until resume is called.
            if (s.stop)
            {
                yield return null;
                break;
            }

            // The delay, in seconds, separates this entry's message from the next entry's.
            yield return new WaitForSeconds(s.delay);
        }

    }

    /// <summary>
    /// Starts a fresh walk from the top of the list. Passed entries are skipped, so sending
    /// continues after the entry that stopped.
    /// </summary>
    public void resume()
    {
        StartCoroutine(socket_caller());
    }




    public void stand()
    {
        
    }

    #region socekt



    public void enterroom(string msg)
    {
        BriredorDebug.Log("enterRoom");

        // With the virtual server flag set, the room message uses the manager's test user and
        // table; otherwise it uses the logged-in user and selected table. msg is not read in
        // either case.
        if (BlackjackSocketManager.Instance.connect_virtual_server)
        {
            BriredorDebug.Log("virtual server");
            var socket = new Socket_Enterroom
            {
                userid = BlackjackSocketManager.Instance.testUserID,
                tablenum = BlackjackSocketManager.Instance.testTableNum
            };
			BlackjackSocketManager.Instance.receive_socket<Socket_Enterroom>(new object[] { "enterRoom", socket });
        }
        else
        {
            BriredorDebug.Log("real server");
            var socket = new Socket_Enterroom
            {
                userid = GlobalVariables.userLoginID,
                tablenum = GlobalVariables.SelectedTableID
            };
            BlackjackSocketManager.Instance.receive_socket<Socket_Enterroom>(new object[] { "enterRoom", socket });
        }
    }

    public void sit(string msg)
    {
        BriredorDebug.Log("sit");

        var socket = new Socket_Sit
        {

        };
        // Only an exactly empty string takes the default branch; a null msg goes to the JSON
        // parser instead.
        if(msg != string.Empty)
        {
            socket = JsonMapper.ToObject<Socket_Sit>(msg);
        }else
        {
            // Defaults are the logged-in user, the selected table, a fixed balance and seat
            // position 1.
            socket.userid = GlobalVariables.userLoginID;
            socket.tablenum = GlobalVariables.SelectedTableID;
            socket.balance = 100000;
            socket.pos = 1;
        }
        // The manager receives the event name and the payload packed into one object array, the
        // same shape the other typed builders use.
        BlackjackSocketManager.Instance.receive_socket<Socket_Sit>(new object[] { "sit", socket });
    }




    public void betstart(string msg)
    {
        BriredorDebug.Log("betStart :: " + msg);

        var socket = new Socket_Betstart();
        // Unlike sit, both null and empty strings take the default branch. That branch fills only
        // user and table, leaving timeout and ts at zero.
        if (!string.IsNullOrEmpty(msg))
        {
            socket = JsonMapper.ToObject<Socket_Betstart>(msg);
        }else
        {
            socket.userid = GlobalVariables.userLoginID;
            socket.tablenum = GlobalVariables.SelectedTableID;
        }
		BlackjackSocketManager.Instance.receive_socket<Socket_Betstart>(new object[] { "betStart", socket });
    }

    /// <summary>
    /// 99. 자동 진행 패킷
    /// / 클라이언트의 턴이 되면 auto_play 기능을 끄고 동작해야한다.
    /// </summary>
    /// <param name="msg">Message.</param>
    public void userturn(string msg)
    {
        BriredorDebug.Log("userTurn");

        // split, order and ts stay at zero; msg is not read.
        var socket = new Socket_Userturn
        {
            userid = GlobalVariables.userLoginID,
            tablenum = GlobalVariables.SelectedTableID
        };

		BlackjackSocketManager.Instance.receive_socket<Socket_Userturn>(new object[] { "userTurn", socket });
    }

    /// <summary>
    /// 4. betting 계좌 차감
    /// / chips(batTotal) 값만큼 소지금 감소.
    /// </summary>
    /// <param name="msg">Message.</param>
    public void bet(string msg)
    {
        BriredorDebug.Log("bet");

        // Sends a fixed chip amount with the normal settle type for the logged-in user; msg is not
        // read.
        var socket = new Socket_Bet
        {
            userid = GlobalVariables.userLoginID,
            tablenum = GlobalVariables.SelectedTableID,
            chips = 500,
            betType = BlackjackUserChipController.settle_type.normal
        };

		BlackjackSocketManager.Instance.receive_socket<Socket_Bet>(new object[] { "bet", socket });
    }

    /// <summary>
    /// 액션 패킷
    /// / hit, stand, double,  후 분기 / 온라인만 해당
    /// </summary>
    /// <param name="msg">Message.</param>
    public void hit(string msg)
    {
        // Sent under the event name "action" with action set to "hit"; msg is not read.
        var socket = new Socket_Action
        {
            userid = GlobalVariables.userLoginID,
            tablenum = GlobalVariables.SelectedTableID,
            action = "hit"
        };

		BlackjackSocketManager.Instance.receive_socket<Socket_Action>(new object[] { "action", socket });
    }

    /// <summary>
    /// 21. 딜패킷
    /// userid 추가
    /// </summary>
    /// <param name="msg">Message.</param>
    public void deal(string msg)
    {
        // Fixed main chips with no pair or jackpot chips; cheat_type keeps its default of zero.
        var socket = new Socket_Deal
        {
            userid = GlobalVariables.userLoginID,
            tablenum = GlobalVariables.SelectedTableID,
            chips = 500,
            pairChips = 0,
            jackpotChips = 0
        };

		BlackjackSocketManager.Instance.receive_socket<Socket_Deal>(new object[] { "deal", socket });
    }

    /// <summary>
    /// 3. 딜러카드 패킷
    /// msg{"userId":"dealer", "pos":0, "card":{"number":5, "type":2}}
    /// </summary>
    /// <param name="msg">Message.</param>
    public void dealercard(string msg)
    {
        BriredorDebug.Log("dealercard");

        var data = new Socket_Card();
        // With no JSON, a random card is made. Int Random.Range excludes its upper bound, so
        // cardNum falls in 1 to 13 and cardType in 1 to 3.
        if(!string.IsNullOrEmpty(msg))
        {
            data = JsonMapper.ToObject<Socket_Card>(msg);
        }else
        {
            data.userid = "dealer";
            // The default dealer card takes its table from the manager's test table number, not
            // from the selected table.
            data.tablenum = BlackjackSocketManager.Instance.testTableNum;
            var card = new Socket_Card.Card
            {
                cardNum = UnityEngine.Random.Range(1, 14),
                cardType = UnityEngine.Random.Range(1, 4)
            };
            data.card = card;
        }
        BlackjackSocketManager.Instance.receive_socket<Socket_Card>(new object[] { "card", data });
    }

    /// <summary>
    /// 스탠드에 관한 패킷으로 보임.
    /// userid 추가
    /// {'userid':'test1', 'pos':0}
    /// </summary>
    /// <param name="msg">Message.</param>
    public void stand(string msg)
    {
        BriredorDebug.Log("stand");

        if (BlackjackSocketManager.Instance.connect_virtual_server)
        {
            string data = string.Empty;
            
            if (msg != string.Empty)
            {
                data = msg;
            }else
            {
                data = "{'userid':'test1', 'pos':0}";
            }
            BriredorDebug.Log("data::" + data);

            var temp = new Socket_Sit
            {
                userid = BlackjackSocketManager.Instance.testUserID,
                tablenum = BlackjackSocketManager.Instance.testTableNum
            };
            temp.pos = 0;
        }else
        {
            // Outside virtual mode, standing is reported to the manager as a sit event for the
            // logged-in user with seat position 0.
            var temp = new Socket_Sit
            {
                userid = GlobalVariables.userLoginID,
                tablenum = GlobalVariables.SelectedTableID
            };
            temp.pos = 0;
			BlackjackSocketManager.Instance.receive_socket<Socket_Sit>(new object[] { "sit", temp });
        }

    }

    /// <summary>
    /// 유저에게 나타난 카드에 대한 패킷
    /// msg {"userId":"test3", "pos":3, "card":{"number":2, "type":3}}
    /// </summary>
    /// <param name="msg">Message.</param>
    public void usercard(string msg)
    {
        BriredorDebug.Log("usercard");

        var data = new Socket_Card();
        // The default user card goes to the logged-in user at the selected table, using the same 1
        // to 13 and 1 to 3 random ranges as the dealer card; remain stays zero.
        if(!string.IsNullOrEmpty(msg))
        {
            data = JsonMapper.ToObject<Socket_Card>(msg);
        }else
        {
            data.userid = GlobalVariables.userLoginID;
            data.tablenum = GlobalVariables.SelectedTableID;
            var card = new Socket_Card.Card
            {
                cardNum = UnityEngine.Random.Range(1, 14),
                cardType = UnityEngine.Random.Range(1, 4)
            };
            data.card = card;
        }

        BlackjackSocketManager.Instance.receive_socket<Socket_Card>(new object[] { "card", data });
    }

    /// <summary>
    /// 라운드 종료 다음 라운드 시작 패킷
    /// testmsg {}
    /// </summary>
    /// <param name="msg">Message.</param>
    public void betdouble(string msg)
    {
        BriredorDebug.Log("bet double");
        BlackjackIMessage data = new BlackjackIMessage();
        string temp = string.Empty;
        // Only an exactly empty msg becomes "{}"; any other value, including null, is stored as it
        // is.
        if (msg != string.Empty)
        {
            temp = msg;
        }else
        {
            temp = "{}";
        }


        BriredorDebug.Log("data::" + temp);

        data.TestData = temp;
        // Unlike the typed builders, this goes through SendMessage by method name and carries the
        // raw JSON text in TestData rather than a parsed object.
        BlackjackSocketManager.Instance.SendMessage("receive_socket", new object[] { "betdouble", data });
    }

    /// <summary>
    /// 15~19. 베팅 스탑
    /// {'userid':'test1', 'tablenum':1, 'status':0, 'timeout':15, 'ts':1451907151}
    /// </summary>
    /// <param name="msg">Message.</param>
    public void betstop(string msg)
    {
        BriredorDebug.Log("betstop");

        // Nothing is sent unless the virtual server flag is set. The stop message reuses the
        // Socket_Betstart shape under the event name betStop.
        if (BlackjackSocketManager.Instance.connect_virtual_server)
        {
            var socket = new Socket_Betstart();
            if (!string.IsNullOrEmpty(msg))
            {
                socket = JsonMapper.ToObject<Socket_Betstart>(msg);
            }else
            {
                socket.userid = GlobalVariables.userLoginID;
                socket.tablenum = GlobalVariables.SelectedTableID;
            }
            
            BlackjackSocketManager.Instance.receive_socket<Socket_Betstart>(new object[] { "betStop", socket });
        }
    }

    /// <summary>
    /// 인슈어 스타트
    /// </summary>
    /// <param name="msg">Message.</param>
    public void insurancestart(string msg)
    {
        BriredorDebug.Log("insurancestart");

        
        BlackjackIMessage data = new BlackjackIMessage();
        string temp = string.Empty;
        // Same pattern as betdouble: the raw text, or "{}" when msg is exactly empty, travels in
        // TestData via SendMessage.
        if (msg != string.Empty)
        {
            temp = msg;
        }else
        {
            temp = "{}";
        }


        BriredorDebug.Log("data::" + temp);

        data.TestData = temp;
        BlackjackSocketManager.Instance.SendMessage("receive_socket", new object[] { "insurancestart", data });
    }

    /// <summary>
    /// 인슈어 스탑
    /// </summary>
    /// <param name="msg">Message.</param>
    public void insurancestop(string msg)
    {
        BriredorDebug.Log("insurancestop");

        
        BlackjackIMessage data = new BlackjackIMessage();
        string temp = string.Empty;
        // Mirrors insurancestart but uses the event name insurancestop.
        if (msg != string.Empty)
        {
            temp = msg;
        }else
        {
            temp = "{}";
        }


        BriredorDebug.Log("data::" + temp);

        data.TestData = temp;
        BlackjackSocketManager.Instance.SendMessage("receive_socket", new object[] { "insurancestop", data });
    }

    /// <summary>
    /// 인슈어런스 패킷
    /// </summary>
    /// <param name="msg">Message.</param>
    public void insurance(string msg)
    {
        // Always answers insurance for the logged-in user at the selected table; msg is not read.
        var socket = new Socket_Insurance
        {
            userid = GlobalVariables.userLoginID,
            tablenum = GlobalVariables.SelectedTableID,
            answer = Socket_Insurance.Answer.insurance
        };

		BlackjackSocketManager.Instance.receive_socket<Socket_Card>(new object[] { "insurance", socket });
    }

    /// <summary>
    /// 23. 결과 패킷
    /// 
    /// 2. refund 복귀
    /// push, userbackgroundsprite 로그아웃 
    /// 배당금 지급
    /// </summary>
    /// <param name="msg">Message.</param>
    public void result(string msg)
    {
        BriredorDebug.Log("result");

        // Outside virtual mode nothing is sent. With no JSON, one player result holding a single
        // win with fixed reward, combo and balance is wrapped in one-element arrays to match the
        // nested Socket_Result shape.
        if (BlackjackSocketManager.Instance.connect_virtual_server)
        {
            // 가상서버 출력
            var socket = new Socket_Result();

            if (string.IsNullOrEmpty(msg))
            {
                var result3 = new Socket_Result.Result_2.Result_3
                {
                    result = Socket_Result.Result_2.Result_3.ResultType.win,
                    reward = 100
                };
                var result2 = new Socket_Result.Result_2
                {
                    userid = GlobalVariables.userLoginID,
                    tablenum = GlobalVariables.SelectedTableID,
                    combo = 2,
                    balance = 9988,
                    result = new Socket_Result.Result_2.Result_3[] { result3 }
                };
                            
                socket.result = new Socket_Result.Result_2[] { result2 };
            }else
            {
                socket = JsonMapper.ToObject<Socket_Result>(msg);
            }

            BlackjackSocketManager.Instance.receive_socket<Socket_Result>(new object[] { "result", socket });
        }
    }

    #endregion socket


    /// <summary>
    /// 서버 로그인 (쿠키획득)
    /// 1. API Send Login call
    /// 2. Check the Status IsLogin
    /// 3. Event handler
    /// </summary>
    public void WebLogin()
    {
        // 1
        DBManager.Instance.SendLogin<DataBase>((none) =>
        {
            // 2
            GlobalVariables.IsLogin = true;

            // 3
            Status();
        }
        );
    }

    public void Status()
    {
        // The login id is stored before Connect and before the two events are raised, so the
        // enter-room handling sees the id from this response. All of it runs inside the callback,
        // after the user info has arrived.
        DBManager.Instance.Status((userInfo) =>
        {
            GameInfoManager.Instance.UserInfo = userInfo;
            GlobalVariables.userLoginID = userInfo.userid;

            BlackjackSocketManager.Instance.Connect();

            EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackRoomInfo);

            EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackSendSocketEnterRoom);
            

        }
        );
    }

    /// <summary>
    /// Pass-throughs to the manager's lowercase connect and disconnect, which are separate from the
    /// Connect call made in Status.
    /// </summary>
    public void connect()
    {
        BlackjackSocketManager.Instance.connect();
    }

    public void disconnect()
    {
        BlackjackSocketManager.Instance.disconnect();
    }
    /// <summary>
    /// The instance.
    /// </summary>
    public static BlackjackVirtualServer Instance;

    public bool isVirtual = false;
}

/// <summary>
/// Holds the user id and table number shared by most messages; LitJson fills these public fields by
/// name when an entry's data is parsed.
/// </summary>
public class SocketBase
{
    public string userid;
    public int tablenum;
}

public class Socket_Action : SocketBase
{
    public string action;
}

public class Socket_Bet : SocketBase
{
    public double chips;

    public BlackjackUserChipController.settle_type betType;
}

/// <summary>
/// Also used as the payload for betStop.
/// </summary>
public class Socket_Betstart : SocketBase
{
    public int timeout;
    public int ts;
}

[Serializable]
public class Socket_Card : SocketBase
{
    /// <summary>
    /// When a card is generated in this file, cardNum is 1 to 13 and cardType is 1 to 3.
    /// </summary>
    public class Card
    {
        public int cardNum;
        public int cardType;   
    }
    public Card card;

    public int remain;
}

public class Socket_Deal : SocketBase
{
    public int chips;
    public int pairChips;
    public int jackpotChips;

    public int cheat_type;
}

public class Socket_Enterroom : SocketBase
{
    public int ts;
}

public class Socket_Insurance : SocketBase
{
    /// <summary>
    /// Explicit values: no is 0 and insurance is 1.
    /// </summary>
    public enum Answer
    {
        no = 0,
        insurance = 1,
    }

    public Answer answer;
}

public class Socket_LevelUp : SocketBase
{
    public int newLevel;
    public double bonusCoin;
}

public class Socket_Replay : SocketBase
{
    public string data;
    public string msg;
}

/// <summary>
/// Does not derive from SocketBase; user and table live on each Result_2. Each Result_2 holds an
/// array of Result_3 outcomes, where lose, push and win are 0, 1 and 2.
/// </summary>
public class Socket_Result
{
    public class Result_2 : SocketBase
    {
        public class Result_3
        {
            public enum ResultType
            {
                lose = 0,
                push = 1,
                win = 2,
            }
            public ResultType result;
            public double reward;
        }

        public int combo;
        public double balance;
        public Result_3[] result;
    }
    public Result_2[] result;
}

public class Socket_Reward : SocketBase
{
    public int chips;
    public string type;
}

/// <summary>
/// Also carries the stand message, sent as a sit event with pos 0.
/// </summary>
public class Socket_Sit : SocketBase
{
    public double balance;
    public int pos;
    public string name;
    public int combo;
    public int level;
    public string profile_img_url;
}

public class Socket_Split : SocketBase
{
    public bool answer;
}

public class Socket_Userturn : SocketBase
{
    public int split;
    public int order;
    public int ts;
}

/// <summary>
/// One scripted entry, edited in the inspector as part of socket_list. name selects the builder and
/// data is the JSON text passed to it. passed is hidden from the inspector and set at runtime.
/// </summary>
[Serializable]
public class TestSocket
{
    /// <summary>
    /// The socket name.
    /// </summary>
    public string name;

    /// <summary>
    /// The data.
    /// </summary>
    public string       data;

    /// <summary>
    /// 일정 딜레이 후 보내기.
    /// </summary>
    public float        delay;

    /// <summary>
    /// 유저 이벤트를 기다려야하는 코드 list를 멈추기 위해 사용.
    /// 유저 이벤트 후 resume()을 호출해야.
    /// </summary>
    public bool         stop;

    /// <summary>
    /// 보냈는지 체크.
    /// </summary>
    [HideInInspector]
    public bool         passed;
}
