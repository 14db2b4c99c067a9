/*
 * Login scene singleton that shows or hides the quit popup.
 */
using UnityEngine;

public class LoginUIController : GameObjectSingleton<LoginUIController>
{
	public GameObject m_ApplicationQuitPopup;

	public void ShowApplicationQuitPopup(bool bShow)
	{
		m_ApplicationQuitPopup.SetActive(bShow);
	}
}
