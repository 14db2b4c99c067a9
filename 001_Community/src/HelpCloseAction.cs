/*
 * Lobby button action that hides the help popup by passing false to ShowHelp.
 */
using UnityEngine;

public class HelpCloseAction : ILobbyButtonAction {

	#region ILobbyButtonAction implementation

	public virtual void ClickAction ()
	{
        LobbyPopupController.Instance.ShowHelp(false);
	}
	#endregion
}
