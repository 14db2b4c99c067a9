/*
 * Hide deactivates the whole GameObject, so its children hide too.
 */
using UnityEngine;

public class BlackjackUserInsurance : MonoBehaviour
{
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
