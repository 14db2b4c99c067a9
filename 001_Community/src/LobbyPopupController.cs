/*
 * Lobby popup host: opening help always starts on the rules page, while ShowHelpContent switches
 * pages without toggling the view.
 */
using UnityEngine;

public class LobbyPopupController : MonoBehaviour
{
	public static LobbyPopupController Instance;

	public HelpView helpView;

	void Awake()
	{
		Instance = this;
	}

	public void ShowHelp(bool isShow)
	{
		helpView.gameObject.SetActive(isShow);
		if (isShow)
			helpView.Show(HelpView.HelpType.Rules);
	}

	public void ShowHelpContent(HelpView.HelpType type)
	{
		helpView.Show(type);
	}
}
