/*
 * Holds a mini-game server result parsed from JSON text. Parse reads the "minigame" object and
 * fills the stages, earned money, calc type, jackpot flag and money, and standard score list; each
 * key is optional. Each stage becomes a StageEntity with a win flag and score and hit lists.
 * Values pass through ToString and a Parse call, so numbers and numeric strings both work but
 * anything else throws.
 */
using System.Collections;
using System.Collections.Generic;

public class MiniGamePlayEntity
{
    private const string MINI_GAME = "minigame";
    private const string STAGES = "stages";
    private const string WIN = "win";
    private const string SCORE = "score";
    private const string HIT = "hit";
    private const string EARNED_MONEY = "earned_money";
    private const string JACKPOT_CHECK = "is_jackpot";
    private const string JACKPOT_MONEY = "jackpot_money";
    private const string CALC_TYPE = "calc_type";
    private const string STANDARD_SCORE_LIST = "standard_score_list";

    /// <summary>
    /// Set by the constructor or setWebText; Parse must not run before one of them.
    /// </summary>
    private string webText;
    private double earnedMoney;
    /// <summary>
    /// Not read from the JSON; BonusGame1Manager sets it through BetMoney.
    /// </summary>
    private double betMoney;
    private bool isJackpot;
    private double jackpotMoney;
    private List<StageEntity> listStage = new List<StageEntity>();
    private string calcType = string.Empty;
    private List<int> listStandardScore = new List<int>();

    public MiniGamePlayEntity()
    {
    }

    public MiniGamePlayEntity(string webText)
    {
        this.webText = webText;
    }

    public List<StageEntity> ListStage
    {
        get { return listStage; }
        set { listStage = value; }
    }

    public double EarnedMoney
    {
        get { return earnedMoney; }
        set { earnedMoney = value; }
    }

    public string CalcType
    {
        get { return calcType; }
        set { calcType = value; }
    }
    public List<int> ListStandardScore
    {
        get { return listStandardScore; }
        set { listStandardScore = value; }
    }

    public double BetMoney
    {
        get { return betMoney; }
        set { betMoney = value; }
    }
    public bool IsJackpot
    {
        get { return isJackpot; }
        set { isJackpot = value; }
    }

    public void setWebText(string webText)
    {
        this.webText = webText;
    }

    public void Parse()
    {
        // The root must be a JSON object; this cast and those below throw InvalidCastException if
        // the shape differs.
        System.Collections.Generic.Dictionary<string, object> parsedData = (System.Collections.Generic.Dictionary<string, object>)fastJSON.JSON.Instance.Parse(webText);

        // Without a minigame key, every field keeps its default.
        if (parsedData.ContainsKey(MINI_GAME))
        {
            Dictionary<string, object> miniGameData = (Dictionary<string, object>)parsedData[MINI_GAME];
            if (miniGameData.ContainsKey(STAGES))
            {
                // Replaces the stage list, unlike the score list below, which is appended to.
                listStage = ParseStageData((ArrayList)miniGameData[STAGES]);
            }
            if (miniGameData.ContainsKey(EARNED_MONEY))
            {
                earnedMoney = double.Parse(miniGameData[EARNED_MONEY].ToString());
            }
            if (miniGameData.ContainsKey(CALC_TYPE))
            {
                calcType = miniGameData[CALC_TYPE].ToString();
            }

            if (miniGameData.ContainsKey(JACKPOT_CHECK))
            {
                isJackpot = bool.Parse(miniGameData[JACKPOT_CHECK].ToString());
            }

            if (miniGameData.ContainsKey(JACKPOT_MONEY))
            {
                jackpotMoney = double.Parse(miniGameData[JACKPOT_MONEY].ToString());
            }

            if (miniGameData.ContainsKey(STANDARD_SCORE_LIST))
            {
                // Appends, so parsing twice on one instance repeats the entries.
                foreach (var standardScore in (ArrayList)miniGameData[STANDARD_SCORE_LIST])
                {
                    // NumberStyles.Float lets values such as "100.0" or "1E2" parse as integers; a
                    // nonzero fraction throws.
                    listStandardScore.Add(int.Parse(standardScore.ToString(), System.Globalization.NumberStyles.Float));
                }
            }
        }
    }

    /// <summary>
    /// Each array element must be an object. A missing win, score or hit key leaves false or an
    /// empty list. BonusGame1 reads only the first score of the first stage.
    /// </summary>
    private List<StageEntity> ParseStageData(ArrayList strMiniGameStages)
    {
        List<StageEntity> stageEntityList = new List<StageEntity>();
        foreach (var miniGameStage in strMiniGameStages)
        {
            var stage = new StageEntity();
            Dictionary<string, object> stageData = (Dictionary<string, object>)miniGameStage;

            if (stageData.ContainsKey(WIN))
            {
                stage.Win = bool.Parse(stageData[WIN].ToString());
            }
            if (stageData.ContainsKey(SCORE))
            {
                ArrayList scoreArray = (ArrayList)stageData[SCORE];
                foreach (var score in scoreArray)
                {
                    stage.AddScore(double.Parse(score.ToString()));
                }
            }
            if (stageData.ContainsKey(HIT))
            {
                ArrayList hitArray = (ArrayList)stageData[HIT];
                foreach (var hit in hitArray)
                {
                    stage.AddHit(bool.Parse(hit.ToString()));
                }
            }

            stageEntityList.Add(stage);
        }
        return stageEntityList;
    }
}

/// <summary>
/// One stage of the result, whose score and hit lists are filled in JSON order by ParseStageData.
/// </summary>
public class StageEntity
{
    private bool win;
    private List<double> scores = new List<double>();
    private List<bool> hits = new List<bool>();

    public StageEntity()
    {
    }

    public bool Win
    {
        get { return win; }
        set { win = value; }
    }

    public List<double> Scores
    {
        get { return scores; }
        set { scores = value; }
    }

    public void AddScore(double score)
    {
        scores.Add(score);
    }

    public List<bool> Hits
    {
        get { return hits; }
        set { hits = value; }
    }

    public void AddHit(bool hit)
    {
        hits.Add(hit);
    }
}
