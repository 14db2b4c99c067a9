/*
 * Holds the parsed bonus play data and moves the bonus game from loading to rule screen to play to
 * result. Its message-named methods are called through SendMessage: RecvBonusGamePlay parses the
 * server text, picks background music and unlocks the start button. GameStart then records the bet
 * and shows the rule screen. TouchEvent_Start locks the button and hands the entity to the
 * controller's play screen, and GameResult switches to the result screen and silences the music.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BonusGameManager : MonoBehaviour
{
    private BonusGameController.BonusGameState m_State;
    private MiniGamePlayEntity playEntity;
    [System.NonSerialized]
    public double m_JackpotMoney = 0;
    [System.NonSerialized]
    public double m_EarnedMoney = 0;
    private bool isClick;

    private void RecvBonusGamePlay(string webText)
    {
        // The entity built here is the same object later handed to SetBonusGamePlay, so the bet
        // written in GameStart reaches the result screen.
        this.playEntity = new MiniGamePlayEntity(webText);
        this.playEntity.Parse();
        this.m_EarnedMoney = this.playEntity.EarnedMoney;
        // The first matching scene object picks the track. If none of these objects exists, the
        // music is left unchanged.
        if (GameObject.Find("BonusGame01") != null)
        {
            SoundManager.PlayConnection("BonusGameBGM01");
        }
        else if (GameObject.Find("MiniGamePage4") != null)
        {
            SoundManager.PlayConnection("BonusGameBGM02");
        }
        else if (GameObject.Find("BonusGame03") != null)
        {
            SoundManager.PlayConnection("BonusGameBGM03");
        }
        else if (GameObject.Find("BonusGame04") != null)
        {
            SoundManager.PlayConnection("BonusGameBGM04");
        }
        else if (GameObject.Find("BonusGame05") != null)
        {
            SoundManager.PlayConnection("BonusGameBGM05");
        }
        else if (GameObject.Find("BonusGame06") != null)
        {
            SoundManager.PlayConnection("BonusGameBGM06");
        }
        else if (GameObject.Find("BonusGame07") != null)
        {
            SoundManager.PlayConnection("BonusGameBGM07");
        }
        else if (GameObject.Find("BonusGame08") != null)
        {
            SoundManager.PlayConnection("BonusGameBGM08");
        }
        else if (GameObject.Find("BonusGame09") != null)
        {
            SoundManager.PlayConnection("BonusGameBGM09");
        }
        else if (GameObject.Find("BonusGame10") != null)
        {
            SoundManager.PlayConnection("BonusGameBGM10");
        }
        BriredorDebug.Log("RecvBonusGamePlay > " + webText);
        // This unlocks the start button that BonusGameController.Start locked, now that playEntity
        // is ready.
        BonusGameController.Instance.m_GameRule.transform.GetChild(0).GetComponent<UIButton>().isEnabled = true;
    }

    public void GameStart(double bet)
    {
        BriredorDebug.Log("Bonus GameStart >>  " + bet);
        // This relies on RecvBonusGamePlay having run first; otherwise playEntity is still null.
        this.playEntity.BetMoney = bet;
        BonusGameController.Instance.SetBonusGameRule();
    }

    private void GamePlay()
    {
        BriredorDebug.Log("Bonus GamePlay ~~~~~~~  ");
        this.m_State = BonusGameController.BonusGameState.Play;
        BonusGameController.Instance.SetBonusGamePlay(this.playEntity);
    }

    private void GameResult()
    {
        BriredorDebug.Log("Bonus GameResult ~~~~~~~  ");
        this.m_State = BonusGameController.BonusGameState.Result;
        BonusGameController.Instance.SetBonusGameResult();
        // The music stops right after the result screen is switched on.
        SoundManager.StopMusicImmediately();
    }

    private IEnumerator BonusGameEffect()
    {
        BriredorDebug.Log("ShowBonusEffect");
        // There is a fixed two-second pause before the slot manager shows the bonus scene.
        yield return new WaitForSeconds(2f);
        SlotGameManager.Instance.ShowBonusGameScene();
    }

    public void TouchEvent_Start()
    {
        // Locking the button at once stops a second tap from calling GamePlay again and resending
        // "Initionalize" to stage 1.
        BonusGameController.Instance.m_GameRule.transform.GetChild(0).GetComponent<UIButton>().isEnabled = false;
        this.isClick = true;
        SoundManager.PlayCappedSFX("Slot_Bonus_Game_Confirm_Button", "BonusGame", float.MaxValue, float.MaxValue);
        this.GamePlay();
    }
}
