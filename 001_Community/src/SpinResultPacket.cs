/*
 * Reply to one roll: earned money, roll outcome, and a sequence number checked against the local
 * counter.
 */
using UnityEngine;

public class SpinResultPacket
{
	public double earned_money;
    public MiniGamePacket minigame;
    public int seq;
}
