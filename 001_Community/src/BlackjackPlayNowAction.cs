/*
 * Quick-start for blackjack: asks the server for the best table in the current blackjack bet
 * group. It stores that table's number, bet limits and group in GlobalVariables, then logs a
 * tracking event and shows the table loading screen.
 */
using BlackJack;

public class BlackjackPlayNowAction : ILobbyButtonAction 
{

    #region ILobbyButtonAction implementation

    public virtual void ClickAction()
    {
        DBManager.Instance.blackjackGetBestTable((bestTable) =>
        {
            // tablenum arrives as a string. A value that is not an integer makes int.Parse throw
            // before the limits are stored or loading starts.
            GlobalVariables.SelectedTableID = int.Parse(bestTable.tablenum);
            GlobalVariables.CurMinBet = bestTable.minBet;
            GlobalVariables.CurMaxBet = bestTable.maxBet;
            GlobalVariables.curBlackJackBetGroup = (Baccarat.BlackjackBetGroup)bestTable.betGroup;

            AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.blackjacklobby_quick_start_button, string.Empty);

            LoadingUIController.Instance.ShowBlackjackTableLoadingUI();
        }, (int)GlobalVariables.curBlackJackBetGroup);
    }
    #endregion
}
