/// <summary>
/// Selects a blackjack bet group and reloads the lobby (tables of that group and jackpot).
/// </summary>
public class BlackjackBattingSelectAction : ILobbyButtonAction {
    private Baccarat.BlackjackBetGroup bettingGrade;

    public BlackjackBattingSelectAction(Baccarat.BlackjackBetGroup grade) {
        this.bettingGrade = grade;
    }

    #region ILobbyButtonAction implementation

    public virtual void ClickAction()
    {
        AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.blackjacklobby_room_bet_table, string.Empty);

        GlobalVariables.curBlackJackBetGroup = this.bettingGrade;

        if (this.bettingGrade == Baccarat.BlackjackBetGroup.Red)
            EventManager.InvokeEvent(EventManager.EVENTTYPE.CommonPopupEvent, DynamicPopPacket.Type.BLACKJACK_EXPENSIVE);

        BlackjackLobbyGameController.Instance.CallStatus();
    }
    #endregion
}
