/*
 * Lobby response for one bet group: its tables, bet limits, result status, an optional level-up
 * and settlements from interrupted games.
 */
using UnityEngine;

public class BlackjackLobbyData
{
	public int betGroup;
	public BlackjackLobbyTable[] data;
	public int minBet;
	public int maxBet;

    public int result_code;
    public string result_message;
    public SpinPacket.LevelUp is_levelup;

    public UnusualGame[] unusual_game;

    public class UnusualGame
    {
        public string win_money;
    }
}
