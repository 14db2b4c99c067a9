/*
 * Switches the help popup to its Jackpot page when this lobby button is clicked.
 */
using UnityEngine;

public class HelpJackpotAction : ILobbyButtonAction
{

    #region ILobbyButtonAction implementation

    public virtual void ClickAction()
    {
        LobbyPopupController.Instance.ShowHelpContent(HelpView.HelpType.Jackpot);
    }
    #endregion
}
