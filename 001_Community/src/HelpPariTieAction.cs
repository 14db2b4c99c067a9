/// <summary>
/// Switches the help popup to its PairTie page when this lobby button is clicked.
/// </summary>
public class HelpPariTieAction : ILobbyButtonAction {

	#region ILobbyButtonAction implementation

	public virtual void ClickAction ()
	{
        LobbyPopupController.Instance.ShowHelpContent(HelpView.HelpType.PairTie);
	}
	#endregion
}
