/*
 * Fills in the bonus result screen from the play data stored in BonusGameController.m_BonusData.
 * The controller sends "StartResult", which clears the running total and raises a flag. The next
 * Update then calls SetResult2Data once and overwrites the line-bet label with the slot manager's
 * bet point. The collect and share buttons play a collect sound picked by the loaded scene's name
 * and then return to the slot game through the controller's SetBackToGame.
 */
using UnityEngine;

public class BonusGameResult : MonoBehaviour
{
    public GameObject m_TotalWinScore;
    public UILabel m_BonusWinLabel;
    public UILabel m_LineBetLabel;
    public UILabel m_TotalBetLabel;
    private double m_BonusWinScore;
    [SerializeField]
    private UIButton btnResultShare;
    /// <summary>
    /// This starts true, so the first Update after the object is enabled fills the labels even
    /// before StartResult arrives; m_BonusData must already be set by then.
    /// </summary>
    private bool m_SetScore = true;
    private bool isShareFB = true;

    private void StartResult()
    {
        // The total must be reset because both result fills add to m_BonusWinScore; without this,
        // showing the screen a second time would include the previous run's sum.
        this.m_BonusWinScore = 0;
        this.m_SetScore = true;
    }

    private void Update()
    {
        if (this.m_SetScore)
        {
            this.SetResult2Data();
            this.m_SetScore = false;
            // This runs after SetResult2Data and replaces the comma-formatted BetMoney text with
            // m_BetPoint's default ToString form.
            this.m_LineBetLabel.text = SlotGameManager.Instance.m_BetPoint.ToString();
        }
    }

    private void OnDisable()
    {
        // Re-enabling the share button on disable means the next time the screen is shown, the
        // button starts out clickable even if a share was still pending.
        this.btnResultShare.isEnabled = true;
    }

    /// <summary>
    /// This adds up every score of the first stage only. For example, stages with Scores [100, 50]
    /// and [200] give 150, whereas SetResult2Data gives 300.
    /// </summary>
    private void SetResult1Data()
    {
        MiniGamePlayEntity bonusData = BonusGameController.m_BonusData;
        var stageData = bonusData.ListStage;
        StageEntity stageEntity = stageData[0];
        var m_StageData = stageEntity.Scores;
        for (int i = 0; i < m_StageData.Count; i++)
        {
            this.m_BonusWinScore += m_StageData[i];
        }
        double totalWinScore = 0;
        totalWinScore = BonusGameController.m_BonusData.EarnedMoney;
        // The (int) cast drops any fraction before comma formatting, so 1234.9 is shown from 1234.
        this.m_BonusWinLabel.text = Slot_Utils.Instance.ChangeAddComma((int)this.m_BonusWinScore);
        this.m_LineBetLabel.text = Slot_Utils.Instance.ChangeAddComma((int)BonusGameController.m_BonusData.BetMoney);
        this.m_TotalBetLabel.text = Slot_Utils.Instance.ChangeAddComma((int)BonusGameController.m_BonusData.EarnedMoney);
        this.m_TotalWinScore.GetComponent<NewDigitalNumber>().InitNumber(totalWinScore);
    }

    private void SetResult2Data()
    {
        MiniGamePlayEntity bonusData = BonusGameController.m_BonusData;
        var stageData = bonusData.ListStage;
        // This takes the first score of each stage. An empty ListStage leaves the total at 0, but
        // a stage with an empty Scores list throws on index 0.
        for (int i = 0; i < stageData.Count; i++)
        {
            StageEntity stageEntity = stageData[i];
            var m_StageData = stageEntity.Scores;
            this.m_BonusWinScore += m_StageData[0];
        }
        this.m_BonusWinLabel.text = Slot_Utils.Instance.ChangeAddComma((int)this.m_BonusWinScore);
        this.m_LineBetLabel.text = Slot_Utils.Instance.ChangeAddComma((int)BonusGameController.m_BonusData.BetMoney);
        // m_TotalBetLabel is given EarnedMoney, the same value the digit counter below starts
        // from.
        this.m_TotalBetLabel.text = Slot_Utils.Instance.ChangeAddComma((int)BonusGameController.m_BonusData.EarnedMoney);
        double totalWinScore = BonusGameController.m_BonusData.EarnedMoney;
        this.m_TotalWinScore.GetComponent<NewDigitalNumber>().InitNumber(BonusGameController.m_BonusData.EarnedMoney);
    }

    public void TouchEvent_BackToGame()
    {
        // The collect sound is chosen by the loaded scene's name; any scene other than BonusGame01
        // to BonusGame09 plays none here.
        if (Application.loadedLevelName == "BonusGame01")
            SoundManager.PlayCappedSFX("Slot_Bouns_Game_Stage_1_Collect_Button", "BonusStage", float.MaxValue, float.MaxValue);
        else if (Application.loadedLevelName == "BonusGame02")
            SoundManager.PlayCappedSFX("Slot_Bouns_Game_Stage_2_Collect_Button", "BonusStage", float.MaxValue, float.MaxValue);
        else if (Application.loadedLevelName == "BonusGame03")
            SoundManager.PlayCappedSFX("Slot_Bouns_Game_Stage_3_Collect_Button", "BonusStage", float.MaxValue, float.MaxValue);
        else if (Application.loadedLevelName == "BonusGame04")
            SoundManager.PlayCappedSFX("Slot_Bouns_Game_Stage_4_Collect_Button", "BonusStage", float.MaxValue, float.MaxValue);
        else if (Application.loadedLevelName == "BonusGame05")
            SoundManager.PlayCappedSFX("Slot_Bouns_Game_Stage_5_Collect_Button", "BonusStage", float.MaxValue, float.MaxValue);
        else if (Application.loadedLevelName == "BonusGame06")
            SoundManager.PlayCappedSFX("Slot_Bouns_Game_Stage_6_Collect_Button", "BonusStage", float.MaxValue, float.MaxValue);
        else if (Application.loadedLevelName == "BonusGame07")
            SoundManager.PlayCappedSFX("Slot_Bouns_Game_Stage_7_Collect_Button", "BonusStage", float.MaxValue, float.MaxValue);
        else if (Application.loadedLevelName == "BonusGame08")
            SoundManager.PlayCappedSFX("Slot_Bouns_Game_Stage_8_Collect_Button", "BonusStage", float.MaxValue, float.MaxValue);
        else if (Application.loadedLevelName == "BonusGame09")
            SoundManager.PlayCappedSFX("Slot_Bouns_Game_Stage_9_Collect_Button", "BonusStage", float.MaxValue, float.MaxValue);
        BonusGameController.Instance.SetBackToGame();
    }

    public void TouchEvent_ResultShare()
    {
        // If the player is not logged in or the toggle is off, this goes straight back to the game
        // without requesting share info.
        if (!Facebook.Unity.FB.IsLoggedIn || !this.isShareFB)
        {
            this.TouchEvent_BackToGame();
        }
        else
        {
            // The button stays locked until OnFBResultShareComplete or OnDisable turns it back on.
            // The share request runs on its own, and TouchEvent_BackToGame is called without
            // waiting for it.
            this.btnResultShare.isEnabled = false;
            DBManager.Instance.GetSharepostInfo<SharePostInfoPacket>((packet) =>
            {
                FBSharePost.Instance.Feed(FBFeed.slots_bonusgame, packet.link, packet.url, OnFBResultShareComplete, packet.bonus_coins, packet.param, GlobalVariables.SlotStageID);
            }, 3);
            // SetBackToGame then checks the controller's own share toggle and permission flag,
            // which are separate from this class's isShareFB.
            this.TouchEvent_BackToGame();
        }
    }

    public void ShareFBToggle()
    {
        this.isShareFB = !this.isShareFB;
    }

    private void OnFBResultShareComplete(string result)
    {
        this.btnResultShare.isEnabled = true;
    }
}
