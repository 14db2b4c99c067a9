/*
 * Runs the baccarat lobby scene. Start resets seat and scene-type globals, removes a leftover
 * CardShuffle object, hides table loading and starts lobby sound. It then loads lobby data,
 * logging in first if needed. GetLobbyTables sends bet-group, chip and jackpot requests
 * independently. Only after bet groups arrive does it fetch the table list and then user status,
 * so the bet-group buttons are built from fresh limits. Escape or Backspace goes back to login,
 * and regaining focus raises a status refresh event.
 */
using UnityEngine;
using Baccarat;
using GameLobby;
using System.Collections.Generic;
using MajesticSDK;

public class LobbyGameController : MonoBehaviour {

	private float jackNoticeTime;

	public static LobbyGameController Instance = null;



	void Awake() 
	{
		// Set in Awake, so other objects can reach the controller from their own Start.
		Instance = this;
	}

	void Start () 
	{
		GlobalVariables.isUserSit = false;
		GlobalVariables.gameType = GamePlayType.BaccaratLobby;
		GlobalVariables.backButtonType = BackButtonType.GameSelectScene;

		GameObject cardObj = GameObject.Find ("CardShuffle");
		// GameObject.Find returns null when no active object has that name, so the destroy is
		// skipped.
		if (cardObj != null)
			Destroy (cardObj);

		LoadingUIController.Instance.HideTableLoadingUI ();

		SoundManager.StopSFX ();
		SoundManager.PlayConnection("Lobby");

		// A session already flagged as logged in skips the login request. Otherwise LobbyLogin
		// sets IsLogin and then loads the same data.
		if( GlobalVariables.IsLogin )
		{
			GetLobbyTables();
		}
		else
		{
			LobbyLogin( );
		}

		EventManager.InvokeEvent(EventManager.EVENTTYPE.CommonPopupEvent, DynamicPopPacket.Type.BACCARAT_LOBBY);
	}

	private void LobbyLogin( )
	{
		DBManager.Instance.SendLogin<DataBase>((none) =>
		{
			GlobalVariables.IsLogin = true;
			// Push start is reported before any lobby data is requested.
			DBManager.Instance.OnPushGameStart(GlobalVariables.pushIndex);

			GetLobbyTables();
		});
	}


	/// <summary>
	/// Also called after bet groups load. Caches the returned user info, refreshes the mail count,
	/// the time-bonus button and the lobby game info, and sets starclass and oldstarclass to the
	/// same value.
	/// </summary>
	public void CallStatus()
	{
		DBManager.Instance.Status( userInfo => 
		{
			CommonManager.Instance.m_UnderView.SetnewMailCnt(userInfo.new_mail_cnt);
			GameInfoManager.Instance.UserInfo = userInfo;

			CommonUnderView.Instance.SetTimeBonusButton(userInfo.time_bonus);
			LobbyUIController.Instance.SetGameInfo();

            GlobalVariables.starclass = userInfo.bigman_class;
            GlobalVariables.oldstarclass = userInfo.bigman_class;
		});
	}

    private void GetLobbyTables()
    {
        DBManager.Instance.GetTableBetGroupInfo((betGroupInfoArr) =>
        {
            // Clearing first makes a reload replace the cache instead of merging into it. The
            // ContainsKey check keeps the first entry when an ID repeats.
            if (GameInfoManager.Instance.TableBetGroupInfos.Count > 0)
                GameInfoManager.Instance.TableBetGroupInfos.Clear();

            foreach (TableBetGroupInfomation data in betGroupInfoArr)
            {
                if (!GameInfoManager.Instance.TableBetGroupInfos.ContainsKey((int)data.ID))
                    GameInfoManager.Instance.TableBetGroupInfos.Add((int)data.ID, data);
            }

            // Nested inside the bet-group callback so TableBetGroupInfos is filled before
            // SetBetGroupButtonInfo runs and before any bet-group click indexes it.
            DBManager.Instance.lobbyTables((tableArr) =>
            {
                GameInfoManager.Instance.LobbyTablesInfo.Datas.Clear();

                foreach (LobbyTable table in tableArr.data)
                {
                    if (!GameInfoManager.Instance.LobbyTablesInfo.Datas.ContainsKey(table.num))
                        GameInfoManager.Instance.LobbyTablesInfo.Datas.Add(table.num, table);
                }                               
                LobbyUIController.Instance.SetBetGroupButtonInfo();
                LobbyUIController.Instance.SetTableListView();


                EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackLobbyTableLoadingComplete);

                // The level-up event is raised only when the server sends is_levelup, and it
                // passes false as its extra argument.
                if (tableArr.is_levelup != null)
                {
                    EventManager.InvokeEvent(
                        EventManager.EVENTTYPE.CommonLobbyUserLevelUp, tableArr.is_levelup, false);
                }

                // Past game results come along with the table list and are shown through
                // CheckUnusealGameResult.
                if (tableArr.unusual_game != null && tableArr.unusual_game.Length > 0)
                {
                    CheckUnusealGameResult(tableArr.unusual_game);
                }

            }, (int)GlobalVariables.curGameMode, (int)GlobalVariables.curBetGroup);

            CallStatus();
        }
        );

        // Runs in parallel with the bet-group request. A bet-group click before this finishes
        // finds no chips and leaves SelectedChipID unchanged.
        DBManager.Instance.GetChipInfo((chipInfoArr) =>
        {
            if (GameInfoManager.Instance.ChipInfos.Count > 0)
                GameInfoManager.Instance.ChipInfos.Clear();

            foreach (ChipInfomation data in chipInfoArr)
            {
                GameInfoManager.Instance.ChipInfos.Add((int)data.ID, data);
            }
        });

        DBManager.Instance.GetJackpotInfo((jackpotInfo) =>
        {
            LobbyUIController.Instance.SetJackpotInfo(jackpotInfo.grand_jackpot);
        });
    }

	/// <summary>
	/// Wraps each entry's win_money in a ConnectResultData. The Result popup event is raised only
	/// when at least one entry exists, so null or empty data shows nothing.
	/// </summary>
	private void CheckUnusealGameResult(BaccaratLobbyData.UnusualGame[] data)
	{
		// 결과 팝업 받아오기
		List<ConnectResultData> arrData = new List<ConnectResultData>( );

		if( data != null )
		{
			for( int i=0; i < data.Length; ++i )
			{
				arrData.Add( new ConnectResultData( data[i].win_money ) );
			}
		}

		if( arrData.Count > 0 )
			EventManager.InvokeEvent(EventManager.EVENTTYPE.CommonConnectException, ConnectPopupManager.ConnectMsgType.Result, arrData);
	}
	void Update () 
	{
		// GetKeyUp is true only on the frame the key is released, so holding the key triggers one
		// load.
		if ( Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Backspace) )
		{
            Application.LoadLevel("LoginScene");
		}
	}

	void OnApplicationFocus( bool bFocus )
	{
		// Regaining focus raises CallDBStatusData so listeners can refresh user status.
		if( bFocus )
		{
            EventManager.InvokeEvent(EventManager.EVENTTYPE.CallDBStatusData);
		}
		else
		{
			// 스타트 팩 이벤트 창이 떠 있는 상태에서 홈 버튼을 눌러 잠시 나갈 때 타이머 비활성화 
			CommonManager.Instance.m_TopView.BuyCoinsHotDeal.FindChildGameObject("Label_DealTime").GetComponent<ClockSystem>().DeactivateTimer();
		}
	}
}
