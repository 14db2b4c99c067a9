/*
 * Drives the top bar shared by lobby and game scenes: coin balance, star points, level and
 * experience bar, back button and the coin-shop hot-deal button. Start subscribes to
 * status-refresh and slot-earnings events and asks DBManager for user status. That callback stores
 * the result in the shared GameInfoManager.Instance.UserInfo and then refreshes each widget from
 * it. The hot-deal countdown runs in a ClockSystem whose zero callback fetches status again and
 * re-runs CheckSaleEvent. Baccarat and Blackjack skip star points, sale events and the shop timer
 * hook, and OnDestroy tests the same condition so subscribe and unsubscribe stay paired.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CommonTopView : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened instance; CommonUnderView
    /// reaches SetMyCoin through it.
    /// </summary>
    public static CommonTopView Instance = null;

    public UILabel coin;
    public UILabel starPoint;

    public UILabel levelText;
    public UISlider expBar;

    public GameObject BackButton;
    public GameObject increase;
    public GameObject decrease;
    public GameObject starPointObject;
    public GameObject buyCoinSuccessAni;
    public GameObject BuyCoinsHotDeal;
    
    public Animator BuyCoinsBigSale;
    public Animator BuyCoinsHotDealAni;
    public Animation BuyCoinHotDealCountTen;

    /// <summary>
    /// Blocks TouchEvent_HotDeal from opening the popup twice; nothing in this class sets it back
    /// to false.
    /// </summary>
    public bool isHotDealOpen;

    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start ( ) {
        DynamicPopup.Instance.Init();

        if (Application.loadedLevelName == "GameSelectScene")
        {
            // The back button is greyed out in the select scene, matching the early return in
            // SetBackButton.
            BackButton.GetComponent<UIButton>().isEnabled = false;    
        }

        CallStatusData();

        // Removal in OnDestroy builds a new delegate, which still matches this one because C#
        // delegate removal compares the method and its target.
        BuyCoinsHotDeal.FindChildGameObject("Label_DealTime").GetComponent<ClockSystem>().clockTimeZeroCallBack += new ClockSystem.clockTimeZero(ClockSystem_clockTimeZeroCallBack);
        
        if(GlobalVariables.gameType != GamePlayType.Baccarat && GlobalVariables.gameType != GamePlayType.Blackjack)
        {
            CommonManager.Instance.m_PopupView.coinShop.gameObject.FindChildGameObject("Label_endTime").GetComponent<ClockSystem>().clockTimeZeroCallBack += new ClockSystem.clockTimeZero(ClockSystem_clockTimeZeroCallBackStaticShop);
        }

        EventManager.RegisterListener(EventManager.EVENTTYPE.CallDBStatusData, OnCallStatus);
        EventManager.RegisterListener(EventManager.EVENTTYPE.SlotAddEarnMoneyOnTopUI, OnAddMoneyOnTopUI);
	}

    public void CallStatusData()
    {
        // The request is asynchronous, so the widgets below update only when the callback runs,
        // not when CallStatusData returns.
        DBManager.Instance.Status((userInfo) =>
        {
            GameInfoManager.Instance.UserInfo = userInfo;

            SetLevel(GameInfoManager.Instance.UserInfo.level, GameInfoManager.Instance.UserInfo.exp);

            // The coin label is only written while the BuyCoins child is active.
            if (transform.FindChild("BuyCoins").gameObject.activeSelf)
            {
                SetMyCoin(GameInfoManager.Instance.UserInfo.balance);
            }

            if(GlobalVariables.gameType != GamePlayType.Baccarat && GlobalVariables.gameType != GamePlayType.Blackjack)
            {
                // The mileage and max_mileage values become SetStarPoint's min and max, and only
                // their ratio is used.
                SetStarPoint(userInfo.point, (float)userInfo.mileage, (float)userInfo.max_mileage);
                // Both fields get the server value; SetVIPClass later compares the grade of
                // oldstarclass with its argument to decide whether to show the level-up effect.
                GlobalVariables.oldstarclass = userInfo.bigman_class;
                GlobalVariables.starclass    =  userInfo.bigman_class;

                CheckSaleEvent(userInfo.big_sale, userInfo.hot_deal_timer);
            }

        });
    }

    /// <summary>
    /// Event handler that ignores its arguments and simply refetches status.
    /// </summary>
    public void OnCallStatus(EventManager.EVENTTYPE type, params object[] pars)
    {
        CallStatusData();
    }

    void OnDestroy()
    {
       
         BuyCoinsHotDeal.FindChildGameObject("Label_DealTime").GetComponent<ClockSystem>().clockTimeZeroCallBack -= new ClockSystem.clockTimeZero(ClockSystem_clockTimeZeroCallBack);

         if (GlobalVariables.gameType != GamePlayType.Baccarat && GlobalVariables.gameType != GamePlayType.Blackjack)
         {
             CommonManager.Instance.m_PopupView.coinShop.gameObject.FindChildGameObject("Label_endTime").GetComponent<ClockSystem>().clockTimeZeroCallBack -= new ClockSystem.clockTimeZero(ClockSystem_clockTimeZeroCallBackStaticShop);
        }

        EventManager.UnregisterListener(EventManager.EVENTTYPE.CallDBStatusData, OnCallStatus);
        EventManager.UnregisterListener(EventManager.EVENTTYPE.SlotAddEarnMoneyOnTopUI, OnAddMoneyOnTopUI);
    }

    public void SetBackButton()
    {
        if (Application.loadedLevelName == "GameSelectScene")
            return;

        switch (GlobalVariables.backButtonType)
        {
            case BackButtonType.BaccaratLobby:
                SoundManager.StopSFX();
                SoundManager.PlayCappedSFX("Baccarat_Table_GotoLobby_Button", "Baccarat_Table");

                Dictionary<string, string> baccaratParam = new Dictionary<string, string>();
                baccaratParam.Add(AppsFlyerEventCode.inbaccarat_get_baccarat_starpoint, GameInfoManager.Instance.UserInfo.point.ToString());
                AppsFlyerScript.SendTrackingRichEvent(AppsFlyerEventCode.inbaccarat_back_to_baccarat_lobby, baccaratParam);

                GameController.Instance.GoToLobby();
                break;
            case BackButtonType.BlackjackLobby:
                // Blackjack leaves only when CheckGotoLobby agrees; otherwise no sound, tracking
                // or scene change happens.
                if (GameObjectSingleton<BlackjackGameController>.Instance.CheckGotoLobby())
                {
                    SoundManager.StopSFX();
                    SoundManager.PlayCappedSFX("BlackJack_Table_GotoLobby_Button", "Blackjack_Table");
                    GameObjectSingleton<BlackjackGameController>.Instance.BlackjackGoToLobby();

                    Dictionary<string, string> blackJackParam = new Dictionary<string, string>();

                    blackJackParam.Add(AppsFlyerEventCode.inblackjack_get_blackjack_starpoint, GameInfoManager.Instance.UserInfo.point.ToString());
                    AppsFlyerScript.SendTrackingRichEvent(AppsFlyerEventCode.inblackjack_back_to_blackjack_lobby, blackJackParam);
                }
                break;
            case BackButtonType.SlotMainScene:
                {
                    SoundManager.UnPause();
                    SoundManager.StopSFX();
                    SoundManager.PlayCappedSFX("Main_Lobby_GameTitle_Select_Button", "Main_Lobby");

                    Dictionary<string, string> slotParam = new Dictionary<string, string>();

                    slotParam.Add(AppsFlyerEventCode.inslot_get_slot_starpoint, GameInfoManager.Instance.UserInfo.point.ToString());
                    AppsFlyerScript.SendTrackingRichEvent(AppsFlyerEventCode.inslot_back_to_slot_lobby, slotParam);
                    // The slot path hands the scene change to the loading UI instead of calling
                    // LoadLevel.
                    LoadingUIController.Instance.ShowSlotSelectLoadingUI();
                }
                break;
            case BackButtonType.GameSelectScene:
                SoundManager.StopSFX();
                // Only these three game types send a tracking event; any other type loads the
                // select scene without one.
                if (GlobalVariables.gameType == GamePlayType.SlotMain)
                {
                    AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.slotlobby_back_to_mainlobby, string.Empty);
                }
                else if (GlobalVariables.gameType == GamePlayType.BaccaratLobby)
                {
                    AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.baccaratlobby_back_to_mainlobby_from_baccarat, string.Empty);
                }
                else if (GlobalVariables.gameType == GamePlayType.BlackjackLobby)
                {
                    AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.blackjacklobby_back_to_mainlobby, string.Empty);
                }
                Application.LoadLevel("GameSelectScene");
                break;
        }
    }

    /// <summary>
    /// Fills the bar as 1 minus the experience still needed divided by the current level's
    /// interval; with interval 1000, next-level exp 5000 and exp 4200 the bar is 1 - 800/1000 =
    /// 0.2.
    /// </summary>
    public void SetLevel(int level, double exp)
    {
        levelText.text = "Lv." + level.ToString();

        var firstDataInterval = SQLiteReader.Instance.GetLevelInfoTable_ExpInterval(level); //현재 레벨 구간

        var nextDataExp = SQLiteReader.Instance.GetLevelInfoTable_Exp(level + 1);           //다음 레벨

        var expInterval = 1.0f;

        // Converting to float makes the division below floating point.
        var nowExp = System.Convert.ToSingle(nextDataExp - exp);

        var nowLevelExpInterval = nowExp / firstDataInterval;

        var expack = expInterval - nowLevelExpInterval;

        expBar.value = expack;
    }

    public double GetMyCoin()
    {
        // Reads the number back from the label rather than from UserInfo, so it returns whatever
        // the label currently shows.
        return System.Convert.ToDouble(coin.text);
    }
    
    /// <summary>
    /// A positive reward animates the label toward coinValue over 5 seconds and shows the increase
    /// badge; zero or less sets the value at once.
    /// </summary>
    public void SetMyCoin(double coinValue, double reward = 0)
    {
        if (reward > 0)
        {
            NumberFlow.Run(coin, coinValue, 5.0f);
        
            increase.SetActive(true);

            // The "#,###" format adds group separators, so 12000 shows as 12,000.
            increase.FindChildGameObject("Label").GetComponent<UILabel>().text = string.Format("{0:#,###}", reward);
        }
        else
        {
            // Goes through CommonManager's top view instead of calling this instance directly.
            CommonManager.Instance.m_TopView.SetMyCoinImmediately(coinValue);
        }
    }

    public void SetMyCoinImmediately(double coinValue)
    {
        coin.text = coinValue.ToString("N0");
    }

    public void SetStarPoint(double starPointValue, float min, float max)
    {
        // N0 rounds to whole units; the text is parsed back below, so 1234.6 is passed on as 1235.
        starPoint.text = starPointValue.ToString("N0");

        starPointObject.GetComponent<Slot_StarPointInfo>().RecevStarPoint(1, min / max, double.Parse(starPoint.text));

    }

    public void SetVIPClass(int vipclass)
    {
        // While the grade of the stored old class differs from vipclass, the up effect is shown
        // and oldstarclass catches up to starclass.
        if (SQLiteReader.Instance.GetStarClassGrade(GlobalVariables.oldstarclass) != vipclass)
        {
        this.gameObject.FindChildGameObject("Button_socialLevel").FindChildGameObject("effect_up").SetActive(true);

        GlobalVariables.oldstarclass = GlobalVariables.starclass;

        }
            // Builds the sprite name from the class, so 3 gives Sprite_vip_level03; this only
            // activates that sprite.
            this.gameObject.FindChildGameObject("Button_socialLevel").FindChildGameObject("Sprite_vip_level0" + vipclass).SetActive(true);

        if(GlobalVariables.gameType == GamePlayType.GameSelect )
        { 

            // The social-level animation plays only in the GameSelect game type.
            this.gameObject.FindChildGameObject("Button_socialLevel").GetComponent<Animation >().Play();

        }
        
    }

    //Custom Button Event
    public void TouchEvent_StarMall()
    {
        CommonManager.Instance.m_PopupView.ShowStarMall();
    }

    public void TouchEvent_CoinShop()
    {
        SoundManager.PlayCappedSFX("Main_Lobby_Buy_Coin_Button", "Main_Lobby");
        CommonManager.Instance.m_PopupView.ShowCoinShop();
    }

    public void ShowStarClass()
    {
        SoundManager.PlayCappedSFX("Main_Lobby_Socilal_Grade_Button", "Main_Lobby");
        CommonManager.Instance.m_PopupView.ShowStarClass();
    }

    public void ShowSetting()
    {
        SoundManager.PlayCappedSFX("Main_Lobby_Option_Down_Button", "Main_Lobby");

        CommonManager.Instance.m_PopupView.ShowSetting();
    }

    public void TouchEvent_HotDeal()
    {
        SoundManager.PlayCappedSFX("Main_Lobby_Buy_Coin_Button", "Main_Lobby");

        if( isHotDealOpen == false )
        {
            isHotDealOpen = true;
            CommonManager.Instance.m_PopupView.ShowHotDealPopup();
        }
    }

    /// <summary>
    /// Holds the last value Unity passed to OnApplicationFocus.
    /// </summary>
    public bool isFocus;

    //set Invent On/ Off
    public void CheckSaleEvent(int isSale, float isHotDeal)
    {
        // A timer of -1 means no hot deal; any other value shows the deal button and starts its
        // countdown.
        if (isHotDeal != -1.0f)
        {
            // Between 1 and 60 inclusive the ten-count animation plays; outside that range it
            // stops and both labels return to full alpha.
            if (isHotDeal >= 1 && isHotDeal <= 60)
            {
                BuyCoinHotDealCountTen.Play();
            }
            else
            {
                BuyCoinHotDealCountTen.Stop();

                BuyCoinsHotDeal.FindChildGameObject("Label_DealTime").GetComponent<UILabel>().alpha = 1.0f;
                BuyCoinsHotDeal.FindChildGameObject("Label_Deal").GetComponent<UILabel>().alpha = 1.0f;

            }

            BuyCoinsHotDeal.SetActive(true);
            // The sale flag drives the hot-deal animator here and the big-sale animator in the
            // branch below.
            BuyCoinsHotDealAni.SetInteger("isEventDeal", isSale);
            BuyCoinsHotDeal.FindChildGameObject("Label_DealTime").GetComponent<ClockSystem>().StartTimer(isHotDeal, ClockSystemType.HotDeal_Button);

          

        }
        else
        {
            BuyCoinHotDealCountTen.Stop();
            BuyCoinsBigSale.SetInteger("CheckSale", isSale);
            // With no deal, the timer is deactivated, label alpha is restored and the button is
            // hidden.
            BuyCoinsHotDeal.FindChildGameObject("Label_DealTime").GetComponent<ClockSystem>().DeactivateTimer();
            BuyCoinsHotDeal.FindChildGameObject("Label_DealTime").GetComponent<UILabel>().alpha = 1.0f;
            BuyCoinsHotDeal.FindChildGameObject("Label_Deal").GetComponent<UILabel>().alpha = 1.0f;

            BuyCoinsHotDeal.SetActive(false);
        }

       
    }

    //Hot! Deal Timer 값이 종료되면 다시 로드한다.
    public void ClockSystem_clockTimeZeroCallBack()
    {
        // On countdown expiry only the sale state is refreshed; UserInfo is not updated here.
        DBManager.Instance.Status((userInfo) =>
        {
            BuyCoinHotDealCountTen.Stop();
            BuyCoinsHotDeal.FindChildGameObject("Label_DealTime").GetComponent<UILabel>().alpha = 1.0f;
            BuyCoinsHotDeal.FindChildGameObject("Label_Deal").GetComponent<UILabel>().alpha = 1.0f;

            CheckSaleEvent(userInfo.big_sale, userInfo.hot_deal_timer);
        });
    }

    //Static_Hot! Deal Timer 값이 종료되면 다시 로드한다.
    public void ClockSystem_clockTimeZeroCallBackStaticShop()
    {
        CommonManager.Instance.m_PopupView.coinShop.gameObject.FindChildGameObject("Label_endTime").SetActive(false);
        CommonManager.Instance.m_PopupView.coinShop.gameObject.FindChildGameObject("Label_endTimetext").SetActive(false);

       // HotDeal에서 텍스트가 없어진다해서 아예 꺼버린다.
       CommonManager.Instance.m_PopupView.coinShop.gameObject.SetActive(false);
    }

    public void OnAddMoneyOnTopUI(EventManager.EVENTTYPE type, params object[] pars)
    {
        // Unboxing needs a boxed double exactly; a boxed int here throws InvalidCastException.
        double unKnownMoney = (double)pars[0];
        double rewardMoney = (double)pars[1];

        if (rewardMoney > 0)
        {
            NumberFlow.Run(coin, unKnownMoney, 5.0f); //도박 결과만큼 코인을 넣어준다.

            increase.SetActive(true);
            increase.FindChildGameObject("Label").GetComponent<UILabel>().text = string.Format("{0:#,###}", rewardMoney);
        }
        else
            CommonManager.Instance.m_TopView.SetMyCoinImmediately(unKnownMoney);

        // Started by name so it can also be stopped by name; the reward decides the delay.
        StartCoroutine("SetMyCoinCallBackSlot", rewardMoney);
    }

    /// <summary>
    /// Waits 1.5 seconds after a win and 0.1 seconds otherwise, then raises SlotAfterGamePopup with
    /// FreeSpin.
    /// </summary>
    public IEnumerator SetMyCoinCallBackSlot(double money)
    {
        if(money > 0)
            yield return new WaitForSeconds(1.5f);
        else
            yield return new WaitForSeconds(0.1f);

       EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotAfterGamePopup, AfterGamePopup.FreeSpin);
        yield break;
    }

    void OnApplicationFocus(bool isFocus)
    {
        this.isFocus = isFocus;
    }
}
