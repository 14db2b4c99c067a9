/*
 * Relays animComplete calls to cardMove on the assigned CardCutting.
 */
using UnityEngine;

public class Cutter : MonoBehaviour {

	public CardCutting cardCutting;

	public void animComplete()
    {
		cardCutting.cardMove();
	}

}
