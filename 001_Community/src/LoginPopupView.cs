/*
 * Shows a message on the popup's child object named Label.
 */
using UnityEngine;

public class LoginPopupView : MonoBehaviour
{
	public void Show(string message, int errorCode)
	{
		gameObject.FindChildGameObject("Label").GetComponent<UILabel>().text = message;
	}
}
