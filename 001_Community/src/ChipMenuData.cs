/*
 * Serializable pair of a chip balance and a sprite name.
 */
using UnityEngine;

[System.Serializable]
public class ChipMenuData {
	public double balance;
	public string spriteName = string.Empty;
	public ChipMenuData(double _balance, string _spriteName)
	{
		balance = _balance;
		spriteName = _spriteName;
	}
}
