/// <summary>
/// Switches the help popup to its Drawing page when this lobby button is clicked.
/// </summary>
public class HelpDrawingAction : ILobbyButtonAction
{

    #region ILobbyButtonAction implementation

    public virtual void ClickAction()
    {
        LobbyPopupController.Instance.ShowHelpContent(HelpView.HelpType.Drawing);
	}
	#endregion
}
