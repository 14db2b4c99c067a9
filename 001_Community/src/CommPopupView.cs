/*
 * Shows or hides the coin shop object by switching its active state.
 */
using UnityEngine;

public class CommPopupView : MonoBehaviour 
{	
	public GameObject coinShop;

	public void ShowCoinShop()
	{
		coinShop.SetActive (true);
	}

	public void HideCoinShop()
	{
		coinShop.SetActive (false);
	}
}
