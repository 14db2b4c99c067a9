/*
 * Plays and stops named sounds. Awake gathers the AudioSource components on this object and its
 * children into audioDic keyed by each component's GameObject name; Play, Stop and AllStop look
 * sources up there, and the public constants supply the names callers pass. Play and Stop ignore a
 * name with no matching source.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundController : MonoBehaviour
{
    /// <summary>
    /// Lobby sound keys. Each constant is only a string passed to Play or Stop, and it reaches a
    /// sound only if it equals, character for character and with case, the name of an AudioSource
    /// object under this controller.
    /// </summary>
    public const string Baccarat_Lobby_BGM = "Baccarat_Lobby_BGM";
    public const string Baccarat_Lobby_Squeeze_Mode_Select = "Baccarat_Lobby_Squeeze_Mode_Select";
    public const string Baccarat_Lobby_Speed_Mode_Select = "Baccarat_Lobby_Speed_Mode_Select";
    public const string Baccarat_Lobby_Table_Grade_1_Secelct = "Baccarat_Lobby_Table_Grade_1_Secelct";
    public const string Baccarat_Lobby_Table_Grade_2_Secelct = "Baccarat_Lobby_Table_Grade_2_Secelct";
    public const string Baccarat_Lobby_Table_Grade_3_Secelct = "Baccarat_Lobby_Table_Grade_3_Secelct";
    public const string Baccarat_Lobby_Game_Array_Select = "Baccarat_Lobby_Game_Array_Select";
    public const string Baccarat_Lobby_Table_Select = "Baccarat_Lobby_Table_Select";
    public const string Baccarat_Lobby_Quick_Start_Button = "Baccarat_Lobby_Quick_Start_Button";
    public const string Baccarat_Lobby_Table_Slide_Button = "Baccarat_Lobby_Table_Slide_Button";

    /// <summary>
    /// Table sound keys for buttons, betting, dealing, card opening, winnings and jackpot effects;
    /// the same exact-name matching against child AudioSource objects applies.
    /// </summary>
    public const string Baccarat_Table_BGM = "Baccarat_Table_BGM";
    public const string Baccarat_Table_Sit_Button = "Baccarat_Table_Sit_Button";
    public const string Baccarat_Table_GotoLobby_Button = "Baccarat_Table_GotoLobby_Button";
    public const string Baccarat_Table_Results_Board_Button = "Baccarat_Table_Results_Board_Button";
    public const string Baccarat_Table_Results_Board_Close_Button = "Baccarat_Table_Results_Board_Close_Button";
    public const string Baccarat_Table_Mini_Results_Board_Button = "Baccarat_Table_Mini_Results_Board_Button";
    public const string Baccarat_Table_Chip_Select = "Baccarat_Table_Chip_Select";
    public const string Baccarat_Table_Bet_Sound = "Baccarat_Table_Bet_Sound";
    public const string Baccarat_Table_Pass_Button = "Baccarat_Table_Pass_Button";
    public const string Baccarat_Table_Clear_Button = "Baccarat_Table_Clear_Button";
    public const string Baccarat_Table_Deal_Button = "Baccarat_Table_Deal_Button";
    public const string Baccarat_Table_Rebet_Button = "Baccarat_Table_Rebet_Button";
    public const string Baccarat_Table_Mini_Results_board_Close_Button = "Baccarat_Table_Mini_Results_board_Close_Button\t";
    public const string Baccarat_Table_Mini_Results_Auto_Select = "Baccarat_Table_Mini_Results_Auto_Select";
    public const string Baccarat_Table_Bet_Waiting_Time = "Baccarat_Table_Bet_Waiting_Time";
    public const string Baccarat_Table_Deal_Card_1_Sound = "Baccarat_Table_Deal_Card_1_Sound";
    public const string Baccarat_Table_Deal_Card_2_Sound = "Baccarat_Table_Deal_Card_2_Sound";
    public const string Baccarat_Table_Deal_Card_3_Sound = "Baccarat_Table_Deal_Card_3_Sound";
    public const string Baccarat_Table_Deal_Card_4_Sound = "Baccarat_Table_Deal_Card_4_Sound";
    public const string Baccarat_Table_Deal_Card_5_Sound = "Baccarat_Table_Deal_Card_5_Sound";
    public const string Baccarat_Table_Deal_Card_6_Sound = "Baccarat_Table_Deal_Card_6_Sound";
    public const string Baccarat_Table_Open_Card_1_Sound = "Baccarat_Table_Open_Card_1_Sound";
    public const string Baccarat_Table_Open_Card_2_Sound = "Baccarat_Table_Open_Card_2_Sound";
    public const string Baccarat_Table_Card_Open_Button = "Baccarat_Table_Card_Open_Button";
    public const string Baccarat_Table_Win_Get_Coin_Sound = "Baccarat_Table_Win_Get_Coin_Sound";
    public const string Baccarat_Table_Jackpot_Grand_Effect = "Baccarat_Table_Jackpot_Grand_Effect";
    public const string Baccarat_Table_Jackpot_Major_Effect = "Baccarat_Table_Jackpot_Major_Effect";
    public const string Baccarat_Table_Jackpot_Minor_Effect = "Baccarat_Table_Jackpot_Minor_Effect";
    public const string Baccarat_Table_Jackpot_Close_Button = "Baccarat_Table_Jackpot_Close_Button";

    /// <summary>
    /// Voice keys. The Player and Banker sets each hold one key per digit 0 through 9, differing
    /// only in that final digit.
    /// </summary>
    public const string Baccarat_Voice_Player_One_Card_Draw = "Baccarat_Voice_Player_One_Card_Draw";
    public const string Baccarat_Voice_Banker_One_Card_Draw = "Baccarat_Voice_Banker_One_Card_Draw";
    public const string Baccarat_Voice_Player_0 = "Baccarat_Voice_Player_0";
    public const string Baccarat_Voice_Player_1 = "Baccarat_Voice_Player_1";
    public const string Baccarat_Voice_Player_2 = "Baccarat_Voice_Player_2";
    public const string Baccarat_Voice_Player_3 = "Baccarat_Voice_Player_3";
    public const string Baccarat_Voice_Player_4 = "Baccarat_Voice_Player_4";
    public const string Baccarat_Voice_Player_5 = "Baccarat_Voice_Player_5";
    public const string Baccarat_Voice_Player_6 = "Baccarat_Voice_Player_6";
    public const string Baccarat_Voice_Player_7 = "Baccarat_Voice_Player_7";
    public const string Baccarat_Voice_Player_8 = "Baccarat_Voice_Player_8";
    public const string Baccarat_Voice_Player_9 = "Baccarat_Voice_Player_9";
    public const string Baccarat_Voice_Banker_0 = "Baccarat_Voice_Banker_0";
    public const string Baccarat_Voice_Banker_1 = "Baccarat_Voice_Banker_1";
    public const string Baccarat_Voice_Banker_2 = "Baccarat_Voice_Banker_2";
    public const string Baccarat_Voice_Banker_3 = "Baccarat_Voice_Banker_3";
    public const string Baccarat_Voice_Banker_4 = "Baccarat_Voice_Banker_4";
    public const string Baccarat_Voice_Banker_5 = "Baccarat_Voice_Banker_5";
    public const string Baccarat_Voice_Banker_6 = "Baccarat_Voice_Banker_6";
    public const string Baccarat_Voice_Banker_7 = "Baccarat_Voice_Banker_7";
    public const string Baccarat_Voice_Banker_8 = "Baccarat_Voice_Banker_8";
    public const string Baccarat_Voice_Banker_9 = "Baccarat_Voice_Banker_9";
    public const string Baccarat_Voice_Tie = "Baccarat_Voice_Tie";
    public const string Baccarat_Voice_Place_Your_Bets_Please = "Baccarat_Voice_Place_Your_Bets_Please";
    public const string Baccarat_Voice_No_More_Bets_Please = "Baccarat_Voice_No_More_Bets_Please";
    public const string Baccarat_Voice_Player_Wins = "Baccarat_Voice_Player_Wins";
    public const string Baccarat_Voice_Banker_Wins = "Baccarat_Voice_Banker_Wins";
    public const string Baccarat_Voice_Player_Pair = "Baccarat_Voice_Player_Pair";
    public const string Baccarat_Voice_Banker_Pair = "Baccarat_Voice_Banker_Pair";
    public const string Baccarat_Voice_Natural = "Baccarat_Voice_Naturar";

    /// <summary>
    /// Set to whichever controller ran Awake most recently.
    /// </summary>
    private static SoundController instance;

    /// <summary>
    /// Keys are GameObject names and values the AudioSource on that object; filled once in Awake,
    /// so sources added later are not registered.
    /// </summary>
    public Dictionary<string, AudioSource> audioDic = new Dictionary<string, AudioSource>();

    private void Awake()
    {
        instance = this;

        // The parameterless GetComponentsInChildren includes this object and skips inactive
        // children, so a sound under a child inactive at Awake time never enters the dictionary.
        AudioSource[] audios = GetComponentsInChildren<AudioSource>();

        for (int i = 0; i < audios.Length; i++)
        {
            // When two sources share a name, the first one returned is kept and the later one is
            // dropped rather than throwing on a duplicate key.
            if (!audioDic.ContainsKey(audios[i].name))
            {
                audioDic.Add(audios[i].name, audios[i]);
            }
        }
    }

    public void Play(string name)
    {
        // Unknown names fall through silently; for a known one, AudioSource.Play restarts the clip
        // if it is already playing.
        if (audioDic.ContainsKey(name))
        {
            audioDic[name].Play();
        }
    }

    public void Stop(string name)
    {
        // The log line is written on every call, before the lookup, even when the name is unknown.
        BriredorDebug.Log("<<<<<<<<< sound stop; " + name);
        if (audioDic.ContainsKey(name))
        {
            audioDic[name].Stop();
        }
    }

    public void AllStop()
    {
        // Stops every registered source whether or not it is playing; sources left out of audioDic
        // are not touched.
        foreach (AudioSource a in audioDic.Values)
        {
            a.Stop();
        }
    }
}
