/*
 * Marks a button with the game type it selects, Slot by default.
 */
using UnityEngine;

public class GameSelectButton : MonoBehaviour 
{
	public enum Type
	{
		Main,
		Slot,
		Baccarat,
		Blackjack,
		BonusGame
	}
	
	public Type type = Type.Slot;
}
