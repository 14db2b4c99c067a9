/*
 * Shared flow for bonus games. Start prepares the camera and share toggle and calls OnConnect; a
 * subclass fetches its result and calls OnInit, which schedules OnGameStart after the intro
 * animation, and OnResult switches to the result panel. Leaving goes through SetBackToGame, which
 * commits the game on the server and raises the bonus-game-end event before destroying this
 * object; OnBonusGameCommitRestart ends the game the same way from an event. A paid retry swaps
 * the store purchase callback, and on success stores retryPacket and reruns Start so OnConnect
 * takes the retry path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;
using JsonData = LitJson.JsonData;
public abstract class BonusGameBase : MonoBehaviour
{
    [SerializeField]
    protected GameObject IntroObj;
    [SerializeField]
    protected GameObject GameObj;
    [SerializeField]
    protected GameObject ResultObj;

    [SerializeField]
    protected UIButton btnBack;

    [SerializeField]
    protected UIButton btnRetry;

    [SerializeField]
    protected UILabel lineBet_label;
    [SerializeField]
    protected UILabel score_label;
    [SerializeField]
    protected UILabel money_label;

    [SerializeField]
    protected UIButton ShareBtn;

    /// <summary>
    /// 0 until a subclass sets it; it is sent with server requests and picks the music in
    /// OnGameStart.
    /// </summary>
    protected int gameid = 0;
    protected double earnedMoney = 0;
    protected double curBetMoney = 0;
    protected int curBetLine = 0;

    protected bool isShare = false;

    protected GameObject mCamera;

    private GameObject parentObj;

    /// <summary>
    /// Purchase handler replaced during a retry purchase, restored after the retry reply and in
    /// OnDestroy.
    /// </summary>
    Action<Soomla.Store.PurchasableVirtualItem, string, Dictionary<string, string>, string> tempDelegate = null;

    /// <summary>
    /// Set only by a successful retry reply and cleared in OnResult; subclasses branch on it in
    /// OnConnect.
    /// </summary>
    protected MinigameRetryPacket retryPacket = null;

    /// <summary>
    /// Registration paired with the unregister call in OnDestroy.
    /// </summary>
    public virtual void Awake()
    {
        EventManager.RegisterListener(EventManager.EVENTTYPE.BonusGameCommitRestart, this.OnBonusGameCommitRestart);
    }

    /// <summary>
    /// Also called from OnMarketPurchase after a retry, so each step here runs again then. The main
    /// camera is looked up only while unset and hidden each time, and the share toggle is reset
    /// from the publish permission.
    /// </summary>
    public virtual void Start()
    {
        if (SlotGameController.currentStageName == SlotStageName.China)
        {
            GameObject bonusGameStart = GameObject.Find("03.BonusGame/BonusGame11111/BonusGameStart");
            if (bonusGameStart != null)
            {
                bonusGameStart.SetActive(false);
            }
        }
        if (this.mCamera == null)
        {
            this.mCamera = GameObject.Find("02.Main/Camera");
        }
        if (this.mCamera != null)
        {
            this.mCamera.SetActive(false);
        }

        if (GlobalVariables.hasPermissionFB_publish_actions)
        {
            ShareBtn.GetComponent<UIToggle>().value = true;
            ShareBtn.GetComponent<UIToggle>().enabled = true;
            isShare = true;
        }
        else
        {
            ShareBtn.GetComponent<UIToggle>().value = false;
            ShareBtn.GetComponent<UIToggle>().enabled = false;
        }

        if (GameObject.Find("BounusGameSelectScene"))
        {
            Destroy(GameObject.Find("BounusGameSelectScene"));
        }
        // Subclasses start their result request from here.
        OnConnect();
    }


    public virtual void OnDestroy()
    {
        EventManager.UnregisterListener(EventManager.EVENTTYPE.BonusGameCommitRestart, this.OnBonusGameCommitRestart);
        if (tempDelegate != null)
        {
            StoreEvents.OnMarketPurchase = tempDelegate;
        }
    }

    public virtual void OnConnect()
    {
        Debug.Log("base OnConnect On! " + GlobalVariables.hasPermissionFB_publish_actions);
        btnBack.enabled = true;
        btnRetry.enabled = true;
        IntroObj.SetActive(true);
        GameObj.SetActive(true);
        ResultObj.SetActive(false);
    }
    /// <summary>
    /// Invoke works by name, so OnGameStart must keep that name. The delay is the intro clip's
    /// length, so IntroObj needs an Animation with a clip.
    /// </summary>
    public virtual void OnInit()
    {
        float delay = IntroObj.GetComponent<Animation>().clip.length;
        Debug.Log("base OnInit On!");
        Invoke("OnGameStart", delay);
        Debug.Log("Invoke!" + delay);
    }

    public virtual void OnGameStart()
    {
        switch (gameid)
        {
            case 1:
                break;
            // Only game 2 has its own music in this switch.
            case 2:
                SoundManager.PlayConnection("BonusGame_ShowMeTheMoney", false, 0);
                break;
            case 3:
                break;
        }
        Debug.Log("base OnGameStart On!");
        IntroObj.SetActive(false);
        GameObj.SetActive(true);
        ResultObj.SetActive(false);
    }

    public virtual void OnResult()
    {
        Debug.Log("base OnResult On!");
        // Clearing retryPacket sends the next Start through the normal result request.
        retryPacket = null;
        IntroObj.SetActive(false);
        GameObj.SetActive(false);
        ResultObj.SetActive(true);
    }

    /// <summary>
    /// Starts a paid replay. The retry and back buttons stay disabled until the purchase reply, and
    /// the store purchase callback is pointed at OnMarketPurchase after the old handler is saved.
    /// </summary>
    public virtual void OnRestart(BonusGamePrize packet)
    {
        if (GlobalVariables.bonusGameRestartButtonList.Count > 0)
        {
            GlobalVariables.bonusGameRestartButtonList.Clear();
        }
        GlobalVariables.bonusGameRestartButtonList.Add(btnRetry);
        GlobalVariables.bonusGameRestartButtonList.Add(btnBack);

        foreach (UIButton btn in GlobalVariables.bonusGameRestartButtonList)
        {
            btn.isEnabled = false;
        }

        SoundManager.Stop();

        DBManager.Instance.GetPayload<JsonData>((data) =>
        {
            tempDelegate = CashStoreScripts.Instance.OnMarketPurchase;
            btnRetry.isEnabled = false;
            btnBack.isEnabled = false;
            StoreEvents.OnMarketPurchase = OnMarketPurchase;
            CashStoreScripts.Instance.RequestBuy("majestar_bonus_replay_package1", (string)data["android_random_key"], 1, 0);
            BriredorDebug.Log("#####bonus restart purchase : majestar_bonus_replay_package1, : " + (string)data["android_random_key"]);
        }, "majestar_bonus_replay_package1");
    }

    /// <summary>
    /// Sends the purchase's originalJson with the retry request. The reply restores the saved
    /// callback, re-enables the buttons and reruns Start with retryPacket set.
    /// </summary>
    public void OnMarketPurchase(Soomla.Store.PurchasableVirtualItem pvi, string purchaseToken, Dictionary<string, string> payload, string message)
    {
        CashStoreScripts.Instance.onRequest = false;
        DBManager.Instance.BonusGameRetry<MinigameRetryPacket>((packet) =>
        {
            BriredorDebug.Log(packet);
            StoreEvents.OnMarketPurchase = tempDelegate;
            BriredorDebug.Log("######bonus restart purchase enter dynamicbuy");
            foreach (UIButton btn in GlobalVariables.bonusGameRestartButtonList)
            {
                btn.isEnabled = true;
            }
            BriredorDebug.Log("######bonus restart purchase enter GetBonusGameCommit");
            retryPacket = packet;
            Start();
            CommonManager.Instance.m_TopView.SetVIPClass(SQLiteReader.Instance.GetStarClassGrade(packet.class_point));
        }, gameid, 2, "majestar_bonus_replay_package1", payload["originalJson"], 1);
    }

    public virtual void ToggleShareBtn()
    {
        isShare = !isShare;
    }

    public virtual void OnFBResultShareComplete(string result)
    {
        Facebook.Unity.FB.LogAppEvent(FBAppEventCode.share_post_bonusgame);
    }

    /// <summary>
    /// The share post is requested only when the toggle is on and publish permission exists. The
    /// commit runs either way, and only its reply restores the camera, reports the server's
    /// earned_money and balance, and destroys this object.
    /// </summary>
    public virtual void SetBackToGame()
    {

        if (isShare && GlobalVariables.hasPermissionFB_publish_actions)
        {
            DBManager.Instance.GetSharepostInfo<SharePostInfoPacket>((packet) =>
            {
                FBSharePost.Instance.Feed(FBFeed.slots_bonusgame, packet.link, packet.url, OnFBResultShareComplete, packet.bonus_coins, packet.param, (int)SlotGameController.currentStageName);
            }, 3, 0);
        }

        DBManager.Instance.GetBonusGameCommit<MiniGameCommitPacket>((p) =>
        {
			SoundManager.Stop();



			SoundManager.PlayCappedSFX("Slot_Bonus_Game_Collect_Button", "BonusGame");
            if (this.mCamera != null)
            {
                this.mCamera.SetActive(true);
            }
            this.earnedMoney = p.earned_money;
            MainGameLoad(earnedMoney, p.balance);
            Destroy(this.gameObject);
        }, gameid, 0);
    }

    /// <summary>
    /// The event sends the earnedMoney field with balance; both callers store the amount in that
    /// field before calling.
    /// </summary>
    public virtual void MainGameLoad(double earnedMoneys, double balance)
    {
        EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotBonusGame, new object[] { BonusGameState.BonusGameEnd, earnedMoney, balance });
    }

    /// <summary>
    /// pars[0] must be a JSON string. earned_money and balance are read from its data object when
    /// present; otherwise earnedMoney keeps its value and balance stays 0. It then ends the game
    /// like SetBackToGame, without a commit request.
    /// </summary>
    public virtual void OnBonusGameCommitRestart(EventManager.EVENTTYPE type, params object[] pars)
    {
        SoundManager.Stop();
        string data = (string)pars[0];
        double balance = 0;
        Dictionary<string, object> retData = (Dictionary<string, object>)fastJSON.JSON.Instance.Parse(data);

        if (retData.ContainsKey("data"))
        {
            Dictionary<string, object> info = (Dictionary<string, object>)retData["data"];
            if (info.ContainsKey("earned_money"))
            {
                earnedMoney = double.Parse(info["earned_money"].ToString());
            }
            if (info.ContainsKey("balance"))
            {
                balance = double.Parse(info["balance"].ToString());
            }
        }
		if (this.mCamera != null)
		{
			this.mCamera.SetActive(true);
		}
        if (SlotGameController.currentStageName == SlotStageName.China)
        {
            GameObject bonusGameStart = GameObject.Find("03.BonusGame/BonusGame11111/BonusGameStart");
            if (bonusGameStart != null)
            {
                bonusGameStart.SetActive(false);
            }
        }
        MainGameLoad(earnedMoney, balance);
        BriredorDebug.Log("### Bonus GameStart!!!! : " + earnedMoney);
        Destroy(this.gameObject);
    }
}
