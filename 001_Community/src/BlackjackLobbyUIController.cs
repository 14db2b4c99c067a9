/*
 * Binds the blackjack lobby UI: the game controller calls it to fill the top bar, build the table
 * list and show the jackpot, while two EventManager events drive the rest. When the tables finish
 * loading, the quick menu closes two seconds later; when the bet group minimum levels arrive,
 * group buttons above the user's level are locked. Listeners are added in Start and removed in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Baccarat;
using SocketIOClient;
using System;

/// <summary>
/// Blackjack lobby UI controller.
/// </summary>
public class BlackjackLobbyUIController : MonoBehaviour
{
	//******************************************************************************************
	//** 블랙잭 로비 하단 유저 정보 UI
	public CommonUnderView commonUnderView;

	//******************************************************************************************
	//** 일반 테이블, 빠른 테이블
	public BlackjackTableListView normalTableListVew;

	public GameObject optionBox;
	public GameObject jackpotNoticeButton;

	public UISprite[] lobbyBacks;

	public GameObject miniLoading;

	public UILabel jackpotInfoNum;

	public CommonTopView commonTopView;

	[SerializeField] private UIPlayTween ptBtnQuickMenuOpen;

	/// <summary>
	/// Set in Awake; BlackjackLobbyGameController reaches the UI through it.
	/// </summary>
	public static BlackjackLobbyUIController Instance = null;

	/// <summary>
	/// One entry per bet group, in the same order as the minimum levels broadcast by the game
	/// controller.
	/// </summary>
	[SerializeField]
	private List<BetGroupButtonData> listBetGoupButtonData = new List<BetGroupButtonData>();

	private void Awake()
	{
		Instance = this;
	}

	// 유니티 Start 메소드
	void Start ()
	{
		// 다른 스크립트에서 로딩팝업 생성된 경우가 있어 로딩팝업 숨기기
		LoadingUIController.Instance.HideTableLoadingUI ();

		EventManager.RegisterListener( EventManager.EVENTTYPE.BlackjackLobbyTableLoadingComplete, onLobbyTableEvent );
		EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackBetGroupInfo, onLobbyTableEvent );
	}

	// 유니티 OnDestroy 메소드
	void OnDestroy()
	{
		EventManager.UnregisterListener( EventManager.EVENTTYPE.BlackjackLobbyTableLoadingComplete, onLobbyTableEvent );
		EventManager.UnregisterListener( EventManager.EVENTTYPE.BlackjackBetGroupInfo, onLobbyTableEvent );
	}

	/// <summary>
	/// 테이블 리스트 뷰 데이터 바인딩
	/// </summary>
	public void SetTableListView()
	{
		// 테이블 목록 생성
		normalTableListVew.CreateTableList(true);
	}

	/// <summary>
	/// 게임 정보 데이터 바인딩
	/// </summary>
	public void SetGameInfo()
	{
		// 상단바, 하단바 데이터 바인딩
		CommonManager.Instance.m_TopView.SetMyCoin(GameInfoManager.Instance.UserInfo.balance);
		// User info must already be stored in GameInfoManager, as CallStatus does before this
		// runs.
		CommonManager.Instance.m_TopView.SetStarPoint(GameInfoManager.Instance.UserInfo.point
			,(float)GameInfoManager.Instance.UserInfo.mileage
			,(float)GameInfoManager.Instance.UserInfo.max_mileage);
		CommonManager.Instance.m_TopView.SetLevel(GameInfoManager.Instance.UserInfo.level, GameInfoManager.Instance.UserInfo.exp);
        CommonManager.Instance.m_TopView.SetVIPClass(SQLiteReader.Instance.GetStarClassGrade(GlobalVariables.starclass));
    }

	/// <summary>
	/// 옵션버튼 클릭 액션
	/// </summary>
	public void OnClickOptionButton()
	{
		if(optionBox.activeSelf)
		{
			optionBox.SetActive(false);
		}
		else
		{
			optionBox.SetActive(true);
		}
	}

	/// <summary>
	/// 로비배경을 face gold, 일반게임 중 고른 배경으로 바꿈.
	/// </summary>
	public void ChangeLobbyBacks()
	{
		foreach(UISprite  b in lobbyBacks)
		{
			// Every background sprite gets the same name: classic mode uses one sprite, any other
			// mode the other.
			if(GlobalVariables.curGameMode == FaceGoldMode.CLASSIC)
			{
				b.spriteName = "PipingBg";
			}
			else
			{
				b.spriteName = "SpeedBg";
			}
		}
	}

	public void SetJackpotInfo(double money)
	{
		GlobalVariables.curJackpotMoney = money;
		// N0 rounds to a whole number with group separators, so 1234567.8 shows as 1,234,568.
		jackpotInfoNum.text = money.ToString("N0");
	}

	IEnumerator startQuickMenuTweenClose()
	{
		// Plays the quick menu tween backward two seconds after the tables finish loading.
		yield return new WaitForSeconds (2f);
		ptBtnQuickMenuOpen.Play (false);
	}

	/// <summary>
	/// 로비 테이블 관련 이벤트 처리
	/// </summary>
	/// <param name="eventType"></param>
	/// <param name="pars"></param>
	private void onLobbyTableEvent( EventManager.EVENTTYPE eventType, params object[] pars ) {
		switch (eventType) {
		case EventManager.EVENTTYPE.BlackjackLobbyTableLoadingComplete:
			{
				StartCoroutine(startQuickMenuTweenClose());
			}
			break;
		case EventManager.EVENTTYPE.BlackjackBetGroupInfo:
			{
				// Locks each group whose minimum level is above the user's: with minimums 1, 10
				// and 30 and level 12, only the third button is disabled and labelled LV.30 ~.
				// Nothing is unlocked here, and the button list needs an entry for every index.
				double[] betGroupArr = (double[]) pars[0];

				for(int i = 0; i < betGroupArr.Length; i++)
				{
					if( betGroupArr[i] > GameInfoManager.Instance.UserInfo.level )
					{
						listBetGoupButtonData[i].collider.enabled = false;
						listBetGoupButtonData[i].lockBetGroup.SetActive(true);
						listBetGoupButtonData[i].labelminLevel.text =  "LV." + betGroupArr[i].ToString() + " ~";
					}
				}
			}
			break;
		}
	}

	[System.Serializable]
	public class BetGroupButtonData
	{
		public BoxCollider collider;
		public GameObject lockBetGroup;
		public UILabel labelminLevel;
	}
}
