/*
 * Relays cardMoveComplete calls to the same-named method on the assigned CardCutting.
 */
using UnityEngine;

public class Mesh1 : MonoBehaviour {

	public CardCutting cardCutting;

	public void cardMoveComplete()
    {
		cardCutting.cardMoveComplete();
	}

}
