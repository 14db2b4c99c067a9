/*
 * Runs the bottom bar: daily-stamp button, time-bonus countdown, mail badge and popup shortcuts.
 * Start fetches status, turns server_time from Unix seconds into ServerTime, and starts a
 * coroutine that checks every 5 seconds whether the day has changed. Update advances ServerTime by
 * frame time and counts down UserInfo.time_bonus into the timer label. The countdown is gated by
 * timeGoStart, set once status or a collected bonus arrives, and by timeBonusReset, set when the
 * time reaches zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CommonUnderView : MonoBehaviour
{
    public UILabel bonusTimer;

    public GameObject bonusTimeButton;
    public GameObject commonTop;
    public GameObject dailySpinEff;
    public GameObject newMailCntBalloon;

    bool getBonus = false;
    System.DateTime ServerTime;
    System.DateTime LastTime;
    public static CommonUnderView Instance;
	
    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// While true the countdown is frozen; SetTimeBonusButton with a positive time and BonusCollect
    /// clear it.
    /// </summary>
    bool timeBonusReset;

    bool timeGoStart;

	// Use this for initialization
	void Start () 
    {
        // Scenes without a bonus button skip all setup, and Update returns early for the same
        // reason.
        if (bonusTimeButton == null)
        {
            return;
        }

        //Daily 보너스 설정.
        if (GlobalVariables.loginPacket.daily_event[0].daily_stamp == 0)
        {
            this.gameObject.FindChildGameObject("ButtonDailyStamp").GetComponent<UIButton>().isEnabled = false;
            this.gameObject.FindChildGameObject("ButtonDailyStamp/Disable").SetActive(true);
            this.gameObject.FindChildGameObject("ButtonDailyStamp/Active").SetActive(false);
        }

        DBManager.Instance.Status((userInfo) =>
        { 
            GlobalVariables.server_Time = userInfo.server_time;
            // Counts seconds from the Unix epoch, so 86400 becomes 2 January 1970 00:00.
            ServerTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Unspecified);
            
            ServerTime = ServerTime.AddSeconds((double)GlobalVariables.server_Time);
            BriredorDebug.Log("#### GlobalVariables.server_time ::: " + ServerTime);
            LastTime = GlobalVariables.login_Time;

            GameInfoManager.Instance.UserInfo = userInfo;

            BriredorDebug.Log("#### GlobalVariables.loginPacket.server_time ::: " + LastTime);
            timeGoStart = true;


            StartCoroutine(ServerTimeView());
        });


    }

    IEnumerator ServerTimeView()
    {
        // Day compares only the day of the month, so 5 March and 5 April count as the same day. A
        // change re-enables the stamp button, sets the daily spin flags and resets connectNowPop.
        if (ServerTime.Day != LastTime.Day)
        {
            GlobalVariables.login_Time = ServerTime;
            LastTime = GlobalVariables.login_Time;
            GlobalVariables.loginPacket.daily_event[0].daily_stamp = 1;
            this.gameObject.FindChildGameObject("ButtonDailyStamp").GetComponent<UIButton>().isEnabled = true;
            this.gameObject.FindChildGameObject("ButtonDailyStamp/Disable").SetActive(false);
            this.gameObject.FindChildGameObject("ButtonDailyStamp/Active").SetActive(true);

            //무료 팝업
            GlobalVariables.loginPacket.daily_event[0].daily_spin = 1;

            GlobalVariables.loginPacket.daily_event[0].daily_spin_cash = 1;
            PlayerPrefs.SetInt("connectNowPop", 0);
        }

        // Advancing LastTime each pass makes the next check compare against the previous sample.
        LastTime = ServerTime;
        BriredorDebug.Log(ServerTime);
        yield return new WaitForSeconds(5.0f);
        // The coroutine restarts itself instead of looping, so it repeats for the life of the
        // object.
        StartCoroutine(ServerTimeView());
    }

	// Update is called once per frame
    void Update()
    {
        // Advances before the button check, so ServerTime keeps ticking even in scenes without the
        // button.
        ServerTime = ServerTime.AddSeconds((double)Time.deltaTime);
        
        if (bonusTimeButton == null)
        {
            return;
        }
        if (timeGoStart)
        {
            // At zero or below, the button is shown and the countdown frozen on every frame until
            // a new time arrives.
            if (GameInfoManager.Instance.UserInfo.time_bonus <= 0)
            {
                timeBonusReset = true;
                getBonus = false;


                bonusTimeButton.SetActive(true);
            }

            if (!timeBonusReset)
            {
                GameInfoManager.Instance.UserInfo.time_bonus -= Time.deltaTime;

                // With 3725 seconds left this gives 1 hour, 2 minutes and 5 seconds, shown as
                // 1:02:05.
                var hour = (int)(GameInfoManager.Instance.UserInfo.time_bonus / 3600);
                var minute = (int)((GameInfoManager.Instance.UserInfo.time_bonus % 3600) / 60);
                var second = (int)(GameInfoManager.Instance.UserInfo.time_bonus % 60);

                bonusTimer.text = hour + ":" + minute.ToString("00") + ":" + second.ToString("00");
            }
        }
    }

    public void SetnewMailCnt(int cnt)
    {
        // Zero or a negative count hides the balloon.
        if (cnt <= 0)
        {
            newMailCntBalloon.SetActive(false);
        }
        else
        {
            newMailCntBalloon.SetActive(true);
            newMailCntBalloon.FindChildGameObject("Label").GetComponent<UILabel>().text = cnt.ToString();
        }
    }

    public void SetTimeBonusButton(double bonusTime)
    {
        // No time left shows the button; otherwise the button is hidden and the countdown restarts
        // from bonusTime.
        if (bonusTime <= 0)
        {
            bonusTimeButton.SetActive(true);
        }
        else
        {
            
            bonusTimeButton.SetActive(false);
            GameInfoManager.Instance.UserInfo.time_bonus = bonusTime;
            timeBonusReset = false;
        }
        
    }

    public void BonusCollect()
    {
        SoundManager.PlayCappedSFX("Main_Lobby_Time_Button", "Main_Lobby");

            // On the server reply the countdown restarts from the new time_bonus, the button is
            // hidden, and the coins animate with bonus_coin as the reward.
            DBManager.Instance.GetTimeBonus((timeBonusInfo) =>
            {
            AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.mainlobby_time_bonus_click, string.Empty);

            Dictionary<string, object> facebookParam = new Dictionary<string, object>();
             Facebook.Unity.FB.LogAppEvent(FBAppEventCode.mainlobby_time_bonus_click, parameters:facebookParam);

                timeBonusReset = false;
                getBonus = true;
                
                GameInfoManager.Instance.UserInfo.time_bonus = timeBonusInfo.time_bonus;
                bonusTimeButton.SetActive(false);

                CommonTopView.Instance.SetMyCoin(timeBonusInfo.balance, timeBonusInfo.bonus_coin);

                timeGoStart = true;

            });
    }

    public void ShowDailySpinBonus()
    {
        SoundManager.PlayCappedSFX("Main_Lobby_Daily_Spin_Button", "Main_Lobby");
        CommonManager.Instance.m_PopupView.ShowDailySpinBonus();
    }

    public void ShowDailyBonus()
    {
        SoundManager.PlayCappedSFX("Daily_Stamp_Close_Button", "Main_Lobby");
        CommonManager.Instance.m_PopupView.ShowDailyBonus();
    }

    public void ShowSendGift()
    {
        SoundManager.PlayCappedSFX("Main_Lobby_Gift_Button", "Main_Lobby");
        CommonManager.Instance.m_PopupView.ShowSendGift();

        // Opening the gift popup also hides the new-mail balloon.
        newMailCntBalloon.SetActive(false);
    }
    public void ShowSocialFriends()
    {
        SoundManager.PlayCappedSFX("Main_Lobby_Social_Friends_Button", "Main_Lobby");
        CommonManager.Instance.m_PopupView.ShowSocialFriends();
    }
}
