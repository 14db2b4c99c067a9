/*
 * Joins the table already held in GlobalVariables.SelectedTableID. Only once the server's join
 * callback runs does it log a tracking event and show the blackjack loading screen.
 */
using BlackJack;

public class BlackjackTableSelectAction : ILobbyButtonAction {

    #region ILobbyButtonAction implementation

    public virtual void ClickAction()
    {
        DBManager.Instance.BlackjackTableJoin((tableInfo) => 
        {
            AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.blackjacklobby_room_join, string.Empty);

            LoadingUIController.Instance.ShowBlackjackTableLoadingUI();
        }, GlobalVariables.SelectedTableID);
    }
    #endregion
}
