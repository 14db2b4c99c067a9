/*
 * Loads game configuration and display text from three SQLite databases stored as Resources text
 * assets, caches each table in a dictionary or list, and answers lookups from other game code
 * through the Instance reference. Awake opens the databases with ReadDB and then runs the table
 * readers, so every reader depends on the static database handles being set first. Most caches are
 * static and are filled only by the first instance to wake, while the social level table is a
 * per-instance field that each instance reads for itself. Minigame bonus scores are loaded on
 * demand by ReadBonusScore. Read failures are caught and logged, which leaves a table partly or
 * wholly empty, and getters that index a missing key then throw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Xml.Serialization;

public class SQLiteReader : MonoBehaviour
{

    /// <summary>
    /// Collects status and error text from ReadDB, and is reset at the start of each ReadDB call.
    /// </summary>
    private string log = string.Empty;

    /// <summary>
    /// Points at the most recently awakened instance and is cleared on quit.
    /// </summary>
    public static SQLiteReader Instance = null;

    /// <summary>
    /// Wake order of this instance; only index 0 loads the static tables.
    /// </summary>
    private int index = 0;
    /// <summary>
    /// Counts instances across the process, so only the first Awake sees index 0.
    /// </summary>
    private static int mInstCount = 0;

    //Database  
    private static SQLiteDB Systemdb = null;
    /// <summary>
    /// Handles set by ReadDB: Systemdb serves the numeric config tables, Textdb the text tables
    /// read from their USA column, and MiniGamedb the minigame score tables.
    /// </summary>
    private static SQLiteDB Textdb = null;
    private static SQLiteDB MiniGamedb = null;

    // BetCoinConfig  
    public struct sBetCoinConfigData
    {
        /// <summary>
        /// Max bet taken from the MaxBet column of LevelInfo_Data.
        /// </summary>
        public double nCoins;
    }
    /// <summary>
    /// Keyed by level ID as a double; int IDs convert implicitly on add and on lookup.
    /// </summary>
    static Dictionary<double, sBetCoinConfigData> mBetCoinConfigDataTable = null;
    /// <summary>
    /// Distinct max bets in level order, built by GetAbleBet.
    /// </summary>
    static List<double> AlignAbleBet = null;

    // SocialLevelInfo  
    public struct SocialLevelInfo
    {
        public string UserGrade;
        public double SocialExpInterval;
        public double SocialExp;
    }
    /// <summary>
    /// An instance field, unlike the other tables, so each instance fills its own copy.
    /// </summary>
    Dictionary<int, SocialLevelInfo> mSocialLevelInfo = null;


    // StageConfig  
    public struct sStageConfigData
    {
        public double nLimitPlayLevel;
        public double nLimitMinBetLevel;
        public double nLimitOfMinBet;
        public double nMaxLines;
    }
    static Dictionary<int, sStageConfigData> mStageConfigDataTable = null;

    // LevelInfo  
    public struct LEVELINFO
    {
        public double Exp;
        public double ExpInterval;
        public double LineMaxBet;
        public double LevelBonusCoins;
    }
    /// <summary>
    /// Keyed by level ID; the getters clamp to Count, so they assume the IDs run from 1 to Count.
    /// </summary>
    static Dictionary<int, LEVELINFO> LevelInfoDataTable = null;

    // GameEventText  
    static Dictionary<int, string> GameEventTextTable = null;

    // MissionName Text  
    static Dictionary<int, string> MissionNameTextTable = null;

    // NormalJackpot Data
    public struct NORMALJACKPOTINFO
    {
        public double Conditional_Coins;
        public double MaxSaving_Coins;
    }
    static Dictionary<int, NORMALJACKPOTINFO> NormalJackpotDataTable = null;

    // MainText  
    static Dictionary<int, string> MainTextTable = null;

    // ClassBenefits_Data
    public struct CLASS_BENEFITS_DATA
    {
        public string Benefits;
        public double Normal;
        public double Silver;
        public double Gold;
        public double Platinum;
        public double Vip;
    }
    static Dictionary<int, CLASS_BENEFITS_DATA> ClassBenefitsDataTable = null;


    // StageName Text  
    static Dictionary<int, string> StageNameTextTable = null;

    // Stage Text  
    static Dictionary<int, string> StageTextTable = null;

    // SharePostGifts_Data  
    public struct SHAREPOST_GIFTS_DATA
    {
        public double BonusCoin;
        public double SharePost_Num;
    }
    static Dictionary<int, SHAREPOST_GIFTS_DATA> SharePostGiftsData = null;

    // MiniGame Data
    static List<int> BonusScoreTable = null;
    /// <summary>
    /// Scratch lists; each reader assigns a fresh list before filling it, so lists already stored
    /// elsewhere are not changed.
    /// </summary>
    static List<int> ArrPickScoreTable = null;
    static List<int> FailScoreTable = null;

    /// <summary>
    /// Patterns for one pick table: ArrPickScore holds nPatternCnt lists, and list k holds the
    /// Pattern_(k+1) column.
    /// </summary>
    public struct MINIGAME_PICK_DATA
    {
        public int nPatternCnt;
        public int nValueType;
        public ArrayList ArrPickScore;
    }

    /// <summary>
    /// Filled by ReadBonusScore with four lists: indexes 0 to 2 from Plus_Contents_S3 to S5 and
    /// index 3 from Multiply_Contents.
    /// </summary>
    ArrayList ArrBonusScore = new ArrayList();
    ArrayList ArrPickScore;

    /// <summary>
    /// Static, and each ReadFailScore call appends to it; GetFailScore returns only the first list
    /// added.
    /// </summary>
    static ArrayList ArrFailScore = new ArrayList();

    /// <summary>
    /// The value-type map that the current ReadPickScore call is building.
    /// </summary>
    static Dictionary<int, MINIGAME_PICK_DATA> DIC_MINIGAME_PICK_DATA;
    /// <summary>
    /// Maps pick count (3 to 6) to value type (10, 20, 25) to pattern data.
    /// </summary>
    static Dictionary<int, Dictionary<int, MINIGAME_PICK_DATA>> MinigamePickList = null;

    /// <summary>
    /// Registers this object, loads the shared tables once, and keeps the object across scene
    /// loads.
    /// </summary>
    private void Awake()
    {
        Instance = this;

        // The index is assigned before the increment, so the first instance gets 0 and later ones
        // get 1, 2 and so on.
        index = mInstCount;
        mInstCount++;

        if (index == 0)
        {
            // Must run first, because every reader below queries the database handles it creates.
            ReadDB();
            ReadBetCoinConfigDataTable();

            ReadLevelInfoTable();
            ReadGameEventTextTable();
            ReadStageConfigDataTable();
            ReadNormalJackpotDataTable();
            ReadMainTextTable();
            ReadStageNameText();
            ReadStageTextTable();
            ReadGMissionNameTextTable();
            ReadSharePostGiftsData();
            ReadSocialLevelInfo();
            ReadDIC_MINIGAME_PICK_DATA();

            // ReadFailScore appends to a static list, so calling it only here puts this load's
            // list first.
            ReadFailScore();
        }

        // Runs for every instance because mSocialLevelInfo is per-instance; the first instance
        // rebuilds the table it read above.
        ReadSocialLevelInfo();

        DontDestroyOnLoad(this);
    }
    private void OnApplicationQuit()
    {
        // Only the reference is cleared; the static tables keep their contents.
        Instance = null;
    }
    private void Start()
    {

        // Each call replaces the dictionary rather than adding to it, so rereading raises no
        // duplicate-key errors.
        ReadSocialLevelInfo();

    }
    private void Update()
    {

    }
    /// <summary>
    /// Creates the three database objects and opens each one from the bytes of a bundled asset.
    /// </summary>
    private void ReadDB()
    {
        Systemdb = new SQLiteDB();
        Textdb = new SQLiteDB();
        MiniGamedb = new SQLiteDB();

        // 파일에서 Byte형으로 읽어 들이는 기능 입니다.
        // 사용방법 : TextAsset 변수(메모리상에 변수) = Resources.Load("파일명"); 
        TextAsset DBBytes = Resources.Load("btdsystem") as TextAsset;
        TextAsset DBTextBytes = Resources.Load("btdtext") as TextAsset;
        TextAsset DBMiniGameBytes = Resources.Load("minigame") as TextAsset;

        // Byte형을 MemoryStream형으로 변환 시켜줍니다. 
        MemoryStream memsystemStream = new MemoryStream(DBBytes.bytes);
        MemoryStream memtextStream = new MemoryStream(DBTextBytes.bytes);
        MemoryStream memminigameStream = new MemoryStream(DBMiniGameBytes.bytes);

        log = string.Empty;
        try
        {
            Systemdb.OpenStream("btdsystem", memsystemStream);
            log += "Database created! named stream: memsystemStream";

            Textdb.OpenStream("btdtext", memtextStream);
            log += "Database created! named stream: memsystemStream";

            MiniGamedb.OpenStream("minigame", memminigameStream);
            log += "Database created! named stream: memsystemStream";

            // Lists user tables and views in both the main and the temp schema.
            string stQuery = "SELECT name FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite_%' UNION ALL SELECT name FROM sqlite_temp_master WHERE type IN ('table', 'view') ORDER BY 1";

            SQLiteQuery qrSystem = new SQLiteQuery(Systemdb, stQuery);
            // The rows are stepped through and discarded, so the visible effect is that a database
            // that cannot be read throws here and is recorded in log.
            while (qrSystem.Step())
            {
            }

            SQLiteQuery qrText = new SQLiteQuery(Textdb, stQuery);
            while (qrText.Step())
            {
            }

            SQLiteQuery qrMiniGame = new SQLiteQuery(MiniGamedb, stQuery);
            while (qrMiniGame.Step())
            {
            }

        }
        catch (System.Exception e)
        {
            // The failure is only recorded in log, so the later readers still run and log their
            // own errors.
            log += "\nDatabase Fail with Exception " + e.ToString();
            log += "\n";
        }
    }

    /// <summary>
    /// Builds the bet table from LevelInfo_Data, the same table ReadLevelInfoTable reads, keeping
    /// only MaxBet.
    /// </summary>
    private void ReadBetCoinConfigDataTable()
    {
        mBetCoinConfigDataTable = new Dictionary<double, sBetCoinConfigData>();

        try
        {
            string stQuery = "SELECT * FROM LevelInfo_Data";
            SQLiteQuery qr = new SQLiteQuery(Systemdb, stQuery);

            while (qr.Step())
            {
                int nID = (int)qr.GetDouble("ID");

                sBetCoinConfigData data;
                data = new sBetCoinConfigData();

                data.nCoins = qr.GetDouble("MaxBet");

                // A repeated ID makes Add throw; control jumps to the catch, the table stays
                // partial, and GetAbleBet is skipped, so AlignAbleBet is not rebuilt.
                mBetCoinConfigDataTable.Add(nID, data);
            }
            GetAbleBet();
        }
        catch (System.Exception e)
        {
            BriredorDebug.Log(e.Message);
        }

        // Logged whether or not the read succeeded.
        BriredorDebug.Log("BetCoinConfigDataTable : complete");
    }

    /// <summary>
    /// Walks IDs 1 to Count, so the IDs must run without gaps from 1, otherwise a lookup throws
    /// KeyNotFoundException. The first occurrence of each bet is kept; for example, MaxBet values
    /// 100, 100, 200, 500 give [100, 200, 500].
    /// </summary>
    public void GetAbleBet()
    {
        AlignAbleBet = new List<double>();

        for (int i = 1; i <= mBetCoinConfigDataTable.Count; ++i)
        {
            double bet = mBetCoinConfigDataTable[i].nCoins;
            if (AlignAbleBet.Contains(bet))
                continue;

            AlignAbleBet.Add(bet);
        }
    }

    /// <summary>
    /// Returns the leading part of AlignAbleBet that does not exceed the level's max bet and stops
    /// at the first larger value, so it relies on max bets rising with level. For example, [100,
    /// 200, 500] with a max of 200 gives [100, 200].
    /// </summary>
    public List<double> GetAbleBetByLevel(int level)
    {
        List<double> result = new List<double>();
        double MaxBet = GetBetCoins(level);
        for (int i = 0; i < AlignAbleBet.Count; i++)
        {
            if (AlignAbleBet[i] <= MaxBet)
                result.Add(AlignAbleBet[i]);
            else
                break;
        }

        return result;
    }
    public double GetBetCoins(int nID)
    {
        // Throws KeyNotFoundException for a level that has no row.
        return mBetCoinConfigDataTable[nID].nCoins;
    }

    public double GetBetCount()
    {
        return mBetCoinConfigDataTable.Count;
    }

    /// <summary>
    /// Public and rerunnable: it starts a new dictionary each time and fills it from
    /// Social_LevelInfo_Data.
    /// </summary>
    public void ReadSocialLevelInfo()
    {
        BriredorDebug.Log("ReadSocialLevelInfo");


        mSocialLevelInfo = new Dictionary<int, SocialLevelInfo>();

        try
        {
            string stQuery = "SELECT * FROM Social_LevelInfo_Data";
            SQLiteQuery qr = new SQLiteQuery(Systemdb, stQuery);

            while (qr.Step())
            {
                int nID = (int)qr.GetDouble("ID");

                SocialLevelInfo info;
                info = new SocialLevelInfo();

                info.UserGrade = qr.GetString("User_Grade");
                info.SocialExpInterval = qr.GetDouble("Social_Exp_Interval");
                info.SocialExp = qr.GetDouble("Social_Exp");

                mSocialLevelInfo.Add(nID, info);
            }
        }
        catch (System.Exception e)
        {
            BriredorDebug.Log(e.Message);
        }
    }

    /// <summary>
    /// Scans grades 1 to 6 and returns the interval of the first grade whose interval exceeds
    /// starclass, or 0 if none does. For example, intervals 10, 30, 60 with starclass 25 return 30.
    /// All six IDs must exist, or the lookup throws.
    /// </summary>
    public double GetSocialExpInterval(int starclass)
    {
        for (int i = 1; i <= 6; ++i)
        {
            SocialLevelInfo info = mSocialLevelInfo[i];

            BriredorDebug.Log("### info.SocialExpInterval :: " + info.SocialExpInterval + ", info.SocialExp :: " + info.SocialExp);


            if (info.SocialExpInterval > starclass)
            {
                return info.SocialExpInterval;
            }
        }

        return 0;
    }

    /// <summary>
    /// Uses the same scan as GetSocialExpInterval but returns the SocialExp of that grade, or 0 if
    /// no grade qualifies.
    /// </summary>
    public double GetSocialExp(int starclass)
    {
        for (int i = 1; i <= 6; ++i)
        {
            SocialLevelInfo info = mSocialLevelInfo[i];

            if (info.SocialExpInterval > starclass)
            {
                return info.SocialExp;
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns the grade number found by the same scan, so the example above gives 2; 0 means
    /// starclass is at or above the interval of grade 6.
    /// </summary>
    public int GetStarClassGrade(int starclass)
    {
        for (int i = 1; i <= 6; ++i)
        {
            SocialLevelInfo info = mSocialLevelInfo[i];

            if (info.SocialExpInterval > starclass)
            {
                return i;
            }
        }

        return 0;
    }
    /// <summary>
    /// Stage rules keyed by the ID column of StageConfig_data.
    /// </summary>
    private void ReadStageConfigDataTable()
    {
        mStageConfigDataTable = new Dictionary<int, sStageConfigData>();

        try
        {
            string stQuery = "SELECT * FROM StageConfig_data";
            SQLiteQuery qr = new SQLiteQuery(Systemdb, stQuery);

            while (qr.Step())
            {
                int nID = (int)qr.GetDouble("ID");

                sStageConfigData data;
                data = new sStageConfigData();

                data.nLimitPlayLevel = qr.GetDouble("Limit_PlayLevel");
                data.nLimitMinBetLevel = qr.GetDouble("Limit_MinBet_Level");
                data.nLimitOfMinBet = qr.GetDouble("Limit_of_MinBet");
                data.nMaxLines = qr.GetDouble("Max_Lines");

                mStageConfigDataTable.Add(nID, data);
            }
        }
        catch (System.Exception e)
        {
            BriredorDebug.Log(e.Message);
        }
    }
    /// <summary>
    /// This getter and the three below it throw for an unknown stage ID.
    /// </summary>
    public double GetLimitPlayLevel(int nStageID)
    {
        return mStageConfigDataTable[nStageID].nLimitPlayLevel;
    }
    public double GetLimitMinBetLevel(int nStageID)
    {
        return mStageConfigDataTable[nStageID].nLimitMinBetLevel;
    }
    public double GetLimitOfMinBet(int nStageID)
    {
        return mStageConfigDataTable[nStageID].nLimitOfMinBet;
    }
    public double GetMaxLines(int nStageID)
    {
        return mStageConfigDataTable[nStageID].nMaxLines;
    }
    /// <summary>
    /// Returns the first stage, in dictionary enumeration order, whose Limit_PlayLevel equals
    /// nLevel exactly, so only the level that unlocks a stage yields its ID; every other level
    /// gives 0.
    /// </summary>
    public int GetOpenStageID(int nLevel)
    {
        foreach (KeyValuePair<int, sStageConfigData> kvp in mStageConfigDataTable)
        {
            int StageKey = kvp.Key;

            sStageConfigData stagedata = mStageConfigDataTable[StageKey];

            if (nLevel == stagedata.nLimitPlayLevel)
                return StageKey;
        }

        return 0;
    }

    /// <summary>
    /// Reads EXP, EXP_Interval, MaxBet and Level_Bonus_Coins for each level; the closing log
    /// reports the stored row count even after a failure.
    /// </summary>
    private void ReadLevelInfoTable()
    {
        LevelInfoDataTable = new Dictionary<int, LEVELINFO>();

        try
        {
            string stQuery = "SELECT * FROM LevelInfo_Data";
            Debug.Log(stQuery);
            SQLiteQuery qr = new SQLiteQuery(Systemdb, stQuery);

            while (qr.Step())
            {
                int nID = (int)qr.GetDouble("ID");

                LEVELINFO data;
                data = new LEVELINFO();

                data.Exp = qr.GetDouble("EXP");
                data.ExpInterval = qr.GetDouble("EXP_Interval");
                data.LineMaxBet = qr.GetDouble("MaxBet");
                data.LevelBonusCoins = qr.GetDouble("Level_Bonus_Coins");

                LevelInfoDataTable.Add(nID, data);
            }
        }
        catch (System.Exception e)
        {
            BriredorDebug.Log(e.Message);
        }

        BriredorDebug.Log("ReadLevelInfoTable : complete : " + LevelInfoDataTable.Count);
    }

    /// <summary>
    /// Levels above the table size clamp to the last row, so 150 with 100 rows reads level 100.
    /// Levels below 1 are not clamped and throw unless such a key exists.
    /// </summary>
    public float GetLevelInfoTable_Exp(int nLevel)
    {
        if (nLevel > LevelInfoDataTable.Count) nLevel = LevelInfoDataTable.Count;

        return (float)LevelInfoDataTable[nLevel].Exp;
    }

    public float GetLevelInfoTable_ExpInterval(int nLevel)
    {
        Debug.Log(nLevel);
        // Clamps the same way as GetLevelInfoTable_Exp.
        if (nLevel > LevelInfoDataTable.Count) nLevel = LevelInfoDataTable.Count;
        LEVELINFO mLevelList = LevelInfoDataTable[nLevel];

        BriredorDebug.Log("GetLevelINfoTable EXP Data is : " + mLevelList.ExpInterval);

        return (float)mLevelList.ExpInterval;
    }

    public float GetLevelInfoTable_LineMaxBet(int nLevel)
    {
        if (nLevel > LevelInfoDataTable.Count) nLevel = LevelInfoDataTable.Count;

        return (float)LevelInfoDataTable[nLevel].LineMaxBet;
    }

    /// <summary>
    /// Returns the bonus as text through double.ToString, which formats it in the current culture.
    /// </summary>
    public string GetLevelInfoTable_LevelBonusCoins(int nLevel)
    {
        if (nLevel > LevelInfoDataTable.Count) nLevel = LevelInfoDataTable.Count;

        LEVELINFO mLevelList = LevelInfoDataTable[nLevel];

        return mLevelList.LevelBonusCoins.ToString();
    }

    /// <summary>
    /// Reads the USA column and turns each two-character backslash-n sequence into a real line
    /// break.
    /// </summary>
    private void ReadGameEventTextTable()
    {
        GameEventTextTable = new Dictionary<int, string>();

        try
        {
            string stQuery = "SELECT * FROM GameEventText";
            SQLiteQuery qr = new SQLiteQuery(Textdb, stQuery);

            while (qr.Step())
            {
                int nID = (int)qr.GetDouble("ID");

                string mGameEventData = qr.GetString("USA");

                if (mGameEventData.Contains("\\n"))
                {
                    mGameEventData = mGameEventData.Replace("\\n", "\n");
                }

                // A repeated ID makes Add throw, which ends the read and keeps only the rows
                // before it.
                GameEventTextTable.Add(nID, mGameEventData);
            }
        }
        catch (System.Exception e)
        {
            BriredorDebug.Log(e.Message);
        }
    }

    /// <summary>
    /// IDs below 1 give an empty string, and any other missing ID throws.
    /// </summary>
    public string GetGameEventText(int nID)
    {
        if (nID < 1)
            return string.Empty;

        return GameEventTextTable[nID];
    }

    /// <summary> MissionName Text </summary>
    private void ReadGMissionNameTextTable()
    {
        // Unlike GameEventText and MainText, these names keep backslash-n sequences exactly as
        // stored.
        MissionNameTextTable = new Dictionary<int, string>();

        try
        {
            string stQuery = "SELECT * FROM MissionNameText";
            SQLiteQuery qr = new SQLiteQuery(Textdb, stQuery);

            while (qr.Step())
            {
                int nID = (int)qr.GetDouble("ID");

                string nMissionNameData = qr.GetString("USA");
                MissionNameTextTable.Add(nID, nMissionNameData);
            }
        }
        catch (System.Exception e)
        {
            BriredorDebug.Log(e.Message);
        }
    }

    public string GetMissionNameText(int nID)
    {
        if (nID < 1)
            return string.Empty;

        return MissionNameTextTable[nID];
    }

    /// <summary> NormalJackpot Data </summary>
    private void ReadNormalJackpotDataTable()
    {
        NormalJackpotDataTable = new Dictionary<int, NORMALJACKPOTINFO>();

        try
        {
            string stQuery = "SELECT * FROM Normal_Jackpot_Data";
            SQLiteQuery qr = new SQLiteQuery(Systemdb, stQuery);

            while (qr.Step())
            {
                int nID = (int)qr.GetDouble("ID");

                NORMALJACKPOTINFO data;
                data = new NORMALJACKPOTINFO();

                data.Conditional_Coins = qr.GetDouble("Conditional");
                data.MaxSaving_Coins = qr.GetDouble("Max_Saving");

                NormalJackpotDataTable.Add(nID, data);
            }
        }
        catch (System.Exception e)
        {
            BriredorDebug.Log(e.Message);
        }
    }

    /// <summary>
    /// Returns 0 outside 0 to Count. Inside that range the ID must still exist as a key, so with
    /// keys 1 to Count an ID of 0 throws.
    /// </summary>
    public double GetNormalJackpotConditional(int nJackpotID)
    {
        if (nJackpotID < 0 || nJackpotID > NormalJackpotDataTable.Count)
            return 0;

        return NormalJackpotDataTable[nJackpotID].Conditional_Coins;
    }

    public double GetNormalJackpotMaxSaving(int nJackpotID)
    {
        if (nJackpotID < 0 || nJackpotID > NormalJackpotDataTable.Count)
            return 0;

        return NormalJackpotDataTable[nJackpotID].MaxSaving_Coins;
    }

    /// <summary> MainText </summary>
    private void ReadMainTextTable()
    {
        // Line breaks are unescaped as in ReadGameEventTextTable.
        MainTextTable = new Dictionary<int, string>();

        try
        {
            string stQuery = "SELECT * FROM MainText";
            SQLiteQuery qr = new SQLiteQuery(Textdb, stQuery);

            while (qr.Step())
            {
                int nID = (int)qr.GetDouble("ID");

                string nMainTextData = qr.GetString("USA");


                if (nMainTextData.Contains("\\n"))
                {
                    nMainTextData = nMainTextData.Replace("\\n", "\n");
                }


                MainTextTable.Add(nID, nMainTextData);
            }
        }
        catch (System.Exception e)
        {
            BriredorDebug.Log(e.Message);
        }
    }

    public string GetMainText(int nID)
    {
        if (nID < 1)
            return string.Empty;
        return MainTextTable[nID];
    }

    /// <summary> StageName Text </summary>	
    private void ReadStageNameText()
    {
        StageNameTextTable = new Dictionary<int, string>();

        try
        {
            string stQuery = "SELECT * FROM StageNameText";
            SQLiteQuery qr = new SQLiteQuery(Textdb, stQuery);

            while (qr.Step())
            {
                int nID = (int)qr.GetDouble("ID");

                string nStageNameData = qr.GetString("USA");
                // Stored as read, without line-break unescaping, as is StageText below.
                StageNameTextTable.Add(nID, nStageNameData);
            }
        }
        catch (System.Exception e)
        {
            BriredorDebug.Log(e.Message);
        }
    }

    public string GetStageNameText(int nID)
    {
        if (nID < 1)
            return string.Empty;
        return StageNameTextTable[nID];
    }

    /// <summary> StageText </summary>	
    private void ReadStageTextTable()
    {
        StageTextTable = new Dictionary<int, string>();

        try
        {
            string stQuery = "SELECT * FROM StageText";
            SQLiteQuery qr = new SQLiteQuery(Textdb, stQuery);

            while (qr.Step())
            {
                int nID = (int)qr.GetDouble("ID");

                string nStageTextData = qr.GetString("USA");
                StageTextTable.Add(nID, nStageTextData);
            }
        }
        catch (System.Exception e)
        {
            BriredorDebug.Log(e.Message);
        }
    }

    public string GetStageTextTable(int nID)
    {
        if (nID < 1)
            return string.Empty;
        return StageTextTable[nID];
    }

    /// <summary>
    /// Awake calls this on the first instance, so SharePostGiftsData is filled before the getters run.
    /// </summary>
    private void ReadSharePostGiftsData()
    {
        SharePostGiftsData = new Dictionary<int, SHAREPOST_GIFTS_DATA>();

        try
        {
            string stQuery = "SELECT * FROM SharePostGifts_Data";
            SQLiteQuery qr = new SQLiteQuery(Systemdb, stQuery);

            while (qr.Step())
            {
                int nID = (int)qr.GetDouble("ID");

                SHAREPOST_GIFTS_DATA data;
                data = new SHAREPOST_GIFTS_DATA();

                data.BonusCoin = qr.GetDouble("Bonus");
                data.SharePost_Num = qr.GetDouble("SharePost_Num");

                SharePostGiftsData.Add(nID, data);
            }
        }
        catch (System.Exception e)
        {
            BriredorDebug.Log(e.Message);
        }
    }

    /// <summary>
    /// Missing indexes give 0 through TryGetValue, so an unknown key does not throw here, unlike
    /// most getters in this class.
    /// </summary>
    public double GetSharePostGiftsData_BonusCoins(int nIndex)
    {
        SHAREPOST_GIFTS_DATA temp;
        if (SharePostGiftsData.TryGetValue(nIndex, out temp))
            return temp.BonusCoin;

        return 0;
    }

    public double GetSharePostGiftsData_SharePost_Num(int nIndex)
    {
        SHAREPOST_GIFTS_DATA temp;
        if (SharePostGiftsData.TryGetValue(nIndex, out temp))
            return temp.SharePost_Num;

        return 0;
    }

    /// <summary> Bonus Data </summary>
    public void ReadBonusScore(int minigameNum)
    {
        // Public and called for one minigame at a time; clearing first means GetBonusScore sees
        // the lists from the latest read.
        ArrBonusScore.Clear();
        try
        {
            // For example, minigameNum 2 reads MiniGame_Value_2.
            string stQuery = "SELECT * FROM MiniGame_Value_" + minigameNum.ToString();
            SQLiteQuery qr = new SQLiteQuery(MiniGamedb, stQuery);

            // Builds one list for each of the columns Plus_Contents_S3, S4 and S5, in that order,
            // at indexes 0 to 2; each column needs a fresh query because stepping exhausts the
            // previous one.
            for (int i = 3; i <= 5; i++)
            {
                BonusScoreTable = new List<int>();
                qr = new SQLiteQuery(MiniGamedb, stQuery);

                while (qr.Step())
                {
                    int nScoreList = (int)qr.GetDouble("Plus_Contents_S" + i.ToString());
                    BonusScoreTable.Add(nScoreList);
                }
                ArrBonusScore.Add(BonusScoreTable);
            }


            // Index 3 holds the Multiply_Contents column.
            BonusScoreTable = new List<int>();
            qr = new SQLiteQuery(MiniGamedb, stQuery);

            while (qr.Step())
            {
                int nScoreList = (int)qr.GetDouble("Multiply_Contents");
                BonusScoreTable.Add(nScoreList);
            }

            ArrBonusScore.Add(BonusScoreTable);

        }

        catch (System.Exception e)
        {
            BriredorDebug.Log(e.Message);
        }
    }

    public List<int> GetBonusScore(int index)
    {
        // Valid indexes are 0 to 3 as built by ReadBonusScore; any other index throws, as does a
        // call before ReadBonusScore has run.
        return (List<int>)ArrBonusScore[index];
    }
    /// <summary> Pick Data </summary>	
    private void ReadDIC_MINIGAME_PICK_DATA()
    {
        // Reads pick counts 3 to 6, each into its own entry of MinigamePickList.
        MinigamePickList = new Dictionary<int, Dictionary<int, MINIGAME_PICK_DATA>>();

        for (int i = 3; i < 7; i++)
        {
            ReadPickScore(i);
        }
    }

    /// <summary>
    /// For one pick count, reads the tables MiniGamePick{PickCnt}_10, _20 and _25 (for example
    /// MiniGamePick4_20) and stores each as pattern lists under its value type. The entry is added
    /// to MinigamePickList only after all three reads succeed, so a failure leaves that pick count
    /// absent and its getters return 0 or an empty list.
    /// </summary>
    public void ReadPickScore(int PickCnt)
    {
        int ValueType = 0;
        string stQuery = string.Empty; ;
        SQLiteQuery qr;
        int pattern = 0;

        // A new map for each call, so the entries of other pick counts are untouched.
        DIC_MINIGAME_PICK_DATA = new Dictionary<int, MINIGAME_PICK_DATA>();


        try
        {
            ValueType = 10;
            stQuery = "SELECT * FROM MiniGamePick" + PickCnt.ToString() + "_" + ValueType.ToString();
            ArrPickScore = new ArrayList();
            qr = new SQLiteQuery(MiniGamedb, stQuery);

            // Leaves pattern set to the ID of the last row, which is taken as the pattern count.
            // This exhausts the cursor, so each pattern loop below runs the query again.
            while (qr.Step())
            {
                pattern = (int)qr.GetDouble("ID");
            }

            // Pattern j reads column Pattern_j across all rows; for example, 3 rows with pattern 2
            // yield two lists of three values each.
            for (int j = 1; j < pattern + 1; j++) //Pattern
            {
                ArrPickScoreTable = new List<int>();
                qr = new SQLiteQuery(MiniGamedb, stQuery);

                while (qr.Step())
                {
                    int nPickScore = (int)qr.GetDouble("Pattern_" + j.ToString());
                    ArrPickScoreTable.Add(nPickScore);
                }

                ArrPickScore.Add(ArrPickScoreTable);
            }

            MINIGAME_PICK_DATA tempData;
            tempData = new MINIGAME_PICK_DATA();
            tempData.nPatternCnt = pattern;
            tempData.nValueType = ValueType;
            tempData.ArrPickScore = ArrPickScore;

            DIC_MINIGAME_PICK_DATA.Add(ValueType, tempData);


            ////

            ValueType = 20;
            // Same steps as the value-type 10 block, applied to the _20 table.
            stQuery = "SELECT * FROM MiniGamePick" + PickCnt.ToString() + "_" + ValueType.ToString();
            ArrPickScore = new ArrayList();
            qr = new SQLiteQuery(MiniGamedb, stQuery);

            while (qr.Step())
            {
                pattern = (int)qr.GetDouble("ID");
            }

            for (int j = 1; j < pattern + 1; j++) //Pattern
            {
                ArrPickScoreTable = new List<int>();
                qr = new SQLiteQuery(MiniGamedb, stQuery);

                while (qr.Step())
                {
                    int nPickScore = (int)qr.GetDouble("Pattern_" + j.ToString());
                    ArrPickScoreTable.Add(nPickScore);
                }

                ArrPickScore.Add(ArrPickScoreTable);
            }

            tempData = new MINIGAME_PICK_DATA();
            tempData.nPatternCnt = pattern;
            tempData.nValueType = ValueType;
            tempData.ArrPickScore = ArrPickScore;

            DIC_MINIGAME_PICK_DATA.Add(ValueType, tempData);
            ////

            ////

            ValueType = 25;
            // Same steps again, for value type 25.
            stQuery = "SELECT * FROM MiniGamePick" + PickCnt.ToString() + "_" + ValueType.ToString();
            ArrPickScore = new ArrayList();
            qr = new SQLiteQuery(MiniGamedb, stQuery);

            while (qr.Step())
            {
                pattern = (int)qr.GetDouble("ID");
            }

            for (int j = 1; j < pattern + 1; j++) //Pattern
            {
                ArrPickScoreTable = new List<int>();
                qr = new SQLiteQuery(MiniGamedb, stQuery);

                while (qr.Step())
                {
                    int nPickScore = (int)qr.GetDouble("Pattern_" + j.ToString());
                    ArrPickScoreTable.Add(nPickScore);
                }

                ArrPickScore.Add(ArrPickScoreTable);
            }

            tempData = new MINIGAME_PICK_DATA();
            tempData.nPatternCnt = pattern;
            tempData.nValueType = ValueType;
            tempData.ArrPickScore = ArrPickScore;

            DIC_MINIGAME_PICK_DATA.Add(ValueType, tempData);
            ////

            MinigamePickList.Add(PickCnt, DIC_MINIGAME_PICK_DATA);
        }

        catch (System.Exception e)
        {
            BriredorDebug.Log(e.Message);
        }
    }

    /// <summary>
    /// Returns 0 when the pick count or the value type was not loaded.
    /// </summary>
    public int GetPickPatternCnt(int nPick, int nValueType)
    {
        BriredorDebug.Log("1 Pick : " + nPick + " ValueType : " + nValueType);

        Dictionary<int, MINIGAME_PICK_DATA> NewDIC_MINIGAME_PICK_DATA;
        MINIGAME_PICK_DATA tempData;

        if (MinigamePickList.TryGetValue(nPick, out NewDIC_MINIGAME_PICK_DATA) && NewDIC_MINIGAME_PICK_DATA.TryGetValue(nValueType, out tempData))
            return tempData.nPatternCnt;

        return 0;
    }

    /// <summary>
    /// nPattern is 1-based, so 1 returns the Pattern_1 list. An unloaded pick count or value type
    /// gives a new empty list, and an out-of-range pattern throws.
    /// </summary>
    public List<int> GetPickPatternValue(int nPick, int nValueType, int nPattern)
    {
        BriredorDebug.Log("2 Pick : " + nPick + " ValueType : " + nValueType + " Pattern : " + nPattern);

        Dictionary<int, MINIGAME_PICK_DATA> NewDIC_MINIGAME_PICK_DATA;
        MINIGAME_PICK_DATA tempData;

        if (MinigamePickList.TryGetValue(nPick, out NewDIC_MINIGAME_PICK_DATA) && NewDIC_MINIGAME_PICK_DATA.TryGetValue(nValueType, out tempData))
            return (List<int>)tempData.ArrPickScore[nPattern - 1];
        else
        {
            // The empty list is also stored in the shared ArrPickScoreTable field.
            ArrPickScoreTable = new List<int>();

            return ArrPickScoreTable;
        }
    }

    /// <summary> Fail Data </summary>	
    public void ReadFailScore()
    {
        // Reads the Pattern_1 column of MiniGamefail as a single list.
        try
        {
            string stQuery = "SELECT * FROM MiniGamefail";
            SQLiteQuery qr = new SQLiteQuery(MiniGamedb, stQuery);

            FailScoreTable = new List<int>();

            while (qr.Step())
            {
                int nScoreList = (int)qr.GetDouble("Pattern_1");
                FailScoreTable.Add(nScoreList);
            }
            ArrFailScore.Add(FailScoreTable);

        }

        catch (System.Exception e)
        {
            BriredorDebug.Log(e.Message);
        }
    }

    public List<int> GetFailScore()
    {
        // Throws if ReadFailScore has not yet stored a list.
        return (List<int>)ArrFailScore[0];
    }
}
