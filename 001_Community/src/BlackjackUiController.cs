/*
 * Drives the blackjack table's on-screen controls from game events and turns player taps into
 * outgoing socket events. Awake subscribes two handlers to EventManager: onUserStateEvent handles
 * seating, betting phases, turns and level-ups, and onGameStateEvent handles the shoe count, room
 * info, action-button enabling and insurance. OnDestroy removes the same subscriptions. Player
 * taps for sit, stand, bet, deal, rebet, card actions and insurance are checked against local
 * state and then raised as BlackjackSendSocket events instead of being sent directly. isSit and
 * currentUserData are set once the sit event's seat matches BlackjackGameController.UserPosIndex,
 * and most of these paths depend on them.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class BlackjackUiController : GameObjectSingleton<BlackjackUiController>
{
    [SerializeField]
    private GameObject sitButton;

    [SerializeField]
    private GameObject insurancePopup;

    [SerializeField]
    private GameObject bettingBettingUi;
    [SerializeField]
    private GameObject bettingGameUi;

    [SerializeField]
    private UIButton btnUserStand;

    [SerializeField]
    private UIButton btnHitCard;
    [SerializeField]
    private UIButton btnStandCard;
    [SerializeField]
    private UIButton btnSplitCard;
    [SerializeField]
    private UIButton btnDoubleCard;

    [SerializeField]
    private UIButton btnDeal;
    [SerializeField]
    private UIButton btnRebet;

    [SerializeField]
    private UILabel labelRemainCard;
    [SerializeField]
    private UILabel labelTableNum;
    [SerializeField]
    private UILabel labelMinBet;
    [SerializeField]
    private UILabel labelMaxBet;

    [SerializeField]
    private SpriteRenderer srTable;

    [SerializeField]
    private List<BlackjackChip> listChipSelect = new List<BlackjackChip>();

    [SerializeField]
    private List<Sprite> listTableColorSprite = new List<Sprite>();

    [SerializeField]
    private GameObject popupLevelup;

    [SerializeField]
    private UILabel labelLaevelUp;

    /// <summary>
    /// True only after a sit event whose seat number equals BlackjackGameController.UserPosIndex.
    /// It is cleared when the local player stands. SelectChip, SendDeal, SendBetClear and the bet
    /// checks all refuse to act while it is false.
    /// </summary>
    private bool isSit = false;

    /// <summary>
    /// Shoe count shown in labelRemainCard. It starts at 0 even though Init writes "312" into the
    /// label, and it is only changed by BlackjackCardRemain events.
    /// </summary>
    private int m_cardRemain = 0;

    /// <summary>
    /// Slot in listChipSelect that is currently highlighted. It survives standing up and sitting
    /// down again, so the sit and bet-start handlers can reselect the same slot.
    /// </summary>
    private int selectChipIndex = 0;
    
    /// <summary>
    /// Value of the highlighted chip, which each tap on the bet button adds to the current bet. It
    /// starts at 10 and OnDestroy resets it to 10, but the sit handler overwrites it with the real
    /// chip value.
    /// </summary>
    private double selectChipBalance = 10f;

    /// <summary>
    /// Seat data for the local player, taken from BlackjackGameController.GetUserData on sitting
    /// and set to null when that same user id stands. The bet, rebet, deal and insurance paths read
    /// its chip and money fields.
    /// </summary>
    private BlackjackUserData currentUserData;

    /// <summary>
    /// Chip values and sprite names, one row per bet group (GlobalVariables.curBlackJackBetGroup)
    /// and one column per chip slot. For example, group 1 gives the five slots 1,000, 5,000,
    /// 10,000, 50,000 and 100,000. The group must be 0 to 2 and listChipSelect can hold at most
    /// five entries, or the lookup goes out of range.
    /// </summary>
    private ChipMenuData[,] arrChipGroup = new ChipMenuData[3, 5]{
        {
            new ChipMenuData(100f, "Btn100Default"),
            new ChipMenuData(500f, "Btn500Default"),
            new ChipMenuData(1000f, "Btn1KDefault"),
            new ChipMenuData(5000f, "Btn5KDefault"),
            new ChipMenuData(10000f, "Btn10KDefault")
        }, {
            new ChipMenuData(1000f, "Btn1KDefault"),
            new ChipMenuData(5000f, "Btn5KDefault"),
            new ChipMenuData(10000f, "Btn10KDefault"),
            new ChipMenuData(50000f, "Btn50KDefault"),
            new ChipMenuData(100000f, "Btn100KDefault")
        }, {
            new ChipMenuData(10000f, "Btn10KDefault"),
            new ChipMenuData(50000f, "Btn50KDefault"),
            new ChipMenuData(100000f, "Btn100KDefault"),
            new ChipMenuData(500000f, "Btn500KDefault"),
            new ChipMenuData(1000000f, "Btn1MDefault")
        }
    };

    protected override void Awake()
    {
        base.Awake();

        // Sit and stand, the betting phases, turn, action, result, sit-button checks and level-up
        // all go to onUserStateEvent. The list must stay identical to the one in OnDestroy so no
        // handler outlives this object.
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackUserSit, onUserStateEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackUserStand, onUserStateEvent);

        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackUserBetStart, onUserStateEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackUserBetStop, onUserStateEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackUserBetting, onUserStateEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackUserDeal, onUserStateEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackUserTurn, onUserStateEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackUserAction, onUserStateEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackUserResult, onUserStateEvent);
        
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackCheckSit, onUserStateEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.CommonIngameUserLevelup, onUserStateEvent);
        
        // Table-wide state (shoe count, room info, action-button enabling, insurance prompt, game
        // init) goes to onGameStateEvent.
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackCardRemain, onGameStateEvent);
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackRoomInfo, onGameStateEvent);
        
        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackGameButtonEnable, onGameStateEvent);

        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackInsuranceChoice, onGameStateEvent);

        EventManager.RegisterListener(EventManager.EVENTTYPE.BlackjackGameInit, onGameStateEvent);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Static-looking state is reset here as well, so a fresh table starts unseated with the
        // default chip value.
        selectChipBalance = 10f;
        isSit = false;

        EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackUserSit, onUserStateEvent);
        EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackUserStand, onUserStateEvent);

        EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackUserBetStart, onUserStateEvent);
        EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackUserBetStop, onUserStateEvent);
        EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackUserBetting, onUserStateEvent);
        EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackUserDeal, onUserStateEvent);
        EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackUserTurn, onUserStateEvent);
        EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackUserAction, onUserStateEvent);
        EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackUserResult, onUserStateEvent);
        EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackCheckSit, onUserStateEvent);
        EventManager.UnregisterListener(EventManager.EVENTTYPE.CommonIngameUserLevelup, onUserStateEvent);

        EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackCardRemain, onGameStateEvent);
        EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackRoomInfo, onGameStateEvent);
        EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackGameButtonEnable, onGameStateEvent);
        EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackInsuranceChoice, onGameStateEvent);

        EventManager.UnregisterListener(EventManager.EVENTTYPE.BlackjackGameInit, onGameStateEvent);
    }
    
    private void Start ()
    {
        Init();
    }
    
    public void Init()
    {
        // Placeholder shoe count until the first BlackjackCardRemain event arrives.
        labelRemainCard.text = "312";
        
        // No seat can bet before the sit event enables the local player's buttons.
        for (int i = 0; i < BlackjackGameController.GetListUserData.Count; i++)
        {
            BlackjackUserData tData = BlackjackGameController.GetListUserData[i];
            
            tData.btnBet.isEnabled = false;
            tData.btnJackpotBet.isEnabled = false;
        }

        // The chip menu and the table sprite both follow the current bet group, so they must be
        // refreshed whenever the group changes.
        ChipMenuInit();
        ChangeTableColor();
    }

    private void ChipMenuInit()
    {
        for (int i = 0; i < listChipSelect.Count; i++)
        {
            BlackjackChip menuObj = listChipSelect[i];

            // Each chip slot gets its value and sprite from the current bet group's row in
            // arrChipGroup.
            menuObj.ChangeChip(arrChipGroup[(int)GlobalVariables.curBlackJackBetGroup, i].balance, arrChipGroup[(int)GlobalVariables.curBlackJackBetGroup, i].spriteName);
        }
        
        // SelectChip returns early while isSit is false, so on first load this call changes
        // nothing. The highlight is applied later by the sit and bet-start handlers.
        SelectChip(listChipSelect[selectChipIndex]);
    }
    
    private void ChangeTableColor()
    {
        srTable.sprite = listTableColorSprite[(int)GlobalVariables.curBlackJackBetGroup];
    }
    
    public void SendSit(GameObject sitObj)
    {
        // The tracking event is sent before the connection check, so it is recorded even when the
        // sit request is not sent.
        AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.inblackjack_sit_start, string.Empty);
        
        if (checkSocketSendException(EventManager.EVENTTYPE.BlackjackSendSocketSit))
        {
            return;
        }

        // Seat buttons are hidden straight away so a second seat cannot be tapped while the
        // request is pending. The sit event shows them again as needed.
        checkSitBtn(false);
        
        // The seat number is the part of the tapped object's name after its first 11 characters.
        // If that part is not an integer, int.Parse throws.
        string sitNum = sitObj.name.Substring(11);
        // The seat is stored before the request is sent, so the incoming BlackjackUserSit event
        // can recognise it as the local player's seat.
        BlackjackGameController.UserPosIndex = int.Parse(sitNum);
        
        EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackSendSocketSit, BlackjackGameController.UserPosIndex);
    }
    
    public void SendStand()
    {
        BriredorDebug.Log("SendStand - isSit :: " + isSit + ", BlackjackGameController.IsPlaying :: " + BlackjackGameController.IsPlaying);
        
        AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.inblackjack_standup_start, string.Empty);
        
        // Standing up is only allowed between rounds. A sit request with seat 0 stands in for the
        // stand request, and the sit buttons are shown again locally without waiting for the
        // server.
        if ( isSit == true && BlackjackGameController.IsPlaying == false)
        {
            EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackSendSocketSit, 0);

            checkSitBtn(true);
            isSit = false;

            Facebook.Unity.FB.LogAppEvent(FBAppEventCode.inblackjack_standup_start);
        }
    }
    
    public void SendDeal()
    {
        BriredorDebug.Log("isSit :: " + isSit);
        
        if (isSit == false)
        {
            return;
        }
        
        // Sends the main and side bets already placed, cast to int. Any fractional part is
        // dropped.
        EventManager.InvokeEvent( EventManager.EVENTTYPE.BlackjackSendSocketDeal, (int)currentUserData.userChip.beted_chip, (int)currentUserData.userChip.beted_jackpot_chip );
    }

    public void SendBetClear()
    {
        if (isSit == false)
        {
            return;
        }
        
        // Clearing bets also forgets the stored rebet amounts and swaps the Rebet button back to
        // Deal.
        BlackjackGameController.RebetChip = 0f;
        BlackjackGameController.RebetJackpotChip = 0f;
        
        rebetBtnState(false);
        
        // A bet of 0 on the normal stake clears the main bet on the server.
        EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackSendSocketBet, 0d, BlackjackUserChipController.settle_type.normal);
    }

    public void SendBet(double chips = 0.0f)
    {
        // The check uses the chip value in slot 0 of the params. The amount actually sent is the
        // running total: the current main bet plus the selected chip. For example, 3,000 already
        // bet plus a 1,000 chip sends 4,000.
        if (checkSocketSendException(EventManager.EVENTTYPE.BlackjackSendSocketBet, selectChipBalance, BlackjackUserChipController.settle_type.normal))
        {
            return;
        }
        EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackSendSocketBet, currentUserData.userChip.beted_chip + selectChipBalance, BlackjackUserChipController.settle_type.normal);
    }

    public void SendBetForJackpot(double chips = 0.0f)
    {
        // Same flow as SendBet but for the jackpot side bet. The amount sent adds
        // selectChipBalance to beted_jackpot_chip, so the chips argument only reaches the check.
        if (checkSocketSendException(EventManager.EVENTTYPE.BlackjackSendSocketBet, chips, BlackjackUserChipController.settle_type.jackpot))
        {
            return;
        }
        EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackSendSocketBet, currentUserData.userChip.beted_jackpot_chip + selectChipBalance, BlackjackUserChipController.settle_type.jackpot);
    }

    public void SendRebet()
    {
        // The affordability check uses the combined main and jackpot rebet. For example, 5,000 +
        // 500 needs at least 5,500 of CurrentUserMoney.
        double tChip = BlackjackGameController.RebetChip + BlackjackGameController.RebetJackpotChip;

        if (checkSocketSendException(EventManager.EVENTTYPE.BlackjackSendSocketRebet, tChip))
        {
            return;
        }
        
        EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackSendSocketRebet, (int)BlackjackGameController.RebetChip, (int)BlackjackGameController.RebetJackpotChip);
    }

    public void SelectChip(BlackjackChip chipObj)
    {
        BriredorDebug.Log("## SelectChip :: isSit :: " + isSit);
        if ( isSit == false)
        {
            return;
        }
        
        // The chip's value becomes the amount added per bet tap. The loop then records its slot
        // and highlights only that chip, matched by reference.
        selectChipBalance = chipObj.balance;
        
        for (int i = 0; i < listChipSelect.Count; i++)
        {
            if ( listChipSelect[ i ] == chipObj)
            {
                selectChipIndex = i;
            }
            listChipSelect[i].SetSelect( listChipSelect[ i ] == chipObj);
        }
    }

    public void SendCardHit()
    {
        // Every card action sends its verb, plays its button sound and disables all four action
        // buttons. They stay disabled until a later turn or button-enable event turns them back
        // on, which blocks double sends.
        EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackSendSocketAction, "hit");

        SoundManager.PlayCappedSFX("BlackJack_Table_Hit_Button", "Blackjack_Table");
        
        allBettingGameBtnEnable(false);
    }
    
    public void SendCardStand()
    {
        EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackSendSocketAction, "stand");
        
        SoundManager.PlayCappedSFX("BlackJack_Table_Stand_Button", "Blackjack_Table");
        
        allBettingGameBtnEnable(false);
    }
    
    public void SendCardSplit()
    {
        EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackSendSocketAction, "split");
        
        SoundManager.PlayCappedSFX("BlackJack_Table_Split_Button", "Blackjack_Table");

        allBettingGameBtnEnable(false);
    }
    
    public void SendCardDouble()
    {
        EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackSendSocketAction, "double");
        
        SoundManager.PlayCappedSFX("BlackJack_Table_Double_Button", "Blackjack_Table");

        allBettingGameBtnEnable(false);
    }
    
    public void SendInsuranceOk()
    {
        // Both insurance answers close the popup as soon as the answer is sent.
        EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackSendSocketInsurance, 
            Socket_Insurance.Answer.insurance);
        
        showInsurancePopup(false);

        SoundManager.PlayCappedSFX("BlackJack_Table_Insurance_Yes_Button", "Blackjack_Table");
    }
    
    public void SendInsurancePass()
    {
        EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackSendSocketInsurance, 
            Socket_Insurance.Answer.no);

        showInsurancePopup(false);

        SoundManager.PlayCappedSFX("BlackJack_Table_Insurance_No_Button", "Blackjack_Table");
    }
    
    private void onUserStateEvent(EventManager.EVENTTYPE type, params object[] pars)
    {
        switch (type)
        {
            case EventManager.EVENTTYPE.BlackjackUserSit:
            {
                // The sit event covers both sitting and standing. A sitNumber above 0 means the
                // seat is now taken, and 0 or less means it was vacated.
                BlackjackUserData tData = (BlackjackUserData)pars[ 0 ];

                // 앉은 유저의 번호가 0 보다 크면 앉은것이다.
                if (tData.user.sitNumber > 0)
                {
                    // 앉은 곳이 ID 일치 되면 나인줄 안다.
                    if (BlackjackGameController.UserPosIndex == tData.user.sitNumber)
                    {
                        // Only the local player's seat gets the highlight, the chip value restore
                        // and the enabled bet buttons. Every seated player gets their info panel
                        // shown and their chip display reset.
                        isSit = true;
                        selectChipBalance = listChipSelect[selectChipIndex].balance;
                        tData.playerInfo.SetActiveSelect(true);
                        
                        currentUserData = BlackjackGameController.GetUserData;

                        currentUserData.btnBet.isEnabled = true;
                        currentUserData.btnJackpotBet.isEnabled = true;
                    }
                    
                    tData.playerInfo.ShowPlayerInfo(tData.user.userName, tData.user.balance, tData.user.level);
                    tData.userChip.Init();
                }
                else
                {
                    // 자리 일어날 때 보여지는 카드 리셋
                    for (int i = 0; i < tData.cardPlayer.transform.childCount; i++)
                    {
                        // Hides every card object under the vacated seat's card holder so the
                        // previous hand is not left on the table.
                        tData.cardPlayer.transform.GetChild(i).gameObject.SetActive(false);
                    }

                    tData.playerInfo.HidePlayerInfo();
                    tData.gameInfo.gameObject.SetActive(false);

                    tData.btnBet.isEnabled = false;
                    tData.btnJackpotBet.isEnabled = false;

                    tData.user.ClearChips();
                    
                    tData.playerInfo.SetActiveSelect(false);

                    tData.playerInfo.gameObject.SetActive(false);
                    tData.gameInfo.gameObject.SetActive(false);
                    tData.betMoney.Init();

                    // Local reset happens only when the vacated seat belongs to the same user id
                    // as currentUserData. The betting panel is then restored and the seat index
                    // goes back to 0.
                    if ( currentUserData != null && currentUserData.user.userid == tData.user.userid)
                    {
                        isSit = false;
                        BlackjackGameController.UserPosIndex = 0;
                        
                        tData.playerInfo.SetActiveSelect(false);

                        bettingGameUiState(false, false, false, false, false);
                        
                        currentUserData = null;
                    }
                }
                
                BriredorDebug.Log("issit :: " + isSit);
                
                // Sit buttons are shown only when the local player is not seated. checkSitBtn does
                // nothing while a round is playing.
                checkSitBtn(!isSit);
                break;
            }

            case EventManager.EVENTTYPE.BlackjackUserBetStart:
            {
                if ( currentUserData != null )
                {
                    // A player whose money is below the table minimum is stood up automatically.
                    // The early return skips the rest of the bet-start setup.
                    if (currentUserData.playerInfo.userMoney < GlobalVariables.CurMinBet)
                    {
                        SendStand();
                        return;
                    }
                    
                    currentUserData.btnBet.isEnabled = true;
                    currentUserData.btnJackpotBet.isEnabled = true;
                }
                btnUserStand.isEnabled = true;
                
                // Rebet is withdrawn when the stored rebet total exceeds the player's money.
                // rebetBtnState(false) also zeroes the stored amounts if the Rebet button was
                // visible.
                if ( currentUserData != null && ( BlackjackGameController.RebetChip + BlackjackGameController.RebetJackpotChip ) > currentUserData.playerInfo.userMoney )
                {
                    rebetBtnState ( false );
                }

                // Switches back to the betting panel and reapplies the chip highlight, which
                // SelectChip only does while seated.
                bettingGameUiState(false, false, false, false, false);

                SelectChip( listChipSelect[ selectChipIndex ] );
                break;
            }
            
            case EventManager.EVENTTYPE.BlackjackUserBetStop:
            {
                if ( currentUserData != null )
                {
                    currentUserData.btnBet.isEnabled = false;
                    currentUserData.btnJackpotBet.isEnabled = false;
                }
                // The stand button is locked only if betting stopped with a round actually in
                // play.
                if (BlackjackGameController.IsPlaying)
                {
                    btnUserStand.isEnabled = false;
                }
                // Betting is closed, so the game panel is shown with every action button disabled
                // until the player's turn.
                bettingGameUiState(true, false, false, false, false);
                break;
            }
            
            case EventManager.EVENTTYPE.BlackjackUserBetting:
            {
                // Placing a new bet replaces the rebet offer with the Deal button.
                rebetBtnState(false);
                break;
            }
            
            case EventManager.EVENTTYPE.BlackjackUserDeal:
            {
                btnUserStand.isEnabled = false;
                
                // After a deal the Rebet button takes Deal's place for the next round.
                rebetBtnState(true);
                
                bettingGameUiState(true, false, false, false, false);
                break;
            }
            
            case EventManager.EVENTTYPE.BlackjackUserTurn:
            {
                // If the main bet is more than the player's money, only hit and stand are offered,
                // because split and double both need a second stake. Otherwise the event's first
                // and second parameters decide split and double.
                if ( currentUserData != null && ( currentUserData.userChip.beted_chip ) > currentUserData.playerInfo.CurrentUserMoney)
                {
                    bettingGameUiState(true, true, true, false, false);
                }
                else
                {
                    bool btnSplitActive = (bool)pars[ 0 ];
                    bool btnDoubleActive = (bool)pars[ 1 ];

                    bettingGameUiState(true, true, true, btnSplitActive, btnDoubleActive);
                }

                break;
            }
            
            case EventManager.EVENTTYPE.BlackjackUserAction:
            {
                bettingGameUiState(true, false, false, false, false);
                break;
            }
            
            case EventManager.EVENTTYPE.BlackjackUserResult:
                // Round results only trigger a refresh of the star-point display.
                EventManager.InvokeEvent( EventManager.EVENTTYPE.CommonSetStarPointUI );
                break;
            
            case EventManager.EVENTTYPE.BlackjackCheckSit:
                bool isShow = (bool)pars[ 0 ];
                checkSitBtn(isShow);
                break;

            case EventManager.EVENTTYPE.BlackjackUserStand:
                SendStand();
                break;

            case EventManager.EVENTTYPE.CommonIngameUserLevelup:
            {
                // The level comes from the first parameter and is shown on the level-up popup. The
                // second parameter must be a boxed double or the cast throws.
                int level = (int)pars[ 0 ];
                double balance = ( double )pars[ 1 ];
                
                popupLevelup.SetActive( true );
                labelLaevelUp.text = level.ToString();
                break;
            }
        }
    }
    
    private void onGameStateEvent(EventManager.EVENTTYPE type, params object[] pars)
    {
        switch (type)
        {
            case EventManager.EVENTTYPE.BlackjackCardRemain:
            {
                // A negative value counts one card off the shoe. Any other non-zero value replaces
                // the count outright, and 0 leaves it unchanged. For example, with 250 remaining,
                // -1 gives 249 and 312 resets it to 312.
                int cards = (int)pars[ 0 ];

                if (cards < 0 && m_cardRemain != 0)
                {
                    m_cardRemain--;
                }
                else if (cards != 0)
                {
                    m_cardRemain = cards;
                }
                
                // N0 formatting adds thousands separators and no decimals.
                labelRemainCard.text = string.Format("{0:N0}", m_cardRemain);

                break;
            }
            
            case EventManager.EVENTTYPE.BlackjackRoomInfo:
            {
                BriredorDebug.Log("GlobalVariables.SelectedTableID :: " + GlobalVariables.SelectedTableID);

                labelTableNum.text = GlobalVariables.SelectedTableID.ToString();
                
                // Min and max bets go through BlackjackGameController.GetConvertChipValue. The
                // string it returns is placed into the labels.
                string convertedMinBet = BlackjackGameController.GetConvertChipValue(GlobalVariables.CurMinBet);
                labelMinBet.text = string.Format("{0:N0}", convertedMinBet);

                convertedMinBet = BlackjackGameController.GetConvertChipValue(GlobalVariables.CurMaxBet);
                labelMaxBet.text = string.Format("{0:N0}", convertedMinBet);
                break;
            }

            case EventManager.EVENTTYPE.BlackjackGameButtonEnable:
            {
                bool isEnable = (bool)pars[ 0 ];
                allBettingGameBtnEnable(isEnable);
                break;
            }
            
            case EventManager.EVENTTYPE.BlackjackInsuranceChoice:
            {
                // The insurance popup is offered only to a seated player in a live round whose
                // money covers the main bet, since the insurance is paid from it. The event's
                // first parameter shows or hides the popup.
                if (BlackjackGameController.IsPlaying && isSit && currentUserData != null && 
                    currentUserData.userChip.beted_chip <= currentUserData.playerInfo.CurrentUserMoney)
                {
                    // insurance 구매 여부 창 띄우기
                    showInsurancePopup((bool)pars[ 0 ]);
                }

                break;
            }

            case EventManager.EVENTTYPE.BlackjackGameInit:
            {
                break;
            }
        }
    }
    
    private void checkSitBtn(bool isShow)
    {
        BriredorDebug.Log("checkSitBtn :: " + isShow);
        
        // Seat buttons are left untouched during a round, so sit and stand changes made mid-round
        // don't show until a later call.
        if ( BlackjackGameController.IsPlaying == true)
        {
            return;
        }

        sitButton.SetActive(isShow);

        if (isShow)
        {
            for (int i = 0; i < BlackjackGameController.GetListUserData.Count; i++)
            {
                BlackjackUserData tData = BlackjackGameController.GetListUserData[i];

                // When shown, each taken seat hides its sit button. Each empty seat shows its sit
                // button and hides any leftover player info.
                if (tData.isSit == true)
                {
                    tData.btnSit.SetActive( false );
                }
                else
                {
                    tData.btnSit.SetActive( true );
                    
                    tData.playerInfo.HidePlayerInfo();
                }
            }
        }
    }

    private void allBettingGameBtnEnable(bool isEnable)
    { 
        btnHitCard.isEnabled = isEnable;
        btnStandCard.isEnabled = isEnable;
        btnSplitCard.isEnabled = isEnable;
        btnDoubleCard.isEnabled = isEnable;
    }

    private void rebetBtnState(bool isShow)
    {
        // Hiding a visible Rebet button discards the stored rebet amounts, so a rebet offer that
        // was withdrawn cannot be used later. Deal and Rebet are always shown one at a time.
        if (! isShow && btnRebet.gameObject.activeSelf)
        {
            BlackjackGameController.RebetChip = 0f;
            BlackjackGameController.RebetJackpotChip = 0f;
        }

        btnDeal.gameObject.SetActive(! isShow);
        btnRebet.gameObject.SetActive(isShow);
    }

    private void bettingGameUiState(bool isShow, bool isHit = false, bool isStand = false, bool isSplit = false, bool isDouble = false)
    {
        // The betting panel and the game panel are shown one at a time. The four action buttons
        // are looked up by child name on each call, and only when the game panel is active.
        bettingBettingUi.SetActive(!isShow);
        bettingGameUi.SetActive(isShow);

        if ( bettingGameUi.activeSelf )
        {
            bettingGameUi.FindChildGameObject("Button_Stand").GetComponent<UIButton>().isEnabled = isStand;
            bettingGameUi.FindChildGameObject("Button_Hit").GetComponent<UIButton>().isEnabled = isHit;
            bettingGameUi.FindChildGameObject("Button_Split").GetComponent<UIButton>().isEnabled = isSplit;
            bettingGameUi.FindChildGameObject("Button_X2Double").GetComponent<UIButton>().isEnabled = isDouble;
        }
    }

    private void showInsurancePopup(bool isShow)
    {
        insurancePopup.SetActive(isShow);
    }
    
    private bool checkSocketSendException(EventManager.EVENTTYPE eventType, params object[] param)
    {
        switch (eventType)
        {
            case EventManager.EVENTTYPE.BlackjackSendSocketSit:
            {
                // For a sit request, a client that exists but is disconnected raises the
                // connection-error popup event.
                if (BlackjackSocketManager.Instance.client != null && BlackjackSocketManager.Instance.client.IsConnected == false)
                {
                    EventManager.InvokeEvent( EventManager.EVENTTYPE.CommonConnectException, ConnectPopupManager.ConnectMsgType.Error );
                }

                break;
            }

            case EventManager.EVENTTYPE.BlackjackSendSocketBet:
            {
                double chip = (double)param[ 0 ];
                // The second parameter is a boxed settle_type and is unboxed through int.
                BlackjackUserChipController.settle_type settleType = (BlackjackUserChipController.settle_type)(int)param[ 1 ];

                // Checks run in order, and the first one that fails blocks the bet. First, the
                // player's money must cover the selected chip. Next, the main bet must not go
                // above CurMaxBet, and only this case shows a message, table message entry 3. The
                // jackpot bet must stay within a tenth of CurMaxBet, for example 10,000 when the
                // maximum is 100,000. A jackpot bet also needs a main bet already placed, and the
                // player must be seated.
                if (currentUserData.playerInfo.CurrentUserMoney - selectChipBalance < 0)
                {
                    return true;
                }

                if (settleType == BlackjackUserChipController.settle_type.normal &&
                    currentUserData.userChip.beted_chip + selectChipBalance > GlobalVariables.CurMaxBet)
                {
                    string tMsg = TableManager.Instance.TableMessage.Datas[3].Text_USA;
                    TextMessageController.Instance.SetTextMessage(tMsg);
                    return true;
                }

                if ( settleType == BlackjackUserChipController.settle_type.jackpot && currentUserData.userChip.beted_jackpot_chip + selectChipBalance > GlobalVariables.CurMaxBet / 10f)
                {
                    return true;
                }

                if (settleType == BlackjackUserChipController.settle_type.jackpot && currentUserData.userChip.beted_chip == 0.0f)
                {
                    return true;
                }

                if ( isSit == false)
                {
                    return true;
                }

                break;
            }

            case EventManager.EVENTTYPE.BlackjackSendSocketRebet:
            {
                double rebet = (double)param[ 0 ];

                // A rebet is blocked when the combined rebet amount is more than CurrentUserMoney.
                if (currentUserData.playerInfo.CurrentUserMoney - rebet < 0)
                {
                    return true;
                }

                break;
            }
        }

        return false;
    }
}
