/*
 * Board positions and maximum roll count used for a bonus game retry.
 */
using UnityEngine;

public class MinigameRetryPacket
{
    public int class_point;
    public bonusgameInfo[] minigame_info;
    public int max_step;
    public int game_id;
    public int step;
}
