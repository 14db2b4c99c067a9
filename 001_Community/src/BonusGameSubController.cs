/*
 * Does the same rule, play and result screen switching as BonusGameController, but without the
 * data loading, sharing or teardown. It keeps its own static play data, so BonusGameResult, which
 * reads BonusGameController.m_BonusData, does not see data stored here. Leaving the bonus game
 * only sets mbTwoToOne on the main fade object. What the fade object does with that flag is up to
 * MainFadeInOut.
 */
using System;
using UnityEngine;

public class BonusGameSubController : MonoBehaviour
{
    public enum BonusGameState
    {
        None,
        GameRule,
        Play,
        Result,
    }

    public int ibonusGameID;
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
    /// This is separate from BonusGameController.m_BonusData. It is only filled by this class's
    /// SetBonusGamePlay.
    /// </summary>
    public static MiniGamePlayEntity m_BonusData;
    [NonSerialized]
    public int m_PlayCount = 5;

    public static BonusGameSubController Instance = null;
    private void Awake()
    {
        Instance = this;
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

    public void SetBonusGameRule()
    {
        this.m_BonusGameRoot.SetActive(true);
        this.m_GameRule.SetActive(true);
        this.m_Stage1.SetActive(false);
        this.m_Result.SetActive(false);
    }

    public void SetBonusGamePlay(MiniGamePlayEntity data)
    {
        // The data is stored before stage 1 is turned on and sent "Initionalize", so that handler
        // can already read it.
        m_BonusData = data;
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
        // Like the main controller, the result screen also turns the slot game's spin button back
        // on.
        SlotGameManager.Instance.SetSpinBtn(true);
    }

    public void SetBackToGame()
    {
        SlotGameManager.Instance.m_MainFadeInOut.GetComponent<MainFadeInOut>().mbTwoToOne = true;
    }
}
