/*
 * Shows and hides the shared lobby popups by toggling the GameObjects assigned in the inspector.
 * Opening usually logs a tracking event to AppsFlyer and Facebook App Events, and hiding often
 * plays a close sound. Three bus events are handled: a banner location opens one of four popups, a
 * rate-us request opens RateUs or forwards to the level-up after-game popup, and a level-up fills
 * and opens the level-up popup. Closing the daily bonus, daily spin and deep-link success popups
 * pushes their pending rewards to the top bar. The level-up popup can close on a 3-second timer or
 * by hand, and both paths go through HideLevelUpPopup.
 */
using DG.Tweening;
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CommonPopupView : MonoBehaviour {

	//PopUpMessage
	public GameObject starMallView;
	public BuyCoinsView coinShop;
	public GameObject dailyBonus;
	public GameObject dailySpinBonus;
	public GameObject sevenBonus;
	public GameObject starClass;
	public GameObject setting;
	public GameObject sendGift;
	public GameObject socialFriends;
	public GameObject FBConnect;
	public GameObject ErrorPopup;
	public GameObject Loading;
	public GameObject DeepLinkReceiveFailPop;
	public GameObject DeepLinkReceiveSuccessPop;
	public GameObject RateUs;
	public GameObject Welcome;

    /// <summary>
    /// Assigned in Awake; CommonPopupManager reaches sevenBonus through it.
    /// </summary>
    public static CommonPopupView Instance = null;

	[SerializeField]
	private GameObject popuopLevelup;
	public GameObject levelUpCoinEffect;

	public UILabel newLevelText;
	public UILabel newMaxBetText;
	public UILabel newBenefitsText;
	public UILabel newTimeBonusText;

	public UILabel LevelupTypeButton;

	public double LevelUpResult;

	[SerializeField]
	private UILabel labelLevelUpLevel;
	[SerializeField]
	private UIButton btnLeveupShare;

	private GameObject slotBtn;
	
	//LeveUp
	private bool isShareLevelUp = true;
	
	void Awake() {
		Instance = this;
	}
	
	// Use this for initialization
	void Start () {
		// Listeners are registered in Start and removed in OnDestroy, so events raised before
		// Start are not seen by this view.
		EventManager.RegisterListener(EventManager.EVENTTYPE.CommonLobbyUserLevelUp, OnUserDataChangeEvent);
		EventManager.RegisterListener (EventManager.EVENTTYPE.SlotRateUsPopupOpen, OnRateUsPopupOpen);
		EventManager.RegisterListener (EventManager.EVENTTYPE.RollingBannerLoc, GetBannerLocation);
	}
	
	void OnDestroy() {
		EventManager.UnregisterListener(EventManager.EVENTTYPE.CommonLobbyUserLevelUp, OnUserDataChangeEvent);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.SlotRateUsPopupOpen, OnRateUsPopupOpen);
		EventManager.UnregisterListener (EventManager.EVENTTYPE.RollingBannerLoc, GetBannerLocation);
	}
	
	void OnDisable(){
		// Restores the share button to enabled whenever this view is disabled.
		btnLeveupShare.isEnabled = true;
	}

	private void GetBannerLocation(EventManager.EVENTTYPE eventType, params object[] param) {
		
		// Values 2 to 5 each open one popup, and any other value is ignored.
		int button_loc = (int)param[0];	

		switch (button_loc) {
		case 2:
			ShowStarClass();
			break;
			
		case 3:
			ShowStarMall();
			break;
			
		case 4:
			ShowCoinShop();
			break;
			
		case 5:
			ShowDailySpinBonus();
			break;
		}
	}
	
	// StarMall Handler
	public void ShowStarMall() {
		// Logs to AppsFlyer and to Facebook with an empty parameter dictionary before activating
		// the view.
		AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.starmall_button_click, string.Empty);
		Dictionary<string, object> Params = new Dictionary<string, object>();
		FB.LogAppEvent(FBAppEventCode.starmall_button_click, null, Params);
		starMallView.gameObject.SetActive (true);
	}
	
	public void HideStarMall(){
		AppsFlyerScript.SendTrackingEvent (AppsFlyerEventCode.starmall_button_cancel_click, string.Empty);
		starMallView.gameObject.SetActive (false);
	}
	
	public void ShowCoinShop() {
		AppsFlyerScript.SendTrackingEvent (AppsFlyerEventCode.buy_button_click, string.Empty);
		Dictionary<string, object> Params = new Dictionary<string, object> ();
		FB.LogAppEvent (FBAppEventCode.buy_button_click, null, Params);
		coinShop.gameObject.SetActive (true);
	}
	
	public void HideCoinShop() {
		AppsFlyerScript.SendTrackingEvent (AppsFlyerEventCode.buy_button_cancel, string.Empty);
		Dictionary<string, object> Params = new Dictionary<string, object> ();
		FB.LogAppEvent (FBAppEventCode.cancel_buycoin_click, null, Params);
        SoundManager.PlayCappedSFX("Buy_Coin_Close_Button", "Button_Social");
		// During a hot deal, closing the shop raises CommonPopupEvent with HOT_DEAL.
		// CommonPopupManager.ShowPopup sees a non-lobby type and calls OpenDynamicPopup(HOT_DEAL,
		// null).
		if(GlobalVariables.isHotDealTime) {
			EventManager.InvokeEvent (EventManager.EVENTTYPE.CommonPopupEvent, DynamicPopPacket.Type.HOT_DEAL);
		}
		// The shop's end-time clock is stopped before the shop is hidden.
		MethodExtension.FindChildGameObject (coinShop.gameObject, "Label_endTime").GetComponent<ClockSystem>().DeactivateTimer ();
		coinShop.gameObject.SetActive (false);

		// After the hide, status is fetched from DBManager, and big_sale and hot_deal_timer are
		// passed to the top view's sale check once the callback runs.
		DBManager.Instance.Status(userInfo => {
			CommonManager.Instance.m_TopView.CheckSaleEvent(userInfo.big_sale, userInfo.hot_deal_timer);
		});
	}
	
	public void ShowDeepLinkReceiveSuccessPop(){
		DeepLinkReceiveSuccessPop.SetActive(true);
	}
	
	public void HideDeepLinkReceiveSuccessPop() {
        // The deep-link reward reaches the top bar only when the success popup is closed, using
        // the balance and bonus held by FBSharePost.
        CommonTopView.Instance.SetMyCoin(FBSharePost.Instance.deepLinkReward.balance, FBSharePost.Instance.deepLinkReward.bonus);
        DeepLinkReceiveSuccessPop.SetActive(false);
	}
	
	public void ShowDeepLinkReceiveFailPop() {
		DeepLinkReceiveFailPop.SetActive(true);
	}

	public void HideDeepLinkReceiveFailPop() {
		DeepLinkReceiveFailPop.SetActive(false);
	}
	
	// StarClass Handler
	public void ShowStarClass() {
		AppsFlyerScript.SendTrackingEvent (AppsFlyerEventCode.mainlobby_class_check_Icon_clink, string.Empty);
		Dictionary<string, object> Params = new Dictionary<string, object> ();
		FB.LogAppEvent (FBAppEventCode.vipclass_button_click, null, Params);
		starClass.SetActive (true);
	}
	
	public void HideStarClass() {
		SoundManager.PlayCappedSFX("Social_Grade_Close_Button", "Main_Daily");
		starClass.SetActive (false);
	}
	
	// Setting Handler
	public void ShowSetting() {
		setting.SetActive (true);
	}
	
	public void HideSetting() {
		SoundManager.PlayCappedSFX("Option_Down_Configuration_Close_Button", "Main_Option");
		setting.SetActive (false);
	}
	
	// SendGift Handler
	public void ShowSendGift() {
		sendGift.SetActive (true);
	}
	
	public void HideSendGift() {
		SoundManager.PlayCappedSFX("Gift_Close_Button", "Main_Gift");
		sendGift.SetActive (false);
	}
	
	// DailyBonus Handler
	public void ShowDailyBonus() {
		// A daily_stamp of 0 blocks opening. Because opening sets it to 0, later calls return
		// early, so the stamp popup shows once per loaded login packet.
		if (GlobalVariables.loginPacket.daily_event [0].daily_stamp == 0) {
			return;
		}
		dailyBonus.SetActive (true);
		GlobalVariables.loginPacket.daily_event [0].daily_stamp = 0;
	}
	
	public void HideDailyBonus() {
		// Each pending DailyStamp reward is applied and then zeroed, so closing again does not
		// apply it twice. For example, a myBalanceByDailyStamp of 5000 sets the top bar and
		// UserInfo.balance to 5000 and is then reset to 0.
		if (dailyBonus.GetComponent<DailyStamp> ().myBalanceByDailyStamp > 0) {
			CommonTopView.Instance.SetMyCoin (dailyBonus.GetComponent<DailyStamp> ().myBalanceByDailyStamp, dailyBonus.GetComponent<DailyStamp> ().rewardDailyStampBalance);
			
			GameInfoManager.Instance.UserInfo.balance = dailyBonus.GetComponent<DailyStamp> ().myBalanceByDailyStamp;
			
			dailyBonus.GetComponent<DailyStamp> ().myBalanceByDailyStamp = 0;
			dailyBonus.GetComponent<DailyStamp> ().rewardDailyStampBalance = 0;
		}
		if (dailyBonus.GetComponent<DailyStamp> ().myPointByDailyStamp > 0) {
			CommonTopView.Instance.SetStarPoint (dailyBonus.GetComponent<DailyStamp> ().myPointByDailyStamp, (float)GameInfoManager.Instance.UserInfo.mileage, (float)GameInfoManager.Instance.UserInfo.max_mileage);
			dailyBonus.GetComponent<DailyStamp> ().myPointByDailyStamp = 0;
		}
		if (dailyBonus.GetComponent<DailyStamp> ().myClassByDailyStamp > 0) {
			// myClassByDailyStamp replaces GlobalVariables.starclass, and the grade SQLiteReader
			// returns for it is shown in the top bar.
			Debug.Log ("#### current vip point :: " + GlobalVariables.starclass);
				
			GlobalVariables.starclass = dailyBonus.GetComponent<DailyStamp> ().myClassByDailyStamp;
 			CommonTopView.Instance.SetVIPClass (SQLiteReader.Instance.GetStarClassGrade (GlobalVariables.starclass));
			dailyBonus.GetComponent<DailyStamp> ().myClassByDailyStamp = 0;
		}
        SoundManager.PlayCappedSFX("Daily_Stamp_Close_Button", "Main_Daily");
    	Dictionary<string, object> Params = new Dictionary<string, object> ();
		FB.LogAppEvent (FBAppEventCode.mainlobby_daily_bonus_stamp_bonus, null, Params);
		dailyBonus.SetActive (false);
	}
	
	public void ShowDailySpinBonus() {
		Dictionary<string, object> Params = new Dictionary<string, object> ();
		FB.LogAppEvent (FBAppEventCode.mainlobby_daily_bonus_spin_click, null, Params);
		dailySpinBonus.SetActive (true);
	}
	
	public void HideDailySpinBonus() {
		// After a spin, hiding waits for DailySpin.comm to call back. The callback credits any
		// spin win, clears isSpin and only then hides the popup. With no spin, the popup hides at
		// once.
		if (dailySpinBonus.GetComponent<DailySpin>().isSpin) {
			dailySpinBonus.GetComponent<DailySpin>().comm(() => {
				if (dailySpinBonus.GetComponent<DailySpin> ().myBalanceByDailySpin > 0) {
					CommonTopView.Instance.SetMyCoin (dailySpinBonus.GetComponent<DailySpin> ().myBalanceByDailySpin,dailySpinBonus.GetComponent<DailySpin> ().bonusByDailySpin);
					dailySpinBonus.GetComponent<DailySpin> ().bonusByDailySpin = 0;
					dailySpinBonus.GetComponent<DailySpin> ().myBalanceByDailySpin = 0;
				}
				dailySpinBonus.GetComponent<DailySpin> ().isSpin = false;
				dailySpinBonus.SetActive (false);				
			});
		} else { 
			dailySpinBonus.SetActive (false);
		}
	}
	
	// Social Handler
	public void ShowSocialFriends() {
		// Without a Facebook login, the connect popup opens instead of the friends list.
		if (!FB.IsLoggedIn) {
			ShowFBConnect();
			return;
		}
		socialFriends.SetActive (true);
	}
	
	public void HideSocialFriends() {
		SoundManager.PlayCappedSFX("Social_Friends_Close_Button", "Sound_Daily");
		socialFriends.SetActive (false);
	}
	
	// Loading
	public void ShowLoading() {
		Loading.SetActive (true);
	}
	
	public void HideLoading() {
		Loading.SetActive (false);
	}
	
	// FBConnect 
	public void ShowFBConnect() {
		FBConnect.SetActive (true);
	}
	
	public void HideFBConnect() {
		FBConnect.SetActive (false);
	}
	
	/// <summary>
	/// Opens the same FBConnect object as ShowFBConnect.
	/// </summary>
	public void ShowConnectNow() {
		FBConnect.SetActive (true);
	}
	
	public void HideConnectNow() {
		FBConnect.SetActive (false);
	}
	
	// ErrorPopup
	public void ShowErrorPopupWithMessage(string msg) {
		ErrorPopup.SetActive (true);
		// Writes the message into the child named "Label", whereas ShowErrorPopup hands the
		// message to LoginPopupView.
		ErrorPopup.FindChildGameObject ("Label").GetComponent<UILabel> ().text = msg;
	}
	
	// LevelUp
	public void ShowLevelUpPopup(string level) {
		
		// Sets only the level label; unlike the level-up event, it fills no other labels and
		// starts no timer.
		popuopLevelup.SetActive (true);
		levelUpCoinEffect.SetActive(true);
		labelLevelUpLevel.text = level;
	}
	
	public void HideLevelUpPopup() {
		// The auto-close coroutine is stopped by name, matching how it is started, so a manual
		// close is not followed by a second close 3 seconds later.
		StopCoroutine("AutoLevelUpPopUpClose");
        SoundManager.PlayCappedSFX("Level_Up_Close_Button", "Main_LevelUp");
		// In slot play, closing continues the after-game popup chain with AddWinMoney.
		if(GlobalVariables.gameType == GamePlayType.Slot) {
			EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotAfterGamePopup, AfterGamePopup.AddWinMoney);
		}
		popuopLevelup.SetActive (false);
	}

	void OnRateUsPopupOpen(EventManager.EVENTTYPE eventType, params object[] param) {
		// Uses the same 31% roll as CommonPopupManager. A user whose rate_us is not 0, or who
		// misses the roll, goes straight to the LevelUp after-game popup.
		if(eventType == EventManager.EVENTTYPE.SlotRateUsPopupOpen) {
			if(GameInfoManager.Instance.UserInfo.rate_us == 0) {
				int randomValue = UnityEngine.Random.Range (0, 100);
				if (randomValue <= 30) {
					RateUs.gameObject.SetActive (true);
				} else {
					EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotAfterGamePopup, AfterGamePopup.LevelUp);
				}
			} else {
				EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotAfterGamePopup, AfterGamePopup.LevelUp);
			}
		}
	}
	
	private void OnUserDataChangeEvent(EventManager.EVENTTYPE type, params object[] pars)
	{
        
		
		switch(type) {
		case EventManager.EVENTTYPE.CommonLobbyUserLevelUp:  
			popuopLevelup.SetActive(true);
            SoundManager.PlayCappedSFX("Level_Up_Sound", "Sound_LevelUp");
			// pars[0] must be a SpinPacket.LevelUp and pars[1] a bool that requests a timed close.
			SpinPacket.LevelUp rs = (SpinPacket.LevelUp)pars[0];
			bool isTimeOut = (bool)pars[1];
			// Lobby and slot game types show the coin effect and the "OK" label; other types leave
			// both unchanged.
			if(GlobalVariables.gameType == GamePlayType.BaccaratLobby || GlobalVariables.gameType == GamePlayType.BlackjackLobby) {			
				levelUpCoinEffect.SetActive(true);
				LevelupTypeButton.text = "OK";
			} else if(GlobalVariables.gameType == GamePlayType.Slot) {
				LevelupTypeButton.text = "OK";
				levelUpCoinEffect.SetActive(true);
			}
			
			labelLevelUpLevel.text = rs.new_level.ToString();
			newMaxBetText.text = rs.slot_max_bet.ToString();
			newTimeBonusText.text = rs.time_bonus.ToString();
			newBenefitsText.text= rs.bonus_coins.ToString();

			// Without publish permission, the share toggle is forced off and disabled. With
			// permission, the toggle and isShareLevelUp are both reset to on.
			if(!GlobalVariables.hasPermissionFB_publish_actions) {
				popuopLevelup.FindChildGameObject("Toggle_share").GetComponent<UIToggle>().value = false;
				popuopLevelup.FindChildGameObject("Toggle_share").GetComponent<UIButton>().isEnabled = false;
			} else {
				popuopLevelup.FindChildGameObject("Toggle_share").GetComponent<UIToggle>().value = true;
				popuopLevelup.FindChildGameObject("Toggle_share").GetComponent<UIButton>().isEnabled = true;
				isShareLevelUp = true;
			}
			// A true second argument starts the 3-second auto close, and starting it by name lets
			// HideLevelUpPopup stop it.
			if(isTimeOut) {
				StartCoroutine("AutoLevelUpPopUpClose");
			}

			break;
		}
	}
	public IEnumerator AutoLevelUpPopUpClose() {
		yield return new WaitForSeconds (3f);
		HideLevelUpPopup ();
	}
	// Share for LevelUp
	public void Feed_levelup() {
		// Posts only when sharing is still toggled on and publish permission is held. The post
		// runs in DBManager's callback, while the popup closes right away in every case.
		if(isShareLevelUp && GlobalVariables.hasPermissionFB_publish_actions) {
			DBManager.Instance.GetSharepostInfo<SharePostInfoPacket> (packet => { 
				FBSharePost.Instance.Feed (FBFeed.common_levelup, packet.link, packet.url, OnFeedFBCallback, packet.bonus_coins, packet.param, GlobalVariables.SlotStageID);
				AppsFlyerScript.SendTrackingEvent (AppsFlyerEventCode.share_post_total, AppsFlyerEventCode.share_post_levelup);
			}, 2, 0);
		}
		HideLevelUpPopup ();
	}
	public void ShowErrorPopup(string message, int errorCode, bool isShow) {
		if(isShow) {
			ErrorPopup.gameObject.SetActive(true);
			// With isShow false, the popup is only hidden, and the message and code go unused.
			ErrorPopup.GetComponent<LoginPopupView>().Show(message, errorCode);
		} else {
			ErrorPopup.gameObject.SetActive(false);	
		}
	}
	
	public void ClickShareLevelUp() {
		// Starts true, and is set true again with the toggle whenever the popup opens with
		// publishing allowed.
		isShareLevelUp = !isShareLevelUp;
	}

	void OnFeedFBCallback(string result) {
		// Logs the share event whatever the result string contains.
		FB.LogAppEvent (FBAppEventCode.share_post_levelup, null, null);
	}

	// Rate Us
	void ShowRateUsPopup() {		
		RateUs.SetActive (true);
	}

	public void ShowWelcom() {
		Welcome.SetActive (true);
	}

	public void HideWelcom() {
		Welcome.SetActive (false);
	}

	public void ShowHotDealPopup() {
		// Goes through CommonPopupManager.ShowPopup, the same path as the hot deal raised when the
		// coin shop closes.
		EventManager.InvokeEvent (EventManager.EVENTTYPE.CommonPopupEvent, DynamicPopPacket.Type.HOT_DEAL);
	}
}
