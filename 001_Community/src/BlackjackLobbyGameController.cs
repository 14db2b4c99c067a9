/*
 * Drives the blackjack lobby scene: on start it logs in if needed, then requests the user's
 * status, and the status callback fills the shared user info, the top and bottom bars, the bet
 * group limits, the table list and the jackpot. Results travel through GameInfoManager and
 * EventManager events, which the lobby UI controller listens for. Tables are requested after the
 * user info is stored, because the UI binding they trigger reads that info. The scene also returns
 * to the game select scene on back or escape, and asks for a status refresh when the app regains
 * focus.
 */
using UnityEngine;
using System;
using SocketIOClient;
using System.Collections.Generic;

/// <summary>
/// Blackjack lobby game controller.
/// </summary>
public class BlackjackLobbyGameController : MonoBehaviour
{
	private float jackNoticeTime;

	private static Action<blackJackJackpotInfo> ua;

	#region Unity Standard Methods
	/// <summary>
	/// Set in Awake so the lobby UI and other scripts can reach the live controller; each new
	/// instance overwrites the previous one.
	/// </summary>
	public static BlackjackLobbyGameController Instance = null;
	// 유니티 Awake 메소드
	void Awake ()
	{
		BriredorDebug.Log ("Socket BlackjackLobbyGameController Awake");
		Instance = this;

		GlobalVariables.gameType = GamePlayType.BlackjackLobby;
		GlobalVariables.backButtonType = BackButtonType.GameSelectScene;
	}
	
	// 유니티 Start 메소드
	void Start ()
	{
		SoundManager.StopSFX ();

		// 사운드
		SoundManager.PlayConnection ("BlackjackLobby", false);

		// A fresh login calls CallStatus from its callback, so status is requested only once the
		// session exists.
		if (GlobalVariables.IsLogin) {
			CallStatus ();
		} else {
			LobbyLogin ();
		}

		EventManager.InvokeEvent (EventManager.EVENTTYPE.CommonPopupEvent, DynamicPopPacket.Type.BLACKJACK_LOBBY);
	}


    private void LobbyLogin()
    {
        DBManager.Instance.SendLogin<DataBase>(
            (none) =>
            {
                GlobalVariables.IsLogin = true;
                DBManager.Instance.OnPushGameStart(GlobalVariables.pushIndex);
                CallStatus();
                return;
            }
        );
    }

	public void CallStatus()
    {
		DBManager.Instance.Status(
			(userInfo) =>
			{
				// Stored first because GetLobbyTables below calls SetGameInfo, which reads this
				// user info.
				GameInfoManager.Instance.UserInfo = userInfo;

				// 타임보너스 UI 셋팅
				CommonUnderView.Instance.SetTimeBonusButton(userInfo.time_bonus);

				CheckBetGroupInfo();

				GetLobbyTables();

				// Assigned after GetLobbyTables has already bound the VIP class, so the top bar is
				// bound again below with this value.
				GlobalVariables.starclass = userInfo.bigman_class;
				CommonManager.Instance.m_UnderView.SetnewMailCnt(userInfo.new_mail_cnt);

				// 상단바, 하단바 데이터 바인딩
				CommonManager.Instance.m_TopView.SetMyCoin(GameInfoManager.Instance.UserInfo.balance);
				CommonManager.Instance.m_TopView.SetStarPoint(GameInfoManager.Instance.UserInfo.point
					,(float)GameInfoManager.Instance.UserInfo.mileage
					,(float)GameInfoManager.Instance.UserInfo.max_mileage);
				CommonManager.Instance.m_TopView.SetLevel(GameInfoManager.Instance.UserInfo.level, GameInfoManager.Instance.UserInfo.exp);
                CommonManager.Instance.m_TopView.SetVIPClass(SQLiteReader.Instance.GetStarClassGrade(GlobalVariables.starclass));

                // 세일 이벤트 체크
                CommonManager.Instance.m_TopView.CheckSaleEvent(userInfo.big_sale, userInfo.hot_deal_timer);
			});
	}

	private void CheckBetGroupInfo()
	{
		// Betting Min 값 읽기
		double[] iArrBetGroup = new double[3];

		// Copies each returned group's Min_Level by index into the three-slot array and broadcasts
		// it; the lobby UI then locks groups above the user's level.
		DBManager.Instance.GetTableBetGroupInfo(
			( betGroupInfoArr ) =>
			{
				for(int i = 0; i < betGroupInfoArr.Length; i++)
				{
					iArrBetGroup[i] = betGroupInfoArr[i].Min_Level;
				}

				EventManager.InvokeEvent(
					EventManager.EVENTTYPE.BlackjackBetGroupInfo,
					iArrBetGroup
				);
			});
	}

	/// <summary>
	/// 로비 테이블 정보 가져오기
	/// </summary>
	private void GetLobbyTables()
	{
		// 게임 정보 셋팅
		BlackjackLobbyUIController.Instance.SetGameInfo();

		// The jackpot request further down is sent without waiting for this reply.
		DBManager.Instance.blackjackLobbyTables(
			( lobbyData ) =>
			{
				// Cleared first so the dictionary holds only this response; a table number seen
				// twice keeps its first entry, and each stored table is stamped with the current
				// bet group.
				GameInfoManager.Instance.BlackJackLobbyTablesInfo.Datas.Clear();

				BlackjackLobbyTable[] lobbyArr = lobbyData.data;

				BriredorDebug.Log("######### blackjackLobbyTables :: " + lobbyArr.Length);

				foreach (BlackjackLobbyTable curData in lobbyArr)
				{
					if(!GameInfoManager.Instance.BlackJackLobbyTablesInfo.Datas.ContainsKey (curData.tableNum))
					{
						curData.betGroup = (int)GlobalVariables.curBlackJackBetGroup;
						GameInfoManager.Instance.BlackJackLobbyTablesInfo.Datas.Add (curData.tableNum, curData);
					}
				}


				BriredorDebug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");

				BlackjackLobbyUIController.Instance.SetTableListView();

				// 로비 테이블 로딩완료, 팝업테이블 데이터 로딩이 완료되기전에 입장하기를 한 경우를 대비해 이벤트 발동
				EventManager.InvokeEvent( EventManager.EVENTTYPE.BlackjackLobbyTableLoadingComplete );

                // 레벨업 체크
                if (lobbyData.is_levelup != null)
                {
                    EventManager.InvokeEvent(EventManager.EVENTTYPE.CommonLobbyUserLevelUp, lobbyData.is_levelup, false); 
                }

                // 비정상 게임 종료시 정산 결과 받은게 있는지 확인(2017.02.02)
                if (lobbyData.unusual_game != null && lobbyData.unusual_game.Length > 0)
                {
                    CheckUnusealGameResult(lobbyData.unusual_game);
                }

			}, (int)GlobalVariables.curBlackJackBetGroup);


		// 젝팟 정보 가져오기
		DBManager.Instance.blackjackGetJackpotInfo(
			(jackpotInfo)=>
			{
				BriredorDebug.Log("Jackpot money is : " + jackpotInfo.jackpot);

				BlackjackLobbyUIController.Instance.SetJackpotInfo(jackpotInfo.jackpot);
			});

	}

    /// <summary>
    /// 비정상 게임 종료시에 게임 결과 체크 함수 (2017.02.02)
    /// </summary>
    /// <param name="data"></param>
    private void CheckUnusealGameResult(BlackjackLobbyData.UnusualGame[] data)
    {
        List<ConnectResultData> resultList = new List<ConnectResultData>();

        if (data != null)
        {
            for (int i = 0; i < data.Length; i++)
            {
                resultList.Add(new ConnectResultData(data[i].win_money));
            }
        }

        // Each win_money string becomes one result entry, and the connect popup event is raised
        // only when at least one entry was built.
        if (resultList.Count > 0)
            EventManager.InvokeEvent(EventManager.EVENTTYPE.CommonConnectException, ConnectPopupManager.ConnectMsgType.Result, resultList);
    }

	private void Update()
	{
		// 안드로이드에서 백버튼 처리
		if (Input.GetKeyUp(KeyCode.Backspace) || Input.GetKeyUp (KeyCode.Escape))
		{
			// Any key-up of Backspace or Escape logs the analytics event and loads the game select
			// scene.
			AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.blackjacklobby_back_to_mainlobby, string.Empty);
			LoadingUIController.Instance.ShowGameLoadingUI("GameSelectScene", false);
		}
	}

	// 다른 앱 갔다와서 다시 돌아왔을 때 balance를 갱신 해줌. (메시지 받은 이후에 하도록)
	void OnApplicationFocus(bool bFocus)
	{
		// Regaining focus asks listeners to reload status; losing it stops the hot deal countdown,
		// which is found by its child label name.
		if(bFocus)
		{
			EventManager.InvokeEvent(EventManager.EVENTTYPE.CallDBStatusData);
		}
		else
		{
			// 포커스 잃었을 때 핫딜 타이머 체크
			GameObject buyCoinsHotDealObj = CommonManager.Instance.m_TopView.BuyCoinsHotDeal;
			MethodExtension.FindChildGameObject(buyCoinsHotDealObj, "Label_DealTime").GetComponent<ClockSystem>().DeactivateTimer();
		}
	}

	#endregion
}
