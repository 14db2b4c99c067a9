/*
 * Runs the bonus game's screens and its hand-offs to and from the slot game. Start hides the main
 * camera, locks the rule screen's first button and asks DBManager for the bonus data. When the
 * data arrives it is passed by SendMessage to the bonus script object, first "RecvBonusGamePlay"
 * and then "GameStart" with the current bet. SetBonusGameRule, SetBonusGamePlay and
 * SetBonusGameResult then switch the screens in that order, and SetBonusGamePlay puts the play
 * data in the static m_BonusData that the result screen reads. SetBackToGame may post a Facebook
 * share, brings the main camera back, restarts the main game and destroys this controller's parent
 * object.
 */
using UnityEngine;
using System;

public class BonusGameController : MonoBehaviour
{
    public enum BonusGameState
    {
        None,
        GameRule,
        Play,
        Result,
    }
    public int ibonusGameID;
    /// <summary>
    /// Set in Awake, so the most recently awoken controller wins; BonusGameManager and
    /// BonusGameResult reach the controller only through this field.
    /// </summary>
    public static BonusGameController Instance = null;
    /// <summary>
    /// Flipped by ShareFBToggle; SetBackToGame only posts when this is true and the publish
    /// permission flag is also set.
    /// </summary>
    private bool isShareFB = true;
    private void Awake()
    {
        Instance = this;
    }

    private GameObject mCamera;
    public GameObject m_BonusGameRoot;
    public GameObject m_BonusGameScript;
    public GameObject m_GameRule;
    public GameObject m_Stage1;
    public GameObject m_Stage2;
    public GameObject m_Stage3;
    public GameObject m_Stage4;
    public GameObject m_Stage5;
    public GameObject m_Result;
    /// <summary>
    /// Null until SetBonusGamePlay runs; BonusGameResult reads the play data from here, so the
    /// result screen depends on that call having happened.
    /// </summary>
    public static MiniGamePlayEntity m_BonusData;
    [NonSerialized]
    public int m_PlayCount = 5;

    private void Start()
    {
        // The main camera is found by its scene path and turned off while the bonus game shows;
        // SetBackToGame turns it back on.
        mCamera = GameObject.Find("02.Main/Camera");
        mCamera.SetActive(false);
        // The rule screen's first button stays off until BonusGameManager.RecvBonusGamePlay has
        // parsed the data and turns it back on, so play cannot start on missing data.
        Instance.m_GameRule.transform.GetChild(0).GetComponent<UIButton>().isEnabled = false;
        Destroy(GameObject.Find("BounusGameSelectScene"));
        // The order inside the callback matters: "GameStart" writes BetMoney onto the entity that
        // "RecvBonusGamePlay" creates, so reversing the two messages would hit a null entity.
        DBManager.Instance.GetBonusGameData<string>(delegate(string data)
        {
            BriredorDebug.Log("Data :: " + data);
            this.m_BonusGameScript.SendMessage("RecvBonusGamePlay", data);
            this.m_BonusGameScript.SendMessage("GameStart", SlotGameManager.Instance.m_BetPoint, SendMessageOptions.DontRequireReceiver);
        }, this.ibonusGameID);
        // The share toggle mirrors the publish permission. Without the permission it is unticked
        // and locked, and SetBackToGame checks the same flag, so no post is made.
        if (!GlobalVariables.hasPermissionFB_publish_actions)
        {
            this.m_Result.gameObject.FindChildGameObject("Toggle_share").GetComponent<UIToggle>().value = false;
            this.m_Result.gameObject.FindChildGameObject("Toggle_share").GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            this.m_Result.gameObject.FindChildGameObject("Toggle_share").GetComponent<UIToggle>().value = true;
            this.m_Result.gameObject.FindChildGameObject("Toggle_share").GetComponent<UIButton>().isEnabled = true;
            this.isShareFB = true;
        }
    }

    public GameObject GetBonusGame()
    {
        return this.m_BonusGameRoot;
    }

    public GameObject GetBonusGameScritp()
    {
        return this.m_BonusGameScript;
    }

    public GameObject GetGamerule()
    {
        return this.m_GameRule;
    }

    public GameObject GetStage1()
    {
        return this.m_Stage1;
    }

    public GameObject GetStage2()
    {
        return this.m_Stage2;
    }

    public GameObject GetStage3()
    {
        return this.m_Stage3;
    }

    public GameObject GetStage4()
    {
        return this.m_Stage4;
    }

    public GameObject GetStage5()
    {
        return this.m_Stage5;
    }

    public GameObject GetResult()
    {
        return this.m_Result;
    }

    /// <summary>
    /// The bonus root and rule screen are shown, and stage 1 and the result screen are hidden, so
    /// every bonus run starts on the rule screen.
    /// </summary>
    public void SetBonusGameRule()
    {
        this.m_BonusGameRoot.SetActive(true);
        this.m_GameRule.SetActive(true);
        this.m_Stage1.SetActive(false);
        this.m_Result.SetActive(false);
    }

    /// <summary>
    /// The data is stored before stage 1 is turned on and told to "Initionalize", so that handler
    /// can already read m_BonusData.
    /// </summary>
    public void SetBonusGamePlay(MiniGamePlayEntity data)
    {
        BonusGameController.m_BonusData = data;
        this.m_GameRule.SetActive(false);
        this.m_Stage1.SetActive(true);
        this.m_Stage1.SendMessage("Initionalize");
    }

    public void SetBonusGameResult()
    {
        this.m_Stage1.SetActive(false);
        this.m_Stage2.SetActive(false);
        this.m_Result.SetActive(true);
        this.m_Result.SendMessage("StartResult");
        SlotGameManager.Instance.SetSpinBtn(true);
    }

    public void ShareFBToggle()
    {
        this.isShareFB = !this.isShareFB;
    }

    private void OnFBResultShareComplete(string result)
    {
        AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.share_post_total, AppsFlyerEventCode.share_post_bonusgame);
    }

    public void SetBackToGame()
    {
        if (this.isShareFB && GlobalVariables.hasPermissionFB_publish_actions)
        {
            DBManager.Instance.GetSharepostInfo<SharePostInfoPacket>(delegate(SharePostInfoPacket packet)
            {
                FBSharePost.Instance.Feed(FBFeed.slots_bonusgame, packet.link, packet.url, new Action<string>(this.OnFBResultShareComplete), packet.bonus_coins, packet.param, GlobalVariables.SlotStageID);
            }, 3);
        }
        SoundManager.Stop();
        SoundManager.PlayCappedSFX("Slot_Bonus_Game_Collect_Button", "BonusGame", float.MaxValue, float.MaxValue);
        this.mCamera.SetActive(true);
        // Only when the main game's stage number is 6 is this start object, found by its fixed
        // path, hidden before returning.
        if (SlotGameManager.Instance.mNowStageNum == 6)
        {
            GameObject.Find("03.BonusGame/BonusGame11111/BonusGameStart").SetActive(false);
        }
        this.MainGameLoad();
        // Destroying the parent also removes this controller and every screen object under it, so
        // this must be the last step.
        UnityEngine.Object.Destroy(this.transform.parent.gameObject);
    }

    private void MainGameLoad()
    {
        SlotGameManager.Instance.gameObject.SendMessage("StartMainGame");
    }
}
