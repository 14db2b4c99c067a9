/*
 * Serializable pairing of a bet background object with its UILabel.
 */
using System;
using UnityEngine;

[Serializable]
public class BetMoneyData
{
	public GameObject betBg;

	public UILabel labelBet;
}
