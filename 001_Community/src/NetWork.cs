/*
 * A scene-persistent singleton that makes every game-server call. Each Send method builds a fresh
 * CookieWeb with webHost and an endpoint path, adds form fields, and starts WebCallProc as a
 * coroutine on this object. The matching Recv handler forwards the body when the code is OK and
 * the text has no "error_code"; otherwise it only logs. Bodies go through SendMessage to the slot
 * game page or the double-up manager, or into UserInfo. Debug flags that Update sets from the
 * keyboard while bTest is on are read, and mostly cleared, by the next spin, bonus or double-up
 * request. Login requests ask CookieWeb to store the returned SET-COOKIE as the session.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// <para> 게임서버와 통신하는 클래스</para>
/// </summary>
public class NetWork : MonoBehaviour
{
	/// <summary>
	/// Cached by the Instance getter on first access.
	/// </summary>
	private static NetWork instance = null;

	/// <summary>
	/// Sent as game_id by SendStart.
	/// </summary>
	public int mSlotID = 0;
	/// <summary>
	/// Sent as game_id by SendBonusGamePlay.
	/// </summary>
	public int mMiniGameID = 0;
	/// <summary>
	/// Receiver of forwarded server replies. Start sets it only when the scene name contains
	/// "SlotGame", so the handlers that call SendMessage on it need such a scene.
	/// </summary>
	public GameObject mSlotGamePage = null;
	/// <summary>
	/// Static, so it counts Start calls across all instances.
	/// </summary>
	static int COUNT = 0;
	
	/// <summary>
	/// Prefix of every request URL; Start replaces it when ServerAddress has a non-empty address.
	/// </summary>
	private string webHost = "192.168.0.121:5001";
	private string assetsBundleUrl = "http://cdn.example/androidBeta/knt/";
	/// <summary>
	/// Turns on the cheat keys in Update and the logging in NetLog.
	/// </summary>
	private bool bTest = true;
	
	
	/// <summary>
	/// Searches the scene for a NetWork on first use and returns null if none exists, so callers
	/// get null rather than a new object.
	/// </summary>
	public static NetWork Instance {
		get {
			if (null == instance) {
				instance = FindObjectOfType (typeof(NetWork)) as NetWork;
				if (null == instance) {
					BriredorDebug.Log ("Fail to get NetWork Instance");
				}
			}
			return instance;
		}
	}

	void Start ()
	{
		COUNT ++;
		// Keeps this object, its running coroutines and its flags alive across scene loads.
		DontDestroyOnLoad(this);
		string gameName = Application.loadedLevelName;
		if( gameName.Contains( "SlotGame" ) == true ) 
		{
			GameObject objSlot = GameObject.FindGameObjectWithTag("SlotGameManager");
			if( objSlot != null )
			{
				mSlotGamePage = objSlot;
			}
			else
			{
				BriredorDebug.LogError("Network::Awake() - Do not find SlotGameManager");
			}
		}

		// A non-empty configured address overrides the default host.
		if( ServerAddress.Instance.Address != string.Empty )
		{
			webHost = ServerAddress.Instance.Address;
		}
	}

	/// <summary>
	/// NonSerialized keeps these flags out of Unity serialization, so each starts false rather than
	/// taking a value stored in the scene.
	/// </summary>
	[System.NonSerialized]
	public bool bFreeSpin 		= false;
	[System.NonSerialized]
	public bool bMajorJackpotCheck 	= false;
	[System.NonSerialized]
	public bool bMajorJackpot 	= false;

	[System.NonSerialized]
	public bool bBonusTest = false;
	[System.NonSerialized]
	public bool bBonusJackpot = false;
	[System.NonSerialized]
	public bool bFiveInRow = false;
	[System.NonSerialized]
	public bool bCheatJackpot = false;
	[System.NonSerialized]
	public bool bCheatDoubleupWin = false;
	[System.NonSerialized]
	public bool bCheatUltimate = false;
	
	[System.NonSerialized]
	public string m_AnnounceText;
	/// <summary>
	/// Each key sets one cheat flag and clears the other four; bMajorJackpot, bBonusJackpot and
	/// bCheatUltimate are untouched. Blocks run in order, so if LeftControl and J are pressed in
	/// the same frame, J's block clears bBonusTest and only bCheatJackpot stays true.
	/// </summary>
	void Update()
	{
		if( bTest == true ) 
		{
			if( Input.GetKeyDown( KeyCode.LeftControl ) == true )
			{
				bFreeSpin 		= false;
				bFiveInRow		= false;
				bCheatJackpot	= false;
				bCheatDoubleupWin = false;
				bBonusTest		= true;
			}

			if( Input.GetKeyDown( KeyCode.LeftShift ) == true )
			{
				bBonusTest		= false;
				bFiveInRow		= false;
				bCheatJackpot	= false;
				bCheatDoubleupWin = false;
				bFreeSpin 		= true;
			}

			if( Input.GetKeyDown( KeyCode.RightShift ) == true )
			{
				bBonusTest		= false;
				bFreeSpin 		= false;
				bCheatJackpot	= false;
				bCheatDoubleupWin = false;
				bFiveInRow		= true;
			}

			if( Input.GetKeyDown( KeyCode.J ) == true )
			{
				bBonusTest		= false;
				bFreeSpin 		= false;
				bFiveInRow		= false;
				bCheatDoubleupWin = false;
				bCheatJackpot	= true;
			}

			if( Input.GetKeyDown( KeyCode.D ) == true )
			{
				bBonusTest		= false;
				bFreeSpin 		= false;
				bFiveInRow		= false;
				bCheatJackpot	= false;
				bCheatDoubleupWin = true;
			}
		}
	}
	
	/// <summary> Set server Host </summary>
	public void SetServerHost()
	{

	}

	/// <summary> Get Slot ID </summary>
	public int GetSlotID()
	{
		return this.mSlotID;
	}

	/// <summary> When program quit, Set Instance nil </summary>
	void OnApplicationQuit()
	{
		NetLog("NetWork Quit");
		// After quit the getter no longer returns this component and searches the scene again.
		instance = null;
	}

	#region #### In GameScene	
	/// <summary> 게임 입장 시 </summary>
	public void SendStart()
	{
		NetLog("Game Start");

		CookieWeb www = new CookieWeb();
		www.Host = webHost;
		www.URI = "/slotgame/start";
		www.AddParam("game_id", mSlotID.ToString());

		StartCoroutine(www.WebCallProc(new CookieWeb.OnNetResult(RecvStart)));
	}

	/// <summary> 게임 입장 여부 </summary>
	public void RecvStart( CookieWeb.ReturnCode code, string strText )
	{
		// The first branch tests only "error_code", so an OK reply holding just "error_message" is
		// still forwarded. The third branch catches OK replies that contain "error_code".
		if (code == CookieWeb.ReturnCode.OK && strText.Contains("error_code") != true)
		{
			NetLog("RecvStart: " + strText );

			this.mSlotGamePage.SendMessage("RecvStart", strText);
		}
		else if (code == CookieWeb.ReturnCode.Error)
		{
			NetLog("Recv : Game can't start, server is busy " + strText);
		}
		else if (strText.Contains("error_code") == true || strText.Contains("error_message") == true)
		{
			NetLog("Recv : RecvStart " + strText );
		}
	}

	/// <summary> 게임 포인트 요청 </summary>
	public void SendGetStatus()
	{
		// No fields are added, so CookieWeb sends its placeholder field.
		NetLog("Send : GetGamePoint");

		CookieWeb www = new CookieWeb();
		www.Host = webHost;
		www.URI = "/account/status";

		StartCoroutine(www.WebCallProc(new CookieWeb.OnNetResult(RecvGetStatus)));
	}

	/// <summary> 게임 포인트 처리 </summary>
	public void RecvGetStatus( CookieWeb.ReturnCode code, string strText )
	{
		if (code == CookieWeb.ReturnCode.OK && strText.Contains("error_code") != true)
		{
			NetLog("Recv : Status Success  " + strText );

			this.mSlotGamePage.SendMessage("RecvGetStatus", strText);
		}
		else if (code == CookieWeb.ReturnCode.Error)
		{
			NetLog("Recv : Status Error " + strText);
		}
		else if (strText.Contains("error_code") == true || strText.Contains("error_message") == true)
		{
			NetLog("Recv : RecvGetStatus " + strText );
		}
	}

	/// <summary> 슬롯 게임 실행 요청 </summary>
	public void SendSpin(int nBetLine, double nMoney, bool bFree,  int nSelectIcon )
	{
		// bool fields are sent as bool.ToString text ("True"), and the bet is sent as
		// double.ToString text.
		NetLog("Send : Spin - Line : " + nBetLine + " Bet : " + nMoney+ " free_spin_symbol_id : " + nSelectIcon);
	    try{

            CookieWeb www = new CookieWeb();
            www.Host = webHost;
            www.URI = "/slotgame/spin";

            www.AddParam("bet_line", nBetLine);
            www.AddParam("bet_money", nMoney);
            // A zero or negative icon id leaves the field out.
            if (nSelectIcon > 0)
            {
                www.AddParam("free_spin_symbol_id", nSelectIcon);
            }
            // Most cheat flags are cleared once added, so they affect a single spin. bMajorJackpot
            // is not cleared here and is sent on every spin while it is set.
            if (bFreeSpin == true)
            {
                www.AddParam("free_spin", bFreeSpin.ToString());
                bFreeSpin = false;
            }

            if (bMajorJackpot == true)
            {
                www.AddParam("free_jackpot", bMajorJackpot.ToString());
            }

            if (bFiveInRow == true)
            {
                www.AddParam("five_in_row", bFiveInRow.ToString());
                bFiveInRow = false;
            }

            if (bBonusTest == true)
            {
                www.AddParam("bonus_game", bBonusTest.ToString());
                bBonusTest = false;
            }

            // With bCheatJackpot set, the field sent is "ultimate" holding bCheatUltimate's text;
            // Update never changes bCheatUltimate.
            if (bCheatJackpot == true)
            {
                www.AddParam("ultimate", bCheatUltimate.ToString());
                bCheatJackpot = false;
            }

            StartCoroutine(www.WebCallProc(new CookieWeb.OnNetResult(RecvSpin)));

            NetLog("Send : Spin Done");
	    }
        catch(System.Exception err){
            BriredorDebug.Log(err.Message);
            BriredorDebug.Log("Server Error!");
        }
	}

	/// <summary> 슬럿머신 결과 처리 </summary>
	public void RecvSpin( CookieWeb.ReturnCode code, string strText )
	{
		if (code == CookieWeb.ReturnCode.OK  && strText.Contains("error_code") != true)
		{
			NetLog("Recv : Spin Success :"+strText);
			
			// Forwarded under the message name RecvGameSpin, not RecvSpin.
			this.mSlotGamePage.SendMessage("RecvGameSpin", strText);
		}
		else if (code == CookieWeb.ReturnCode.Error)
		{
			NetLog("Recv : Spin Error " + strText);
		}
		else if (strText.Contains("error_code") == true || strText.Contains("error_message") == true)
		{
			NetLog("Recv : RecvSpin " + strText );
		}
	}
	#endregion
	
	#region #### Bonus Game

	/// <summary> 보너스 게임 실행 요청 </summary>
	public void SendBonusGamePlay( )
	{		
		NetLog("Send : BonusGamePlay");

		CookieWeb www = new CookieWeb();
		www.Host = webHost;
		www.URI = "/minigame/play";

		www.AddParam("game_id", mMiniGameID.ToString());
		// The bonus jackpot flag applies to one play and is then cleared.
		if (bBonusJackpot == true)
		{
			www.AddParam("jackpot", bBonusJackpot.ToString());
			bBonusJackpot = false;
		}
	
		StartCoroutine(www.WebCallProc(new CookieWeb.OnNetResult(RecvBonusGamePlay)));
	}
		
	/// <summary> 보너스 게임 실행 결과 처리 </summary>
	public void RecvBonusGamePlay( CookieWeb.ReturnCode code, string strText )
	{
		if (code == CookieWeb.ReturnCode.OK && strText.Contains("error_code") != true)
		{
			NetLog("Recv : MiniGamePlay Success : " + strText );

			this.mSlotGamePage.SendMessage("RecvBonusGamePlay", strText);
		}
		else if (code == CookieWeb.ReturnCode.Error)
		{
			NetLog("Recv : MiniGamePlay Error " + strText);
		}
		else if (strText.Contains("error_code") == true || strText.Contains("error_message") == true)
		{
			NetLog("Recv : RecvBonusGamePlay " + strText );
		}
	}
	
	/// <summary> 미니게임 결과 전송 </summary>
	public void SendMiniGameCommit()
	{
		NetLog("Send : MiniGameCommit");

		CookieWeb www = new CookieWeb();
		www.Host = webHost;
		www.URI = "/minigame/commit";
		
		// A closure over this object, so the commit reply goes to the current mSlotGamePage.
		CookieWeb.OnNetResult callback = delegate( CookieWeb.ReturnCode code, string strText )
		{	
			if (code == CookieWeb.ReturnCode.OK && strText.Contains("error_code") != true)
			{
				NetLog("Recv : MiniGameCommit Success : " + strText );
				
				this.mSlotGamePage.SendMessage("RecvMiniGameCommit", strText);
			}
			else if (code == CookieWeb.ReturnCode.Error)
			{
				NetLog("Recv : MiniGameCommit Error " + strText);
			}
			else if (strText.Contains("error_code") == true || strText.Contains("error_message") == true)
			{
				NetLog("Recv : RecvMiniGameCommit " + strText );
			}
		};
		
		StartCoroutine(www.WebCallProc( callback ));
	}
	#endregion
	#region #### In Lobby
	/// <summary> 서버 동기화를 위한 코루틴 </summary>
	private IEnumerator Synchronize(CookieWeb web, CookieWeb.OnNetResult receiver, System.Action action, bool setCookie = false)
	{
		yield return StartCoroutine(web.WebCallProc(receiver, setCookie));
		if(action != null)
		{
			action();
		}
	}

	/// <summary>  회원로그인 요청 </summary>
	public void registered_login()
	{
		NetLog("Send : Login >> registered_login");
		
		CookieWeb www = new CookieWeb();
		www.Host = webHost;
		
		// Credentials are added only for AUTO_LOGIN. For other types URI stays null, so the
		// request goes to Host alone with the placeholder field.
		if(UIInfo.loginType == UIInfo.LOGIN_TYPE.AUTO_LOGIN)
		{
			www.URI = "/account/registered_login";
			www.AddParam("userid", GlobalVariables.userLoginID);
			www.AddParam("passwd", GlobalVariables.userLoginPassword);
		}

		//lobby에서 로그인을 시도할 떄 getstatus를 호출해줌
		string gameName = Application.loadedLevelName;
		// In MainScene, user info is requested after the login reply is handled and the new
		// session cookie is stored.
		if (gameName.CompareTo("MainScene") == 0)
		{
			System.Action callback = new System.Action(SendGetUserInfo);
			StartCoroutine(Synchronize(www, new CookieWeb.OnNetResult(RecvLogin), callback, true));
		}
		else
		{
			StartCoroutine(www.WebCallProc(new CookieWeb.OnNetResult(RecvLogin), true));
		}
	}

	/// <summary>  로그인 요청 </summary>
	public void SendLogin()
	{
		// When already logged in, this only refreshes user info in MainScene and sends no login
		// request.
		if(UserInfo.mGameLogin == true)
		{
			if( Application.loadedLevelName.CompareTo("MainScene") == 0 )
			{
				SendGetUserInfo();
			}
			return;
		}
		
		// Outside the login, game-select and main scenes, no login is sent while a double-up game
		// is running.
		if( Application.loadedLevelName.CompareTo("LoginScene") != 0 &&
		    Application.loadedLevelName.CompareTo("GameSelectScene") != 0 &&
		    Application.loadedLevelName.CompareTo("MainScene") != 0  )
		{
			if( SlotGameManager.Instance.m_bDoubleUpGame == true ){
				return;
			}
		}
		
		NetLog("+++++++++++++++++++++++++Send : Login");
		
		CookieWeb www = new CookieWeb();
		www.Host = webHost;

		if(UIInfo.loginType == UIInfo.LOGIN_TYPE.AUTO_LOGIN)
		{
			// The device identifier is used as the user id for login.
			string androidID = SystemInfo.deviceUniqueIdentifier;
			BriredorDebug.Log("    androidID ====== " + androidID);
			
			www.URI = "/account/login";
			www.AddParam("userid",androidID);
			
			www.AddParam("user_service_type_id", 2); // Android( 1: iOS ) 
			www.AddParam("user_login_type_id", 0);
		}

		//lobby에서 로그인을 시도할 떄 getstatus를 호출해줌
		string gameName = Application.loadedLevelName;
		if (gameName.CompareTo("MainScene") == 0)
		{
			System.Action callback = new System.Action(SendGetUserInfo);
			StartCoroutine(Synchronize(www, new CookieWeb.OnNetResult(RecvLogin), callback, true));
		}
		else
		{
			StartCoroutine(www.WebCallProc(new CookieWeb.OnNetResult(RecvLogin), true));
		}
		NetLog("Send : Login");
	}
		
	/// <summary> 로그인 결과 처리 </summary>
	public void RecvLogin( CookieWeb.ReturnCode code, string strText )
	{
		// UserInfo is updated before the game page is told, and the page is told only when it
		// exists.
		if (code == CookieWeb.ReturnCode.OK  && strText.Contains("error_code") != true)
		{
			NetLog("Recv : Login Success : " + strText );
			UserInfo.Instance.RecvLogin();

			// 게임씬에서만 처리
			if( mSlotGamePage != null )
			{
				this.mSlotGamePage.SendMessage("RecvLogin");
			}
		}
		else if (code == CookieWeb.ReturnCode.Error)
		{
			NetLog("Recv : Login Error " + strText);
		}
		else if (strText.Contains("error_code") == true || strText.Contains("error_message") == true)
		{
			NetLog("Recv : RecvLogin " + strText );
		}
	}

	/// <summary> 유저 정보 요청 </summary>
	public void SendGetUserInfo()
	{
		NetLog("Send : GetUserInfo");
		CookieWeb www = new CookieWeb ();
		www.Host = webHost;

		www.URI = "/account/status";
		// Called before the request starts; UserInfoRecv in RecvGetUserInfo is its counterpart on
		// success.
		UserInfo.Instance.UserInfoSend();

		string gameName = Application.loadedLevelName;
		// Both branches start the same request.
		if (gameName.CompareTo("MainScene") == 0)
		{
			StartCoroutine(www.WebCallProc(new CookieWeb.OnNetResult(RecvGetUserInfo)));
		}
		else
		{
			StartCoroutine(www.WebCallProc(new CookieWeb.OnNetResult(RecvGetUserInfo)));
		}
	}

	/// <summary> 유저 정보 처리 </summary>
	public void RecvGetUserInfo( CookieWeb.ReturnCode code, string strText )
	{
		if (code == CookieWeb.ReturnCode.OK  && strText.Contains("error_code") != true)
		{

			NetLog("Recv : GetUserInfo Success : " + strText );
			// The raw reply text is passed to UserInfo with true as the second argument.
			UserInfo.Instance.UserInfoRecv();
			UserInfo.Instance.RecvUserInfo(strText, true);
			
		}
		else if (code == CookieWeb.ReturnCode.Error)
		{
			NetLog("Recv : GetUserInfo Error " + strText);
		}
		else if (strText.Contains("error_code") == true || strText.Contains("error_message") == true)
		{
			NetLog("Recv : Recvstatus " + strText );
		}
	}

	/// <summary> 첫 유저 입장 4 XP & WJP  </summary>
	public void SendWelcomeTutorial()
	{
		BriredorDebug.Log( "FIRST WELCOME TUTORIAL" );
		
		CookieWeb web = new CookieWeb();
		web.Host = webHost;
		web.URI = "/account/tutorial";

		// The status request below runs after every tutorial reply, success or not.
		CookieWeb.OnNetResult action = delegate( CookieWeb.ReturnCode code, string strText )
		{
			if (code == CookieWeb.ReturnCode.OK && strText.Contains("error_code") != true)
			{
				NetLog("Recv : WELCOME TUTORIAL Success : " + strText );
			}
			else if (code == CookieWeb.ReturnCode.Error)
			{
				NetLog("Recv : WELCOME TUTORIAL Error : " + strText);
			}
			else if (strText.Contains("error_code") == true || strText.Contains("error_message") == true)
			{
				NetLog("Recv : WELCOME TUTORIAL : " + strText );
			}
			// Reuses the same CookieWeb instance, which has no parameters, with a new path for the
			// follow-up status request.
			web.URI = "/account/status";
			StartCoroutine(Synchronize(web, new CookieWeb.OnNetResult(RecvGetUserInfo), null, false));

		};
		
		StartCoroutine(web.WebCallProc(action));
	}
	#endregion
	
	#region #### In App
	
	/// <summary> Android Version Check </summary>
	public void SendAndroidVersionCheck( CookieWeb.OnNetResult resultCallback )
	{
		NetLog("[SendAndroidVersionCheckInformation]");
		
		CookieWeb www = new CookieWeb();
		www.Host = webHost;
		www.URI = "/client/version";
		
		// Fixed service type value for this client.
		www.AddParam("user_service_type_id", 2); // Android( 1: iOS ) 

		StartCoroutine(www.WebCallProc(resultCallback));
	}
		
	/// <summary> send android gcm registered id </summary>
	public void SendAndroidGCMRegisteredID( string androidGCMRegisteredID, CookieWeb.OnNetResult resultCallback )
	{
		NetLog("[SendAndroidGCMRegisteredID]");
		
		CookieWeb www = new CookieWeb();
		www.Host = webHost;
		www.URI = "/android/gcm-registered-id";
		
		www.AddParam("android_gcm_registered_id", androidGCMRegisteredID);
		
		StartCoroutine(www.WebCallProc(resultCallback));
	}
	
	/// <summary> GetAndroidSettings </summary>
	public void SendGetAndroidSettings( CookieWeb.OnNetResult resultCallback )
	{
		NetLog("[SendGetAndroidSettings]");
		
		CookieWeb www = new CookieWeb();
		www.Host = webHost;
		www.URI = "/android/settings/get";
		
		StartCoroutine(www.WebCallProc(resultCallback));
	}
	
	/// <summary>
	/// SendNotificationEnabled
	/// </summary>
	/// <param name="notification_enabled">If set to <c>true</c> notification_enabled.</param>
	/// <param name="resultCallback">Result callback.</param>
	public void SendNotificationEnabled( bool notification_enabled, CookieWeb.OnNetResult resultCallback )
	{
		NetLog("[SendGetAndroidSettings]");
		
		CookieWeb www = new CookieWeb();
		www.Host = webHost;
		www.URI = "/android/settings/notification";
		
		www.AddParam("notification_enabled", notification_enabled.ToString());

		StartCoroutine(www.WebCallProc(resultCallback));
	}	
	#endregion


	/// <summary>
	/// The reply is turned into announcement text by RecvGetAnnounceInfo.
	/// </summary>
	public void SendGetAnnounceInfo()
	{
		NetLog("Send : GetAnnounceInfo");
		
		CookieWeb www = new CookieWeb();
		www.Host = webHost;
		www.URI = "/slotgame/announce";
		
		StartCoroutine(www.WebCallProc(new CookieWeb.OnNetResult(RecvGetAnnounceInfo)));
	}
	public void RecvGetAnnounceInfo( CookieWeb.ReturnCode code, string strText )
	{
		NetLog("[DEBUG] RecvGetAnnounceInfo is Start");
		if (code == CookieWeb.ReturnCode.OK  && strText.Contains("error_code") != true)
		{
			
			NetLog("Recv : GetAnnounceInfo Success : " + strText );

			if(strText != null)
			{
				// Expects an "announce_msg" array whose entries are arrays. Entry [1] picks the
				// template, entry [2] replaces "{0}" and entry [0] replaces "{1}".
				Dictionary<string, object> json = (Dictionary<string, object>) fastJSON.JSON.Instance.Parse(strText);
				ArrayList strArr = (ArrayList) json["announce_msg"];
				foreach( ArrayList str in strArr)
				{
					// Type 0 uses text 73 and type 1 uses text 72; other types add nothing.
					// Example: entry ["x", 1, "y"] adds text 72 with {0}→"y" and {1}→"x", followed
					// by a space.
					if( int.Parse(str[1].ToString()) == 0 )
					{
						string getStr = SQLiteReader.Instance.GetMainText(73);
						string str1 = getStr.Replace( "{0}", str[2].ToString() );
						string str2 = str1.Replace( "{1}", str[0].ToString() );
						// Appends to the previous value, so text gathers across repeated calls
						// until something else resets the field.
						m_AnnounceText = m_AnnounceText + str2 + " ";
					}
					else if( int.Parse(str[1].ToString()) == 1 )
					{
						string getStr = SQLiteReader.Instance.GetMainText(72);
						string str1 = getStr.Replace( "{0}", str[2].ToString() );
						string str2 = str1.Replace( "{1}", str[0].ToString() );
						m_AnnounceText = m_AnnounceText + str2 + " ";
					}
				}
				// When no entry matched and nothing was stored earlier, the fallback text 71 is
				// used.
				if(m_AnnounceText == string.Empty || m_AnnounceText == null)
				{
					string str = SQLiteReader.Instance.GetMainText(71);
					m_AnnounceText = str;
				}
			}
		}
		else if (code == CookieWeb.ReturnCode.Error)
		{
			
			NetLog("Recv : GetAnnounceInfo Error " + strText);
		}
		else if (strText.Contains("error_code") == true || strText.Contains("error_message") == true)
		{
			NetLog("Recv : RecvGetAnnounceInfo " + strText );
		}
		NetLog("[DEBUG] RecvGetAnnounceInfo is end" );
	}

	/// <summary>
	/// Sends the double up enter.
	/// </summary>
	public void SendDoubleUpEnter()
	{
		NetLog("***************Send : SendGetDoubleUpEnter");

		CookieWeb www = new CookieWeb();
		www.Host = webHost;
		www.URI = "/slot/doubleup/enter";

		StartCoroutine(www.WebCallProc(new CookieWeb.OnNetResult(RecvDoubleUpEnter)));
	}

	/// <summary>
	/// Recvs the double up enter.
	/// </summary>
	/// <param name="code">Code.</param>
	/// <param name="strText">STR text.</param>
	private void RecvDoubleUpEnter( CookieWeb.ReturnCode code, string strText )
	{
		if (code == CookieWeb.ReturnCode.OK && strText.Contains("error_code") != true)
		{
			NetLog("RecvDoubleUpEnter: " + strText );
			
			// Replies go to DoubleUpGameManager, not to mSlotGamePage.
			DoubleUpGameManager.Instance.SendMessage("RecvGameEnter", strText);
		}
		else if (code == CookieWeb.ReturnCode.Error)
		{
			NetLog("Recv : Game can't start, server is busy " + strText);
		}
		else if (strText.Contains("error_code") == true || strText.Contains("error_message") == true)
		{
			NetLog("Recv : RecvDoubleUpEnter " + strText );
		}
	}

	/// <summary>
	/// Sends the double up info.
	/// </summary>
	/// <param name="selectIndex">Select index.</param>
	public void SendDoubleUpInfo( int selectIndex )
	{
		NetLog("Send : SendDoubleUpInfo");

		CookieWeb www = new CookieWeb();
		www.Host = webHost;
		www.URI = "/slot/doubleup/play";

		www.AddParam("choice", selectIndex);
		// The flag is not cleared here, so double_up=True goes with every double-up play until a
		// key in Update clears it.
		if (bCheatDoubleupWin == true)
		{
			www.AddParam("double_up", "True");
		}


		StartCoroutine(www.WebCallProc(new CookieWeb.OnNetResult(RecvDoubleUpInfo)));
	}

	/// <summary>
	/// Recvs the double up info.
	/// </summary>
	/// <param name="code">Code.</param>
	/// <param name="strText">STR text.</param>
	private void RecvDoubleUpInfo( CookieWeb.ReturnCode code, string strText )
	{
		if (code == CookieWeb.ReturnCode.OK && strText.Contains("error_code") != true)
		{
			NetLog("RecvDoubleUpInfo: " + strText );
			
			DoubleUpGameManager.Instance.SendMessage("RecvGamePlayInfo", strText);
		}
		else if (code == CookieWeb.ReturnCode.Error)
		{
			NetLog("Recv : Game can't start, server is busy " + strText);
		}
		else if (strText.Contains("error_code") == true || strText.Contains("error_message") == true)
		{
			NetLog("Recv : RecvDoubleUpInfo " + strText );
		}
	}


	public bool GetbTest()
	{
		return bTest;
	}
	
	public string GetAssetsBundleUrl()
	{
		return assetsBundleUrl;
	}

	/// <summary>
	/// Logs only while bTest is true.
	/// </summary>
	public void NetLog(object strLog)
	{

		if (bTest == true)
		{
			BriredorDebug.Log(strLog);
		}
	}

	public string getServerHost()
	{
		return webHost;
	}


}
