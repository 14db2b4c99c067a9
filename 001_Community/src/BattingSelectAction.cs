/// <summary>
/// Handles a click on a baccarat lobby bet-group button. It stores the chosen group and that
/// group's min and max bet in GlobalVariables, and selects the chip whose value equals the min bet.
/// It then highlights the matching button, grays the other two, and asks the server again for the
/// table list and jackpot. The group is fixed when the object is built, so every ClickAction
/// repeats the same choice. The table-list and jackpot requests do not wait for each other, so
/// their callbacks can update the UI in either order.
/// </summary>
public class BattingSelectAction : ILobbyButtonAction {
    /// <summary>
    /// Used both as the GlobalVariables group value and, cast to int, as the key into
    /// TableBetGroupInfos, so that group's entry must already be loaded.
    /// </summary>
    private Baccarat.BetGroup bettingGrade;

    public BattingSelectAction(Baccarat.BetGroup grade) {
        this.bettingGrade = grade;
    }

    #region ILobbyButtonAction implementation

    public virtual void ClickAction()
    {
        AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.baccaratlobby_room_bet_table_select, string.Empty);

        GlobalVariables.curBetGroup = this.bettingGrade;

        // TableBetGroupInfos is filled by LobbyGameController.GetLobbyTables, keyed by each
        // group's ID, so a click that comes before that load has no limits to read.
        GlobalVariables.CurMinBet = GameInfoManager.Instance.TableBetGroupInfos[(int)this.bettingGrade].Min_Bet;
        GlobalVariables.CurMaxBet = GameInfoManager.Instance.TableBetGroupInfos[(int)this.bettingGrade].Max_Bet;

        // The loop never breaks, so if several chips equal the min bet the last one enumerated
        // wins. If none matches, or ChipInfos has not arrived yet, SelectedChipID keeps its old
        // value.
        foreach (Baccarat.ChipInfomation chipInfo in GameInfoManager.Instance.ChipInfos.Values)
        {
            if (chipInfo.User_Chip == GlobalVariables.CurMinBet)
                GlobalVariables.SelectedChipID = (int)chipInfo.ID;
        }

        // Each branch gives the chosen button a white label and a visible sprite and grays and
        // hides the other two. A group other than Green, Blue or Red leaves the buttons as they
        // were.
        if (this.bettingGrade == Baccarat.BetGroup.Green)
        {
            LobbyUIController.Instance.greenBetGroupButtonView.betGroupLabel.color = UnityEngine.Color.white;
            LobbyUIController.Instance.blueBetGroupButtonView.betGroupLabel.color = UnityEngine.Color.gray;
            LobbyUIController.Instance.redBetGroupButtonView.betGroupLabel.color = UnityEngine.Color.gray;

            LobbyUIController.Instance.greenBetGroupButtonView.betGroupSprite.gameObject.SetActive(true);
            LobbyUIController.Instance.blueBetGroupButtonView.betGroupSprite.gameObject.SetActive(false);
            LobbyUIController.Instance.redBetGroupButtonView.betGroupSprite.gameObject.SetActive(false);
        }
		else if(this.bettingGrade == Baccarat.BetGroup.Blue) 
        {
            LobbyUIController.Instance.greenBetGroupButtonView.betGroupLabel.color = UnityEngine.Color.gray;
            LobbyUIController.Instance.blueBetGroupButtonView.betGroupLabel.color = UnityEngine.Color.white;
            LobbyUIController.Instance.redBetGroupButtonView.betGroupLabel.color = UnityEngine.Color.gray;

            LobbyUIController.Instance.greenBetGroupButtonView.betGroupSprite.gameObject.SetActive(false);
            LobbyUIController.Instance.blueBetGroupButtonView.betGroupSprite.gameObject.SetActive(true);
            LobbyUIController.Instance.redBetGroupButtonView.betGroupSprite.gameObject.SetActive(false);
        }
        else if (this.bettingGrade == Baccarat.BetGroup.Red)
        {
            LobbyUIController.Instance.greenBetGroupButtonView.betGroupLabel.color = UnityEngine.Color.gray;
            LobbyUIController.Instance.blueBetGroupButtonView.betGroupLabel.color = UnityEngine.Color.gray;
            LobbyUIController.Instance.redBetGroupButtonView.betGroupLabel.color = UnityEngine.Color.white;

            LobbyUIController.Instance.greenBetGroupButtonView.betGroupSprite.gameObject.SetActive(false);
            LobbyUIController.Instance.blueBetGroupButtonView.betGroupSprite.gameObject.SetActive(false);
            LobbyUIController.Instance.redBetGroupButtonView.betGroupSprite.gameObject.SetActive(true);

            // Only the Red group also raises a common popup event, with the BLACKJACK_EXPENSIVE
            // popup type.
            EventManager.InvokeEvent(EventManager.EVENTTYPE.CommonPopupEvent, DynamicPopPacket.Type.BLACKJACK_EXPENSIVE);
        }

		// Sends the curBetGroup just set above with the current game mode. The callback empties
		// the cached lobby tables before refilling them by table number, so the list shows only
		// this group's tables.
		DBManager.Instance.lobbyTables((tableArr) => 
        {
			GameInfoManager.Instance.LobbyTablesInfo.Datas.Clear();

			foreach(LobbyTable table in tableArr.data )
			{
				GameInfoManager.Instance.LobbyTablesInfo.Datas.Add(table.num, table);
			}

			LobbyUIController.Instance.SetTableListView();

		}, (int)GlobalVariables.curGameMode, (int)GlobalVariables.curBetGroup);
		    
        DBManager.Instance.GetJackpotInfo((jackpotInfo) =>
        {
            LobbyUIController.Instance.SetJackpotInfo(jackpotInfo.grand_jackpot);
        });
    }
    #endregion
}
