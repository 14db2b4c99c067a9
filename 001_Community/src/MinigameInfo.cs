/*
 * Server reply with the board, maximum rolls and any unfinished game to resume.
 */
using System.Runtime.Serialization.Json;

public class MinigameInfo
{
    public int max_step;
    public bonusgameInfo[] minigame_info;
    public BeforeMiniGameInfo before_minigame;
}
