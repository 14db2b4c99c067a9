using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 시스템 간 이벤트를 전달해주는 매니저
/// </summary>
public class EventManager : GameObjectSingleton<EventManager>
{
	/// <summary>
	/// Each block starts at a fixed number and the following members count up from it. The send
	/// block runs 1000 to 1011 (BlackjackGameInit) and the receive block runs 2000 to 2017. A
	/// member added before CommonPopupEvent pushes later values up to 2018 and gives that number to
	/// two members, which then act as one event.
	/// </summary>
	public enum EVENTTYPE
	{
        BlackjackCallJackpotAmount = 0,
        BlackjackSendSocketEnterRoom = 1,

        //SEND ========================================================================
        BlackjackSendSocketSit = 1000,		 
        BlackjackSendSocketBet,
        BlackjackSendSocketDeal,
        BlackjackSendSocketRebet,
        BlackjackSendSocketAction,
        BlackjackSendSocketInsurance,
        BlackjackSendSocketReplay,
        BlackjackSendSocketReceived,
        BlackjackSendSocketResume,
        BlackjackSocketDisconnect,

        BlackjackReceiveSocket,
        
        BlackjackGameInit,

        //RECEIVE =====================================================================
        BlackjackUserSit = 2000,		//유저 착석 정보
        BlackjackUserBetStart,            //유저 베팅 시작
        BlackjackUserBetStop,             //유저 베팅 종료
        BlackjackUserBetting,               //유저 베팅
        BlackjackUserDeal,                   //유저 카드 배분
        BlackjackUserTurn,                      //유저 턴
        BlackjackUserAction,                //유저 State 관리
        BlackjackUserStand,                 //유저 스탠드
        BlackjackCardRemain,                //카드 남은 수
        BlackjackRoomInfo,                  //방 정보
        BlackjackUserResult,
        BlackjackCheckSit,

        BlackjackGameButtonEnable,       //버튼 초기화
        BlackjackInsuranceChoice,          //인슈어런스 관련
        BlackjackSplit,                    //스플릿

        BlackjackJackpotAmount,

        BlackjackBetGroupInfo,
        BlackjackLobbyTableLoadingComplete,

		//공용 이벤트 메시지

		CommonPopupEvent = 2018,

		//게임에서 공용으로 사용 할 이벤트 메시지
		CommonSetStarPointUI = 2019,
		CommonIngameUserLevelup,
		CommonLobbyUserLevelUp,

		AssetBundleGameSelectDownload,
		AssetBundleDownloadGauge,
		AssetBundleDownloadComplete,
		AssetBundleDownloadFail,

		CommonErrorMessage,
		CommonConnectException,
		CommonConnectExceptionRemove,
        CommonCheckBankRupt,

        SlotRateUsPopupOpen,
        CallDBStatusData,
        RollingBannerLoc,
        CallStaticBuyList,
        SlotWebCommunications,

        /// <summary>
        /// 게임 시작되기 전에 모든 페이라인을 보여줌.
        /// </summary>
        SlotShowPayLine,

        /// <summary>
        /// 모든 당첨라인을 마친 후 호출됨.
        /// </summary>
        SlotAfterAllShowNormalMatchLine,
        /// <summary>
        /// 게임 결과(배당금, typemask)를 보냄.
        /// </summary>
        SlotGameResult,

        /// <summary>
        /// 게임시작. 프리스핀인지 아닌지 식별가능.
        /// </summary>
        SlotGameFreeSpin,
        SlotBackToGame,
        SlotAfterGamePopup,

        /// <summary>
        /// 프리스핀 박스 이펙트
        /// </summary>
        SlotBoxEffect,
        SlotItemEffect,
        SlotAddEarnMoneyOnTopUI,
        SlotPlayBGM,
        SlotBonusGame,
        BonusGameCommitRestart,
		SlotReelStart
	};

	/// <summary>
	/// The handler receives the type it was invoked for, so one method registered under several
	/// types can tell them apart.
	/// </summary>
	public delegate void EventDelegate(EVENTTYPE type, params object[] pars);

	/// <summary>
	/// Keys compare by enum value only, so two members with the same number share one listener
	/// list.
	/// </summary>
	class EventComparer : IEqualityComparer<EVENTTYPE>
	{
		public EventComparer() { }

		public bool Equals(EVENTTYPE t1, EVENTTYPE t2)
		{
			return t1 == t2;
		}

		public int GetHashCode(EVENTTYPE t)
		{
			return t.GetHashCode();
		}
	}

	//##시스템 로직에 따라서 명확하게 초기화 시켜줘야 하는 리스너
	Dictionary<EVENTTYPE, EventDelegate> eventDelegates;


	/// <summary>
	/// 리스너 등록
	/// </summary>
	/// <param name="type"></param>
	/// <param name="listener"></param>
	public static void RegisterListener(EVENTTYPE type, EventDelegate listener)
	{
		// This needs the instance to be attached, because eventDelegates is only created in
		// OnAttached.
		if (GameObjectSingleton<EventManager>._inst.eventDelegates.ContainsKey(type) && GameObjectSingleton<EventManager>._inst.eventDelegates[type] != null)
		{
			// Delegate equality matches the same method on the same target. Registering that pair
			// twice is logged and ignored, but the same method on another object is still added.
			if (System.Array.Exists<System.Delegate>(GameObjectSingleton<EventManager>._inst.eventDelegates[type].GetInvocationList(), p => p.Equals(listener)))
			{
				BriredorDebug.LogError("Already registered listener : " + listener.Method.ReflectedType.Name + "." + listener.Method.Name);
			}
			else
			{
				GameObjectSingleton<EventManager>._inst.eventDelegates[type] += listener;
			}
		}
		else
		{
			// This path is taken both when the key is missing and when it holds a null left behind
			// by the global unregister.
			GameObjectSingleton<EventManager>._inst.eventDelegates[type] = listener;
		}
	}

	/// <summary>
	/// 이벤트 등록된 리스너 삭제
	/// </summary>
	/// <param name="type"></param>
	/// <param name="listener"></param>
	public static void UnregisterListener(EVENTTYPE type, EventDelegate listener)
	{
        // It returns quietly once the manager is gone, so listeners can unregister during teardown
        // without throwing.
        if(_inst == null)
        {
            return;
        }

		if (GameObjectSingleton<EventManager>._inst.eventDelegates.ContainsKey(type))
		{
			EventDelegate eventType = GameObjectSingleton<EventManager>._inst.eventDelegates[type];
			// Delegates are immutable, and -= builds a new one, so the result has to be stored
			// back. Removing a listener that was never added leaves the list unchanged.
			eventType -= listener;

			// The key is dropped once its last listener is removed.
			if (eventType == null)
			{
				GameObjectSingleton<EventManager>._inst.eventDelegates.Remove(type);
			}
			else
			{
				GameObjectSingleton<EventManager>._inst.eventDelegates[type] = eventType;
			}
		}
	}

	/// <summary>
	/// 등록된 모든 이벤트 리스너 삭제
	/// </summary>
	/// <param name="listener"></param>
	public static void UnregisterListener(EventDelegate listener)
	{
		if(_inst == null) 
		{
			return;
		}

		// The keys are copied first, because writing entries while enumerating Keys would
		// invalidate the enumerator. Emptied entries stay in the dictionary as null rather than
		// being removed.
		EVENTTYPE[] types = new EVENTTYPE[GameObjectSingleton<EventManager>._inst.eventDelegates.Count];
		GameObjectSingleton<EventManager>._inst.eventDelegates.Keys.CopyTo(types, 0);

		for (int i = 0; i < types.Length; i++)
		{
			GameObjectSingleton<EventManager>._inst.eventDelegates[types[i]] -= listener;
		}
	}
	/// <summary>
	/// 이벤트 실행
	/// </summary>
	/// <param name="type"></param>
	/// <param name="pars"></param>
	public static void InvokeEvent(EVENTTYPE type, params object[] pars)
	{
		// If no listener is registered, nothing happens. Listeners run in registration order, and
		// one that throws stops the rest.
		if (GameObjectSingleton<EventManager>._inst.eventDelegates.ContainsKey(type) && GameObjectSingleton<EventManager>._inst.eventDelegates[type] != null)
		{
			GameObjectSingleton<EventManager>._inst.eventDelegates[type](type, pars);
		}
	}

	protected override void OnAttached()
	{
		// The comparer is set here, and the dictionary starts empty on each attach.
		eventDelegates = new Dictionary<EVENTTYPE, EventDelegate>(new EventComparer());
	}
}
