/*
 * Lobby button action that opens the help popup through LobbyPopupController.
 */
using UnityEngine;

public class HelpAction : ILobbyButtonAction {

	#region ILobbyButtonAction implementation

	public virtual void ClickAction ()
	{
        LobbyPopupController.Instance.ShowHelp(true);
	}

	#endregion

}
