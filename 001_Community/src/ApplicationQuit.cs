/*
 * Each frame, releasing Backspace or Escape asks LoginUIController.Instance to show the
 * application quit popup.
 */
using UnityEngine;

public class ApplicationQuit : MonoBehaviour {

	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Backspace) || Input.GetKeyUp(KeyCode.Escape))
		{
			LoginUIController.Instance.ShowApplicationQuitPopup(true);
		}
	}
}
