/*
 * Switches the help popup to its Rules page when this lobby button is clicked.
 */
using UnityEngine;

public class HelpRulesAction : ILobbyButtonAction {

	#region ILobbyButtonAction implementation

	public virtual void ClickAction ()
	{
        LobbyPopupController.Instance.ShowHelpContent(HelpView.HelpType.Rules);
	}
	#endregion
}
