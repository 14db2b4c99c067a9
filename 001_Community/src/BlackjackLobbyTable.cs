/*
 * One lobby table: number, bet limits, group, seated users and profile image links.
 */
using UnityEngine;

public class BlackjackLobbyTable
{
	public int tableNum;
	public int minBet;
	public int maxBet;
	public int betGroup;
	public int[] users;

    public string[] profile_img_url;
}
