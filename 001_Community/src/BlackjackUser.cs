/*
 * Models one seat at a blackjack table, either a player or the dealer depending on isDealer, with
 * its identity, money, level and the cards dealt to it. Each dealt card arrives through
 * card_devide_end, which places it in the front or back hand, totals the hand with score_result,
 * shows bust or blackjack markers and plays a voice cue for the total. Betting methods pass
 * amounts to the chip controller and bet-money display, then send the sum of the wager fields to
 * PlayerInfo. Split moves the second card into cards_back; gameMode and splitMode then decide
 * which list is scored, and split_to_back moves play to the back hand. Player seats find their
 * panels through BlackjackGameController by userid, so userid must be set, as SetUser does, before
 * cards or results arrive.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System;
using UnityEngine;

public class BlackjackUser : MonoBehaviour
{

	/// <summary>
	/// Chooses the branch in most methods: true uses dealerData's card player and info panel, false
	/// looks up this seat's BlackjackUserData by userid.
	/// </summary>
	public bool isDealer = false;
	/// <summary>
	/// Read only on the dealer seat and in afterdealer2cardopen; it supplies the dealer's
	/// cardPlayer and gameInfo.
	/// </summary>
	public BlackjackUserData dealerData;

	public string  userid;
	public string userName;

	public double  	balance;
	public int    	level;

    /// <summary>
    /// Filled from the seat position (data.pos) in SetUser.
    /// </summary>
    public int    	sitNumber;
	public bool		isMine=false;

    /// <summary>
    /// Set by Jackpot and read by jackpotResultBalance, which pays or forfeits the jackpot bet and
    /// then clears it.
    /// </summary>
    bool isJackpot = false;
    /// <summary>
    /// Set in card_devide_end when a two-card hand is an ace plus a card of 10 or higher. It is
    /// passed to winGetBalance when paying a win, and Init clears it.
    /// </summary>
    bool _isBlackjack = false;

	public bool IsBlackjack{
		get{
			return _isBlackjack;
		}
	}

	/// <summary>
	/// In normal mode only cards_front is scored; in split mode splitMode picks cards_front or
	/// cards_back.
	/// </summary>
	public GameMode gameMode=GameMode.normal;

	public enum GameMode
	{
		normal,
		split
	}

	public enum SplitMode
	{
		front,
		back
	}

	/// <summary>
	/// The split hand that is being played; it starts at front and becomes back through
	/// split_to_back.
	/// </summary>
	public SplitMode splitMode = SplitMode.front;

	public GameObject userCards;

	/// <summary>
	/// Holds the normal hand, the first hand after a split, or the dealer's cards; result_direction
	/// and Init empty it between rounds.
	/// </summary>
	public List<Socket_Card> cards_front = new List<Socket_Card>();
	/// <summary>
	/// Holds the second split hand; card_split seeds it with the card moved from cards_front.
	/// </summary>
	public List<Socket_Card> cards_back = new List<Socket_Card>();

	public GameObject UICard;
	public GameObject UIChip;
	public GameObject UIGameInfo;

	/// <summary>
	/// Cached total labels for a player seat. card_split writes to both, so they must already have
	/// been found by an earlier card_devide_end on this seat; Init does not reset them.
	/// </summary>
	UILabel UIGameInfo_Label_front;
	UILabel UIGameInfo_Label_back;


	public GameObject UIInsuranceButton;
	public GameObject UIInsurance;

	public GameObject UICardPlayer;
	public GameObject UIBetZone;

	public GameObject UIProfile;
	public GameObject UIBetMoney;

	public GameObject UIBetting;

	public GameObject UIBettingGame;	

	public BlackjackPlayerInfo PlayerInfo;
	public BlackjackGameInfo GameInfo;

	public BlackjackUserChipController UserChip;

	public BlackjackBetMoney BetMoney;

    public GameObject UIButton_Stand;
    public GameObject UIButton_Hit;
    public GameObject UIButton_Split;
    public GameObject UIButton_Double;
    public GameObject UIButton_Clear;

    private GameObject selectedBetChip = null;

    private int prevChips;
    private int prevJackpotChips;

    /// <summary>
    /// Resets the per-round state: both modes, both hands and both flags. PlayerInfo is reset only
    /// when it is assigned.
    /// </summary>
    public void Init()
    {
		gameMode = GameMode.normal;
		splitMode = SplitMode.front;

		cards_front.Clear ();
		cards_back.Clear ();

        isJackpot = false;
		_isBlackjack = false;

		if (PlayerInfo) {
			PlayerInfo.Init ();
		}
    }
    /// <summary>
    /// Stores the new level and updates the profile. The common level-up event is raised only for
    /// the local player.
    /// </summary>
    public void LevelUp(bool isMine, int level, double reward = 0)
    {
        this.level = level;
        this.PlayerInfo.LevelUp(isMine, this.level, reward);
        if (isMine)
        {
            EventManager.InvokeEvent(EventManager.EVENTTYPE.CommonIngameUserLevelup, this.level, reward);
        }
    }
    /// <summary>
    /// The amount is shown on the jackpot or the main display, depending on isJackpot. For the
    /// local user's own seat it is also stored as the rebet amount for the next round.
    /// </summary>
    public void BetChip(double chips, bool isJackpot)
    {
        BlackjackUserData data = BlackjackGameController.GetUserData;

        if (isJackpot)
        {
            UserChip.bet_chip(chips, false, true);
            this.BetMoney.SetBetMoneyForJackpot(chips);

            // Only the local user's seat is compared, so bets by other seats never change the
            // stored rebet amounts.
            if (data != null && data.user == this)
                BlackjackGameController.RebetJackpotChip = chips;
        }
        else
        {
            UserChip.bet_chip(chips, false, false);
            this.BetMoney.SetBetMoney(chips);

            if (data != null && data.user == this)
                BlackjackGameController.RebetChip = chips;
        }

        // The shown total is main + jackpot + double + split + insurance. Example: a main bet of
        // 100 with a jackpot bet of 10 shows 110.
        PlayerInfo.SetBetting(UserChip.beted_chip + UserChip.beted_jackpot_chip + UserChip.beted_double + UserChip.beted_split + UserChip.beted_insurance);
    }
    /// <summary>
    /// beted_double is copied from the main bet before bet_chip runs, so the total sent to
    /// PlayerInfo already counts the double. Example: a main bet of 100 gives a double of 100 and a
    /// total of 200 plus any other wagers.
    /// </summary>
    public void BetDoubleChip()
    {
        UserChip.beted_double = UserChip.beted_chip;
        PlayerInfo.SetBetting(UserChip.beted_chip + UserChip.beted_jackpot_chip + UserChip.beted_double + UserChip.beted_split + UserChip.beted_insurance);
        UserChip.bet_chip(UserChip.beted_chip * 2, false, false);
        // Shows whatever beted_chip holds once bet_chip has run with twice the main bet.
        this.BetMoney.SetBetMoney(UserChip.beted_chip);
    }
    /// <summary>
    /// Ends at once when neither amount is positive. Otherwise it waits for the chip controller's
    /// rebet coroutine to finish before updating the displays and the total.
    /// </summary>
    public IEnumerator RebetChip(double chips, double jackpotChips)
    {
        if (chips <= 0 && jackpotChips <= 0)
            yield break;
        yield return StartCoroutine(UserChip.StartReBetSetting(chips, jackpotChips));
        this.BetMoney.SetBetMoney(chips);
        this.BetMoney.SetBetMoneyForJackpot(jackpotChips);
        BriredorDebug.Log("RebetChip :: chips :: " + chips);
        PlayerInfo.SetBetting(UserChip.beted_chip + UserChip.beted_jackpot_chip + UserChip.beted_double + UserChip.beted_split + UserChip.beted_insurance);
    }
    public void ClearChips()
    {
        BetMoney.Init();
		UserChip.clear_chip ();
		PlayerInfo.ClearBetting ();
    }
    /// <summary>
    /// insurance_betting runs first; the insurance amount is then set so that the total sent to
    /// PlayerInfo includes it.
    /// </summary>
    public void BetInsurance()
    {
        UserChip.insurance_betting();
        // Half of the main bet. Example: a bet of 100 adds 50.
        UserChip.beted_insurance = UserChip.beted_chip / 2.0f;
        PlayerInfo.SetBetting(UserChip.beted_chip + UserChip.beted_jackpot_chip + UserChip.beted_double + UserChip.beted_split + UserChip.beted_insurance);
    }
    /// <summary>
    /// After 0.2 s this shows the dealer's info panel if it is hidden; dealerData must be assigned.
    /// </summary>
    public IEnumerator afterdealer2cardopen()
    {
        yield return new WaitForSeconds(.2f);
        if (dealerData.gameInfo.gameObject.activeSelf == false)
            dealerData.gameInfo.gameObject.SetActive(true);
    }

    /// <summary>
    /// Waits 2 seconds so the result marker stays visible, then slides the active cards away in a
    /// staggered sequence, 0.1 s apart. Player seats also have their wager fields and card state
    /// reset. The dealer seat clears its cards and hides its info panel.
    /// </summary>
    public IEnumerator result_direction(bool isDealer = false)
    {
        yield return new WaitForSeconds(2f);

        BlackjackUserData userData = null;
            
        // Only player seats get userData; the dealer's stays null, so the final null-guarded block
        // is skipped for the dealer.
        if(!this.isDealer)
            userData = BlackjackGameController.GetUserDataForId(userid);


		int idx = 0;

        if (this.isDealer)
        {
            // Only active cards move, and idx counts only those. Example: the third active card
            // starts 0.2 s after the first.
            foreach (Transform obj in dealerData.cardPlayer.transform)
            {
				if (obj.gameObject.activeSelf) {
					Hashtable _hash = new Hashtable ();
					_hash.Add ("isLocal", true);
					_hash.Add ("position", new Vector3 (-30, 15, 0));
					_hash.Add ("time", 0.5f);
					_hash.Add ("delay", 0.1f * idx);
					iTween.MoveTo (obj.gameObject, _hash);
					idx++;
				}
            }
            // The tweens run over later frames, so the card player is reset right after they are
            // started.
            dealerData.cardPlayer.Init();


            foreach (Transform obj in dealerData.gameInfo.transform)
            {
                // The total label and the two backgrounds stay visible; every other direct child
                // is hidden.
                if (obj.gameObject.name == "Label_num" || obj.gameObject.name == "Sprite_bg01" || obj.gameObject.name == "Sprite_bg02")
                    continue;
                obj.gameObject.SetActive(false);
            }
            dealerData.gameInfo.gameObject.SetActive(false);
        }
        else
        {
			if (gameMode == GameMode.normal) {
				idx = 0;

				// In normal mode only the "normal" group animates. In split mode each hand group
				// restarts idx at 0, so both hands slide away side by side.
				foreach (Transform obj in userData.cardPlayer.gameObject.FindChildGameObject("normal").transform) {
					if (obj.gameObject.activeSelf) {

						Hashtable _hash = new Hashtable ();
						_hash.Add ("isLocal", true);
						_hash.Add ("position", new Vector3 (-30, 30, 0));
						_hash.Add ("time", 0.5f);
						_hash.Add ("delay", 0.1f * idx);
						iTween.MoveTo (obj.gameObject, _hash);

						idx++;
					}
				}
			} else if (gameMode == GameMode.split)
            {
				idx = 0;
                foreach (Transform obj in userData.cardPlayer.gameObject.FindChildGameObject("split/split_front").transform)
                {
					if (obj.gameObject.activeSelf) {

						Hashtable _hash = new Hashtable ();
						_hash.Add ("isLocal", true);
						_hash.Add ("position", new Vector3 (-30, 30, 0));
						_hash.Add ("time", 0.5f);
						_hash.Add ("delay", 0.1f * idx);
						iTween.MoveTo (obj.gameObject, _hash);
						idx++;
					}
                }

				// idx is reset so the back hand's delays start from zero rather than after the
				// front hand's cards.
				idx = 0;
				foreach (Transform obj in userData.cardPlayer.gameObject.FindChildGameObject("split/split_back").transform)
				{
					if (obj.gameObject.activeSelf) {

						Hashtable _hash = new Hashtable ();
						_hash.Add ("isLocal", true);
						_hash.Add ("position", new Vector3 (-30, 30, 0));
						_hash.Add ("time", 0.5f);
						_hash.Add ("delay", 0.1f * idx);
						iTween.MoveTo (obj.gameObject, _hash);
						idx++;
					}
				}
            }
            userData.betMoney.Init();

            foreach (Transform obj in userData.gameInfo.gameObject.FindChildGameObject("GameInfo_front").transform)
            {
                if (obj.gameObject.name == "Label_num" || obj.gameObject.name == "Sprite_bg01" || obj.gameObject.name == "Sprite_bg02")
                    continue;
                obj.gameObject.SetActive(false);
            }

            foreach (Transform obj in userData.gameInfo.gameObject.FindChildGameObject("GameInfo_back").transform)
            {
                if (obj.gameObject.name == "Label_num" || obj.gameObject.name == "Sprite_bg01" || obj.gameObject.name == "Sprite_bg02")
                    continue;
                obj.gameObject.SetActive(false);
            }

            // The wager fields are cleared directly on the seat data, including the pair bet,
            // which PlayerInfo's total does not count.
            userData.userChip.beted_chip = 0;
            userData.userChip.beted_pair_chip = 0;
            userData.userChip.beted_jackpot_chip = 0;
            userData.userChip.beted_insurance = 0;
            userData.userChip.beted_split = 0;
            userData.userChip.beted_double = 0;
            userData.cardPlayer.Init();

			userData.userInsurance.Hide ();

			// Init returns the seat to normal mode with empty hands, ready for the next deal.
			Init ();
        }

        if (userData != null)
        {
            userData.gameInfo.gameObject.SetActive(false);
            userData.cardPlayer.player_card_stack.Clear();
        }


		// For the dealer this is the only clearing of the hand, since Init runs only in the player
		// branch.
		cards_front.Clear ();
    }

	/// <summary>
	/// Runs once per dealt card. The gameMode and splitMode parameters choose the target list and
	/// animation, while score_result reads the fields of the same names.
	/// </summary>
	public IEnumerator card_devide_end(Socket_Card card, bool isDealer = false, GameMode gameMode = GameMode.normal, SplitMode splitMode = SplitMode.front) 
	{
		BriredorDebug.Log ("card_devide_end :: " + gameMode + " , " + splitMode);
		yield return new WaitForSeconds (0.3f);

		UICard.SetActive (false);
        if (this.isDealer)
        {
            dealerData.cardPlayer.gameObject.SetActive(true);

            dealerData.cardPlayer.change_card(card, this.isDealer, gameMode, splitMode);
            dealerData.cardPlayer.receive_card_ani(this.isDealer, gameMode, splitMode);

			cards_front.Add (card);

			BriredorDebug.Log ("cards_front[0].card ::  1 ::"+cards_front.Count);


			// The dealer's total panel appears only once the dealer holds two cards.
			if (cards_front.Count  >= 2 && !dealerData.gameInfo.gameObject.activeSelf) {
				dealerData.gameInfo.gameObject.SetActive (true);
			}

			UIGameInfo_Label_front = dealerData.gameInfo.gameObject.FindChildGameObject ("Label_num").GetComponent<UILabel>();
		}
		else
		{
            BlackjackUserData userData = BlackjackGameController.GetUserDataForId(userid);
			// An unknown userid ends the coroutine before the card is stored or scored.
			if (userData == null)
				yield break; 
			userData.cardPlayer.gameObject.SetActive (true);

            userData.cardPlayer.change_card(card, this.isDealer, gameMode, splitMode);
            userData.cardPlayer.receive_card_ani(this.isDealer, gameMode, splitMode);

			if (gameMode == GameMode.split) {
				if (splitMode == SplitMode.front) {
					cards_front.Add (card);
				} else {
					cards_back.Add (card);
				}
			} else {
				cards_front.Add (card);
			}


			if (userData.gameInfo.gameObject.activeSelf == false)
				userData.gameInfo.gameObject.SetActive (true);


			// The labels are looked up once and then reused for this seat.
			if (UIGameInfo_Label_front == null)
				UIGameInfo_Label_front = userData.gameInfo.gameObject.FindChildGameObject("GameInfo_front").FindChildGameObject ("Label_num").GetComponent<UILabel>();
			if (UIGameInfo_Label_back == null)
				UIGameInfo_Label_back = userData.gameInfo.gameObject.FindChildGameObject("GameInfo_back").FindChildGameObject ("Label_num").GetComponent<UILabel> ();



		}

		// r0 counts every ace as 1, so a bust means even the lowest total is over 21. Example: K,
		// 9, 5 gives 24.
		if (score_result ().r0 > 21) {
            SoundManager.PlayCappedSFX("BlackJack_Voice_Bust", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
			if (this.isDealer) {


                dealerData.gameInfo.gameObject.FindChildGameObject("state_Bust").SetActive(true);

			} else {
                var currentUser = BlackjackGameController.GetUserData;
                var userData = BlackjackGameController.GetUserDataForId(userid);
				if (gameMode == GameMode.split) {
					if (splitMode == SplitMode.front) {

						userData.gameInfo.gameObject.FindChildGameObject("GameInfo_front").FindChildGameObject ("state_Bust").SetActive (true);
						// Busting the front split hand moves play on to the back hand.
						split_to_back ();
					} else {

						userData.gameInfo.gameObject.FindChildGameObject("GameInfo_back").FindChildGameObject ("state_Bust").SetActive (true);
					}
				} else {
                    userData.gameInfo.gameObject.FindChildGameObject("GameInfo_front").FindChildGameObject("state_Bust").SetActive(true);

				}

                // Only the local user's own seat disables its action buttons on a bust.
                if (currentUser != null && currentUser.user.userid == userData.user.userid)
                    EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackGameButtonEnable, false);
			}
		} else {
			BriredorDebug.Log ("## max :: "+score_result ().max);
            int checkCardNum = 0;

            // The spoken total is r0, replaced by r1 when there is an ace and r1 does not bust.
            // Example: A+6 gives r0 7 and r1 17, so 17 is spoken; A+6+9 gives r0 16 and r1 26, so
            // 16 is spoken.
            checkCardNum = score_result().r0;

            if (score_result().r1 != 0)
                if (score_result().r1 <= 21)
                    checkCardNum = score_result().r1;
            // A total outside 1 to 21 matches no case and plays nothing.
            switch (checkCardNum)
            {
                case 1:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_1", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 2:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_2", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 3:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_3", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 4:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_4", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 5:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_5", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 6:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_6", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 7:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_7", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 8:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_8", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 9:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_9", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 10:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_10", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 11:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_11", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 12:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_12", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 13:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_13", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 14:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_14", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 15:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_15", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 16:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_16", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 17:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_17", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 18:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_18", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 19:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_19", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 20:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_20", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                case 21:
                    SoundManager.PlayCappedSFX("BlackJack_Voice_21", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                    break;
                default:
                    break;
            }

            if (this.isDealer)
            {
                // Uses the display string, so a soft hand shows both totals, as in "7/17".
                dealerData.gameInfo.gameObject.FindChildGameObject("Label_num").GetComponent<UILabel>().text = score_result().str;

                // After the dealer's first card, it waits 1.2 s for each seated player (3 players
                // wait 3.6 s) before dealing the face-down second card.
                if (cards_front.Count == 1)
                {
                    yield return new WaitForSeconds(1.2f * BlackjackGameController.GetDicPlayerUserData.Count);

                    // If the hand was cleared during the wait, for example by result_direction,
                    // the rest is dropped.
                    if (cards_front.Count == 0)
                        yield break;

                    UICard.SetActive(true);
                    UICard.GetComponent<Animation>().Play("card_devide_dealer");

                    // 딜러 첫 카드
                    EventManager.InvokeEvent(EventManager.EVENTTYPE.BlackjackCardRemain, -1);

                    yield return new WaitForSeconds(0.5f);

                    if (cards_front.Count == 0)
                        yield break;

                    UICard.SetActive(false);
                    dealerData.cardPlayer.gameObject.FindChildGameObject("Card02").SetActive(true);

                    // Only a first card with cardNum 10 or higher starts dealer_secondcard_squiz;
                    // an ace (1) does not.
                    if (cards_front[0].card.cardNum >= 10)
                    {
                        StartCoroutine(dealer_secondcard_squiz());
                    }
                }
                else if (cards_front.Count == 2)
                {
                    // A dealer blackjack needs exactly two cards, one ace (1) and one card of 10
                    // or higher, in either order.
                    if ((cards_front[0].card.cardNum == 1 && cards_front[1].card.cardNum >= 10) || (cards_front[0].card.cardNum >= 10 && cards_front[1].card.cardNum == 1))
                    {
						
						_isBlackjack = true;

#pragma warning disable 0618
                        dealerData.gameInfo.gameObject.FindChildGameObject("state_BlackJack").SetActive(true);
                        SoundManager.PlayCappedSFX("BlackJack_Table_Blackjack", "Blackjack_Table", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                        SoundManager.PlayCappedSFX("BlackJack_Voice_BlackJack", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
#pragma warning restore 0618
                    }
                }
            }
            else
            {
                BlackjackUserData userData = BlackjackGameController.GetUserDataForId(userid);

                //블랙잭 체크
                if (splitMode == SplitMode.front)
                {
                    // A player blackjack is flagged only for two cards in normal mode; split hands
                    // are never marked.
                    if (cards_front.Count == 2 && gameMode == GameMode.normal)
                    {
                        if ((cards_front[0].card.cardNum == 1 && cards_front[1].card.cardNum >= 10) || (cards_front[0].card.cardNum >= 10 && cards_front[1].card.cardNum == 1))
                        {
                            _isBlackjack = true;
                            userData.gameInfo.gameObject.FindChildGameObject("GameInfo_front").FindChildGameObject("state_BlackJack").SetActive(true);
                            userData.gameInfo.SetCardResult(SplitMode.front);
                            SoundManager.PlayCappedSFX("BlackJack_Table_Blackjack", "Blackjack_Table", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                            SoundManager.PlayCappedSFX("BlackJack_Voice_BlackJack", "Blackjack_Voice", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
                        }
                    }
                }

                //게임 정보 업데이트
                GameInfo.SetCardNum(score_result().r0, score_result().r1, splitMode);

				// Only r0 is checked, so a soft 21 such as A+10 (r0 11) does not move play to the
				// back hand here.
				if (score_result ().r0 == 21 && gameMode == GameMode.split && !isDealer && splitMode == SplitMode.front) {
					split_to_back ();
				} 
            }
		}
	}

	/// <summary>
	/// Later cards and scores use cards_back once this runs. It also starts the switch animations
	/// on the info panel, chips, bet display and split card group.
	/// </summary>
	public void split_to_back()
	{
        var userData = BlackjackGameController.GetUserDataForId(userid);

        BriredorDebug.Log("split_to_back");
		splitMode = SplitMode.back;

        userData.gameInfo.ChangeSplit();
        userData.userChip.ChangeSplitAnim();
        userData.betMoney.ChangeSplitAnim();
        userData.cardPlayer.gameObject.FindChildGameObject("split").GetComponent<Animation>().Play("ani_Card_split01");
	}

	/// <summary>
	/// r0 counts all aces as 1; r1 counts one ace as 11 and stays 0 when there is no ace; max
	/// counts every ace as 11; str is the text shown on the label.
	/// </summary>
	struct ScoreRtn
	{
		public int r0, r1, max;
		public string str;
	}

	/// <summary>
	/// The hand is chosen from the gameMode and splitMode fields: normal mode and the front split
	/// hand use cards_front, and the back split hand uses cards_back.
	/// </summary>
	ScoreRtn score_result()
	{
		ScoreRtn scorertn = new ScoreRtn ();
		List<Socket_Card> cards;
		List<Socket_Card> cards_ace;

		if (gameMode == GameMode.normal) {
			cards = cards_front;
			cards_ace = cards_front.FindAll (delegate(Socket_Card card) {
				return card.card.cardNum == 1;
			});
		} else {
			if (splitMode == SplitMode.front) {
				cards = cards_front;
				cards_ace = cards_front.FindAll (delegate(Socket_Card card) {
					return card.card.cardNum == 1;
				});
			} else {
				cards = cards_back;
				cards_ace = cards_back.FindAll (delegate(Socket_Card card) {
					return card.card.cardNum == 1;
				});
			}
		}


		// An ace adds 11, a cardNum above 10 adds 10, and any other card adds its number.
		foreach (Socket_Card card in cards) {
			if (card.card.cardNum == 1) {
				scorertn.max = scorertn.max + 11;
			} else if (card.card.cardNum > 10) {
				scorertn.max = scorertn.max + 10;
			} else {
				scorertn.max = scorertn.max + card.card.cardNum;
			}
		}

		// Examples: A, A, 9 gives max 31, r0 11 and r1 21, so str is "21". A+5 gives r0 6 and r1
		// 16, so str is "6/16". A+5+9 gives r0 15 and r1 25, so str is "15".
		if (cards_ace.Count > 0) {
			scorertn.r0 = scorertn.max - 10 * cards_ace.Count;
			scorertn.r1 = scorertn.max - 10 * (cards_ace.Count - 1);

			if (scorertn.r0 == 21 || scorertn.r1 == 21) {
				scorertn.str = "21";
			} else if (scorertn.r0 > 21) {
				scorertn.str = scorertn.r1.ToString ();
			} else if (scorertn.r1 > 21) {
				scorertn.str = scorertn.r0.ToString ();
			} else {
				scorertn.str = scorertn.r0.ToString () + "/" + scorertn.r1.ToString ();
			}
		} else {
			// Without aces r1 stays 0, which card_devide_end treats as "no alternative total".
			scorertn.r0 = scorertn.max;
			scorertn.str = scorertn.max.ToString ();
		}

		BriredorDebug.Log ("## result card num :: r0 :: " + scorertn.r0 + ", r1 :: " + scorertn.r1+", max :: "+scorertn.max);
		return scorertn;
	}

	public IEnumerator dealer_secondcard_squiz()
	{
		// The final 1 s wait only delays when the coroutine finishes, for callers that yield on
		// it.
		yield return new WaitForSeconds (.3f);
		dealerData.cardPlayer.GetComponent<Animation> ().Play ("ani_CardDealer_view");
		yield return new WaitForSeconds (1f);
	}


	/// <summary>
	/// The chip payout uses the blackjack flag. The win marker goes on the hand splitIndex names (0
	/// front, anything else back), and the round cleanup starts.
	/// </summary>
	public void win(double balance, int splitIndex)
	{
        var user = BlackjackGameController.GetUserDataForId(userid);
        
        StartCoroutine(user.userChip.winGetBalance(splitIndex, _isBlackjack));
		GameObject obj= Display_title ("state_Win", splitIndex);
        StartCoroutine("result_direction", userid=="dealer"?true:false);
	}

	/// <summary>
	/// A loss starts the chip loss animation for that hand, then the cleanup coroutine and the lose
	/// marker.
	/// </summary>
	public void lose(double balance, int splitIndex)
	{
        var user = BlackjackGameController.GetUserDataForId(userid);

        StartCoroutine(user.userChip.lose(splitIndex));

        StartCoroutine("result_direction", userid=="dealer"?true:false);
		Display_title ("state_Lose", splitIndex);
	}

	/// <summary>
	/// A push returns the chips for that hand, then starts the cleanup and shows the push marker.
	/// </summary>
	public void push(double balance, int splitIndex)
	{
        var user = BlackjackGameController.GetUserDataForId(userid);
        
        StartCoroutine(user.userChip.push(splitIndex));
        StartCoroutine("result_direction", userid=="dealer"?true:false);
		Display_title ("state_Push", splitIndex);
	}

	/// <summary>
	/// Passes the insurance outcome to the chip controller of the seat found by userid.
	/// </summary>
	public void insuranceResult(bool isWin)
	{
        var user = BlackjackGameController.GetUserDataForId(userid);

        StartCoroutine(user.userChip.insuranceResultSetting(isWin));
	}

    /// <summary>
    /// Pays the jackpot bet only if Jackpot ran since the last call, otherwise forfeits it; either
    /// way the flag is cleared.
    /// </summary>
    public void jackpotResultBalance()
    {
        var user = BlackjackGameController.GetUserDataForId(userid);
        if (isJackpot)
        {
            StartCoroutine(user.userChip.win_jackpot_get_balance());

        }
        else
        {
            StartCoroutine(user.userChip.loseJackpot());

        }
        isJackpot = false;
    }
	/// <summary>
	/// Shows the jackpot marker on the front hand with the amount as plain number text.
	/// </summary>
	public void Jackpot(double amount)
	{
		isJackpot = true;
		GameObject obj=Display_title ("state_Jackpot");

		UILabel label = obj.FindChildGameObject ("Label_gold").GetComponent<UILabel> ();
		label.text = amount.ToString ();
        SoundManager.PlayCappedSFX("BlackJack_Table_Jackpot_Grand_Effect", "Blackjack_Table", float.MaxValue, float.MaxValue, new Vector3(0, 0, 0));
	}

	/// <summary>
	/// card_split runs first so the hands exist before the chip and display animations. beted_split
	/// grows by the main bet; example: a main bet of 100 adds 100 to the total.
	/// </summary>
	public void Split()
	{
		card_split ();
		GameInfo.StartSplit ();
		UserChip.BettingForSplit ();
		UserChip.StartSplitAnim ();
		BetMoney.StartSplitAnim ();
        BetMoney.SetBetMoneyForSplit(UserChip.beted_chip);
		UserChip.beted_split += UserChip.beted_chip;
		PlayerInfo.SetBetting (UserChip.beted_chip + UserChip.beted_jackpot_chip + UserChip.beted_double + UserChip.beted_split + UserChip.beted_insurance);
	}

	/// <summary>
	/// Needs at least two cards in cards_front and the cached labels. The second card moves to the
	/// back hand, and both labels show the first card's value: a cardNum of 12 shows "10", and an
	/// ace shows "1/11".
	/// </summary>
	public void card_split()
	{
		gameMode = GameMode.split;
		splitMode = SplitMode.front;

		cards_back.Add (cards_front [1]);
		cards_front.RemoveAt (1);

		string num = "0";
		if (cards_front [0].card.cardNum > 10)
			num = "10";
		else if (cards_front [0].card.cardNum == 1)
			num = "1/11";
		else
			num = cards_front [0].card.cardNum.ToString ();
		
		UIGameInfo_Label_front.text = num;
		UIGameInfo_Label_back.text = num;
	}

	/// <summary>
	/// splitIndex 0 uses the front panel and any other value uses the back panel. If that hand's
	/// bust marker is showing, nothing is shown and null is returned.
	/// </summary>
	public GameObject Display_title(string title, int splitIndex=0)
	{
        BlackjackUserData userData = BlackjackGameController.GetUserDataForId(userid);
        GameObject _obj=null;

		BriredorDebug.Log("## Display_title - splitMode :: "+splitMode);
		if (splitIndex == 0) {
			if (userData.gameInfo.gameObject.FindChildGameObject("GameInfo_front").FindChildGameObject("state_Bust").activeSelf == false)
				_obj = userData.gameInfo.gameObject.FindChildGameObject("GameInfo_front").FindChildGameObject(title);
		} else {
			if (userData.gameInfo.gameObject.FindChildGameObject("GameInfo_back").FindChildGameObject("state_Bust").activeSelf== false)
				_obj = userData.gameInfo.gameObject.FindChildGameObject("GameInfo_back").FindChildGameObject(title);

		}

        if(_obj)
		    _obj.SetActive (true);

		return _obj;
	}

	/// <summary>
	/// After the delay the title is shown on the front hand only.
	/// </summary>
	public IEnumerator Display_title_delay(string title, float delay)
	{
		yield return new WaitForSeconds (delay);
		Display_title (title,0);

	}

	/// <summary>
	/// Copies the seat data and names the GameObject after the userid. PlayerInfo's money display
	/// starts at the seat balance.
	/// </summary>
	public void SetUser(Socket_Sit data, bool isMy)
	{
		gameObject.name = "BlackjackUser_"+data.userid;

		userid = data.userid;

        userName = data.name;
		balance = data.balance;
        sitNumber = data.pos;

        level = data.level;

        PlayerInfo.userMoney = balance;
		BriredorDebug.Log ("data.balance :: "+data.balance);
	}
}
