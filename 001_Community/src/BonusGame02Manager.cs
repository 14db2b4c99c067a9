/*
 * Runs the second bonus game as a digit-roll slot: it loads the server result, previews the
 * largest possible prize, then reveals the amount won one digit at a time. OnConnect gets either a
 * pending result or a new play, or uses retryPacket after a paid retry. It fills the score table
 * and bet, then calls OnInit, whose base schedules OnGameStart after the intro animation.
 * OnGameStart runs Init and enables the start button; clickStartBtn splits ResultScore into digits
 * and chains StartScoreSet2 coroutines. After the last digit, waitResult fills the result labels
 * and ScoreLabelResultEffect blinks the number ten times before OnResult shows the result panel.
 */
using UnityEngine;
using System.Collections;

public class BonusGame02Manager : BonusGameBase
{
    [SerializeField]
    protected GameObject btn_Start;

    [SerializeField]
    protected GameObject lever;

    [SerializeField]
    protected UILabel labelBonus;

    [SerializeField]
    protected UILabel labelLineBet;

    /// <summary>
    /// GameStep[0] is the play panel: OnGameStart shows and animates it, clickStartBtn stops its
    /// animation and OnResult hides it.
    /// </summary>
    [SerializeField]
    protected GameObject[] GameStep;

    /// <summary>
    /// Indices 0 and 1 are shown while waiting for the start press, 2 while digits roll and 3 once
    /// every digit is set, so the array needs at least four entries.
    /// </summary>
    [SerializeField]
    protected GameObject[] spriteTitle;

    [SerializeField]
    protected GameObject light;

	[SerializeField]
    protected GameObject spriteYouWin;

    /// <summary>
    /// Three comma objects that OnCommaLabel switches on by digit count, the first one for four or
    /// more digits.
    /// </summary>
    [SerializeField]
    protected GameObject[] labelComma;

    /// <summary>
    /// One label per decimal place, ordered from the ones digit upward, so index 0 shows the
    /// rightmost digit.
    /// </summary>
    [SerializeField]
    private UILabel[] numbTextLabel;

    /// <summary>
    /// Per-outcome scores copied from minigame_info. After MaximumScoreSet sorts them, the last
    /// entry is the largest, and slots past the received count stay 0.
    /// </summary>
    private int[] scoreData = new int[20];

    private int resultIdx;

    private bool isLoadBonusGameEnd;

    /// <summary>
    /// Score of the won outcome; the server value replaces it before waitResult displays it.
    /// </summary>
    private int miniGameScore = 4300;

    /// <summary>
    /// Bet times the largest score, shown on the digit labels as a preview before the roll.
    /// </summary>
    private long totalscore;
    /// <summary>
    /// earnedMoney as a whole number; these are the digits the roll reveals.
    /// </summary>
    private long ResultScore;
    private int scoreLength;
    /// <summary>
    /// Digit characters of ResultScore stored right to left, filled in StartSet2 and read as each
    /// digit stops.
    /// </summary>
    private string[] saveIdx;
    /// <summary>
    /// Index of the digit currently rolling, which is also the count of digits already fixed.
    /// </summary>
    private int cnt;
    /// <summary>
    /// Flickers done for the current digit; reset to 0 after each digit.
    /// </summary>
    private int checkRandLabelCnt;
    /// <summary>
    /// Blinks done by ScoreLabelResultEffect; the tenth triggers OnResult.
    /// </summary>
    private int labelOnOffCnt;


    /// <summary>
    /// Resets the roll and blink counters and derives ResultScore from earnedMoney, so earnedMoney
    /// must be set before OnGameStart runs. For 12345, scoreLength is 5 and saveIdx gets five
    /// slots.
    /// </summary>
    private void Init()
    {
        cnt = 0;
        labelOnOffCnt = 0;
        ResultScore = long.Parse(earnedMoney.ToString());
        scoreLength = ResultScore.ToString().Length;
        saveIdx = new string[scoreLength];
        labelBonus.text = string.Empty;            
        Debug.Log("### ResultScore :: " + ResultScore + ", earnedMoney :: " + earnedMoney + ", scoreLength :: " + scoreLength);
        spriteTitle[0].SetActive(false);
        spriteTitle[1].SetActive(false);
        light.SetActive(false);
    }

    /// <summary>
    /// Sorts scoreData and shows bet times its largest entry on the digit labels. curBetMoney must
    /// be set first.
    /// </summary>
    private void MaximumScoreSet()
    {
        // For each i, swapping whenever scoreData[i] is smaller than scoreData[j] across the whole
        // array leaves it in ascending order, so the largest value ends last. For example, {5,9,2}
        // ends as {2,5,9}.
        for (int i = 0; i < scoreData.Length; i++)
        {
            int temp = 0;
            for (int j = 0; j < scoreData.Length; j++)
            {
                if (i != j) if (scoreData[i] < scoreData[j])
                    {
                        temp = scoreData[i];
                        scoreData[i] = scoreData[j];
                        scoreData[j] = temp;
                    }
            }
        }

        long maximumScore = scoreData[scoreData.Length - 1];
        totalscore = long.Parse(curBetMoney.ToString()) * maximumScore;

        long[] indexData = new long[11];
        string totalscoreTemp = totalscore.ToString();
        int cnt = totalscoreTemp.Length;

        // The local cnt here is the digit count, not the field. With totalscore 12345, cnt is 5:
        // labels 0 to 4 get 5,4,3,2,1, higher labels are blanked and OnCommaLabel(5) shows one
        // comma.
        for (int i = 0; i < numbTextLabel.Length; i++)
        {
            if (i < cnt)
            {
                Debug.Log("### score [" + i + "] :: " + totalscoreTemp[cnt - (i + 1)].ToString() + ", " + totalscore.ToString().Length);
                numbTextLabel[i].text = totalscoreTemp[cnt - (i + 1)].ToString();
            }
            else
            {
                numbTextLabel[i].text = string.Empty;
            }
        }

        OnCommaLabel(cnt);
        Debug.Log("### biggest score :: " + scoreData[scoreData.Length - 1]);
    }

    /// <summary>
    /// Picks where the result comes from. Without retryPacket it asks for bonus game info. A
    /// before_minigame entry means a play already happened, so its last content and stored bet are
    /// used; otherwise a new play is requested. Every path sets earnedMoney before OnInit, because
    /// Init in OnGameStart reads it.
    /// </summary>
    public override void OnConnect()
    {
		SoundManager.PlayCappedSFX("Slot_Bonus_Game_ShowMeTheMoney_Intro", "BonusStage");
        // Stays disabled until OnGameStart, so the roll cannot begin before ResultScore exists.
        btn_Start.GetComponent<UIButton>().isEnabled = false;
        base.OnConnect();
        // gameid goes into every server request below and selects this game's music in the base
        // OnGameStart.
        gameid = 2;
        if (retryPacket == null)
        {
            DBManager.Instance.GetBonusGameInfo<MinigameInfo>((p) =>
            {
                for (int i = 0; i < p.minigame_info.Length; i++)
                {
                    scoreData[i] = p.minigame_info[i].score;
                }
                if (p.before_minigame != null && p.before_minigame.contents.Length > 0)
                {
                    // Result ids are 1-based; resultIdx keeps them 0-based.
                    resultIdx = p.before_minigame.contents[p.before_minigame.contents.Length - 1].result.id - 1;
                    miniGameScore = p.before_minigame.contents[p.before_minigame.contents.Length - 1].result.score;
                    earnedMoney = p.before_minigame.contents[p.before_minigame.contents.Length - 1].earned_money;
                    curBetMoney = p.before_minigame.bet_money;
                    curBetLine = p.before_minigame.bet_lines;
                    isLoadBonusGameEnd = true;
                    OnInit();
                    MaximumScoreSet();
                }
                else
                {
                    DBManager.Instance.GetMiniGamePlay<SpinResultPacket>((packet) =>
                    {
                        // A reply whose seq differs from the current sequence number is ignored. A
                        // matching reply advances the counter, so the next request carries the
                        // next number.
                        if (GlobalVariables.sequenceNum != packet.seq)
                        {
                            return;
                        }
                        GlobalVariables.sequenceNum++;
                        resultIdx = packet.minigame.id - 1;
                        miniGameScore = packet.minigame.score;
                        earnedMoney = packet.earned_money;
                        curBetMoney = SlotGameController.curBetMoney;
                        curBetLine = SlotGameController.curLineNum;
                        OnInit();
                        MaximumScoreSet();
                    },
                    gameid, GlobalVariables.sequenceNum
                    );
                }

            },
            gameid);
        }
        else
        {
            // After a paid retry, the score table comes from retryPacket and the bet from the slot
            // controller. MaximumScoreSet can run at once because it needs only those; the play
            // result arrives later.
            for (int i = 0; i < retryPacket.minigame_info.Length; i++)
            {
                scoreData[i] = retryPacket.minigame_info[i].score;
            }

            curBetLine = SlotGameController.curLineNum;
            curBetMoney = SlotGameController.curBetMoney;

            MaximumScoreSet();

            DBManager.Instance.GetMiniGamePlay<SpinResultPacket>((packet) =>
            {
                if (GlobalVariables.sequenceNum != packet.seq)
                {
                    return;
                }
                GlobalVariables.sequenceNum++;
                resultIdx = packet.minigame.id - 1;
                miniGameScore = packet.minigame.score;
                earnedMoney = packet.earned_money;
                OnInit();
            },
            gameid, GlobalVariables.sequenceNum
                     );
        }
    }
    /// <summary>
    /// The base call schedules OnGameStart after the intro clip, and meanwhile the waiting titles
    /// and light are shown.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();
        light.SetActive(true);
        spriteYouWin.SetActive(false);
        spriteTitle[0].SetActive(true);
        spriteTitle[1].SetActive(true);
        spriteTitle[2].SetActive(false);
        spriteTitle[3].SetActive(false);
    }


    /// <summary>
    /// Init runs here, once earnedMoney is known, and only then does the start button become
    /// usable.
    /// </summary>
    public override void OnGameStart()
    {
		SoundManager.PlayCappedSFX("Slot_Bonus_Game_ShowMeTheMoney_PowerOn", "BonusStage");
        base.OnGameStart();
        GameObj.GetComponent<Animation>().Play();
        btn_Start.GetComponent<UIButton>().isEnabled = true;
        labelLineBet.text = curBetMoney.ToString();
        Init();
        GameStep[0].SetActive(true);
		GameStep[0].GetComponent<Animation>().Play ();
    }

    public override void OnResult()
    {
        base.OnResult();
		SoundManager.PlayCappedSFX("Slot_Bonus_Game_ShowMeTheMoney_WIN", "BonusStage");
        GameStep[0].SetActive(false);
    }

    public override void OnRestart(BonusGamePrize packet)
    {
        base.OnRestart(packet);
    }

    /// <summary>
    /// The button is disabled so one press starts one roll chain. Commas are hidden because the
    /// roll brings them back as digits appear.
    /// </summary>
    public void clickStartBtn()
    {
		SoundManager.PlayCappedSFX("Slot_Bonus_Game_ShowMeTheMoney_Button_Click", "BonusStage");
        GameStep[0].GetComponent<Animation>().Stop();
        spriteTitle[0].SetActive(false);
        spriteTitle[1].SetActive(false);
        light.SetActive(false);
        lever.gameObject.GetComponent<Animation>().Play();
        btn_Start.GetComponent<UIButton>().isEnabled = false;
        OnCommaLabel(0);
        StartSet2();
    }

    /// <summary>
    /// Clears the preview digits and stores ResultScore's digits right to left in saveIdx to match
    /// the label order; with 12345, saveIdx becomes 5,4,3,2,1.
    /// </summary>
    private void StartSet2()
    {
        long tmpEarnedMoney = ResultScore;


        for (int i = 0; i < numbTextLabel.Length; i++)
        {
            numbTextLabel[i].text = string.Empty;
        }

        string temp = ResultScore.ToString();

        for (int i = 0; i < numbTextLabel.Length; i++)
        {
            if (i < scoreLength)
            {                
                saveIdx[i] = temp[scoreLength - (i + 1)].ToString();
            }
        }

        spriteTitle[2].SetActive(true);
        StartCoroutine(StartScoreSet2());
    }

    /// <summary>
    /// Rolls one digit per call and then starts itself again for the next, so cnt runs from 0 up to
    /// scoreLength. Each digit flickers through 25 random values before saveIdx[cnt] is written.
    /// </summary>
    IEnumerator StartScoreSet2()
    {

        // Every digit is set, so it switches to the finished titles and hands over to waitResult.
        if (cnt >= scoreLength)
        {
            spriteTitle[2].SetActive(false);
            spriteTitle[3].SetActive(true);
			spriteYouWin.SetActive(true);
            StartCoroutine(waitResult());
            yield break;
        }

        // Commas are shown for cnt + 1 digits so they appear as the number grows.
        OnCommaLabel(cnt + 1);
        float ftime = 0.05f;
        while (checkRandLabelCnt < 25)
        {

			SoundManager.PlayCappedSFX("Slot_Bonus_Game_ShowMeTheMoney_Reel_Spin", "BonusStage");
            numbTextLabel[cnt].text = Random.Range(0, 9).ToString();

            // The three highest places roll slower. With scoreLength 5, cnt 2, 3 and 4 wait 0.09,
            // 0.11 and 0.13 seconds per flicker.
            if (cnt >= scoreLength - 3)
            {
                yield return new WaitForSeconds(0.05f + 0.02f * cnt);
                ftime += 0.2f;
            }
            else
            {
                yield return new WaitForSeconds(0.05f);
                ftime += 0.05f;
            }

            checkRandLabelCnt++;
        }
        numbTextLabel[cnt].text = saveIdx[cnt];
        cnt++;
        checkRandLabelCnt = 0;
        yield return new WaitForSeconds(0.1f);

        StartCoroutine(StartScoreSet2());
    }
    /// <summary>
    /// Turns the digits and commas off and back on, a quarter second each, and restarts itself
    /// until labelOnOffCnt reaches 10. It then waits 1.5 seconds and calls OnResult; Init resets
    /// the count.
    /// </summary>
    private IEnumerator ScoreLabelResultEffect()
    {
        labelOnOffCnt++;

        for (int i = 0; i < numbTextLabel.Length; i++)
        {
            numbTextLabel[i].gameObject.SetActive(false);
        }

        labelComma[0].SetActive(false);
        labelComma[1].SetActive(false);
        labelComma[2].SetActive(false);

        yield return new WaitForSeconds(0.25f);

        for (int i = 0; i < numbTextLabel.Length; i++)
        {
            numbTextLabel[i].gameObject.SetActive(true);
        }

        OnCommaLabel(scoreLength);

        yield return new WaitForSeconds(0.25f);

        if (labelOnOffCnt == 10)
        {
            yield return new WaitForSeconds(1.5f);
            OnResult();
        }
        else
        {
            StartCoroutine(ScoreLabelResultEffect());
        }
    }

    /// <summary>
    /// Fills the shared result labels with grouped numbers, then starts the blinking after 2.5
    /// seconds.
    /// </summary>
    private IEnumerator waitResult()
    {
		SoundManager.PlayCappedSFX("Bonus_Common_End", "BonusStage");
		spriteYouWin.SetActive(true);

		spriteTitle[3].SetActive(true);
		spriteTitle[2].SetActive(false);

		money_label.text = earnedMoney.ToString ("N0");
		score_label.text = miniGameScore.ToString ("N0");
		lineBet_label.text = curBetMoney.ToString ("N0");
		labelBonus.text = miniGameScore.ToString();

        yield return new WaitForSeconds(2.5f);
        StartCoroutine(ScoreLabelResultEffect());
    }
    /// <summary>
    /// index is a digit count: under 4 shows no commas, 4 to 6 shows one, 7 to 9 shows two, and 10
    /// or more shows three. For 1234567, with 7 digits, two commas show.
    /// </summary>
    private void OnCommaLabel(int index)
    {
        if (index < 4)
        {
            labelComma[0].SetActive(false);
            labelComma[1].SetActive(false);
            labelComma[2].SetActive(false);
        }
        else if (index >= 4 && index < 7)
        {
            labelComma[0].SetActive(true);
            labelComma[1].SetActive(false);
            labelComma[2].SetActive(false);
        }
        else if (index >= 7 && index < 10)
        {
            labelComma[0].SetActive(true);
            labelComma[1].SetActive(true);
            labelComma[2].SetActive(false);
        }
        else
        {
            labelComma[0].SetActive(true);
            labelComma[1].SetActive(true);
            labelComma[2].SetActive(true);
        }
    }


    public override void ToggleShareBtn()
    {
        base.ToggleShareBtn();
    }

    public override void SetBackToGame()
    {
        base.SetBackToGame();
    }
}
