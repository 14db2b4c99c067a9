/*
 * Applies table server events to the baccarat scene. OnTableEvent parses each event's JSON with
 * LitJson and switches on the event name, passing the data on to UserController for seats,
 * TableUIController for betting and opened hands, CardShuffle for shuffle and burn, the cards
 * array for dealt cards and the current table's scoreboard for results. Each dealt card is
 * revealed through its Piping's open action, which shows the face and reports the card's hand.
 * Unknown event names are ignored.
 */
using Baccarat;
using LitJson;
using UnityEngine;

/// <summary>
/// The baccarat table's controller: hands the table server's events (through SocketDBManager) on to
/// the seats, the table's screen, the dealt cards (cards, in CardOrder), the shuffle and cut and the
/// big road; the back button leaves the table.
/// </summary>
public class GameController : GameObjectSingleton<GameController>
{
	public Piping[] cards;
	public BigRoadMarker bigRoadMarker;

	protected override void Awake()
	{
		base.Awake();
		// These are set in Awake, so the global game type and the back-button target point at
		// baccarat as soon as the controller exists.
		GlobalVariables.gameType = GamePlayType.Baccarat;
		GlobalVariables.backButtonType = BackButtonType.BaccaratLobby;
	}

	/// <summary>
	/// Leaves the table (when its socket is up) and loads the lobby.
	/// </summary>
	public void GoToLobby()
	{
		if (SocketDBManager.Instance != null)
			SocketDBManager.Instance.SendExit();
		LoadingUIController.Instance.LoadingUIRoot.SetActive(true);
		LoadingUIController.Instance.LoadingUIRoot.GetComponent<LobbyLoading>().BaccaratLobbyLoadingStart();
	}

	public void OnTableEvent(string name, string json)
	{
		JsonData data = JsonMapper.ToObject(json);
		switch (name)
		{
			case "enter":
				foreach (JsonData user in data["users"])
					UserController.Instance.EnterUser(JsonMapper.ToObject<PririlinUserInfo>(user.ToJson()));
				break;
			case "shuffle":
				GlobalVariables.cardCuttingUser = (string)data["userid"];
				CardShuffle.Instance.cardShuffles.SetActive(true);
				CardShuffle.Instance.cardShuffleBG.SetActive(true);
				CardShuffle.Instance.cardCutting.gameObject.SetActive(true);
				// Init is told whether this client's user is the one named by the shuffle event as
				// the cutter.
				CardShuffle.Instance.cardCutting.Init(GlobalVariables.cardCuttingUser == GameInfoManager.Instance.UserInfo.useruid);
				break;
			case "burn":
				CardShuffle.Instance.DrawCards((int)data["num"], (CardType)(int)data["type"]);
				break;
			case "betting_start":
				foreach (JsonData user in data["users"])
					UserController.Instance.RestoreUserInfo(JsonMapper.ToObject<PririlinUserInfo>(user.ToJson()));
				UserController.Instance.UpdateEnterUser();
				UserController.Instance.BettingStartAnimation();
				TableUIController.Instance.bettingButtons.SetActive(true);
				// When betting starts, every card left from the last round is hidden.
				foreach (Piping card in cards)
					card.gameObject.SetActive(false);
				break;
			case "bet":
				UserController.Instance.Bet(JsonMapper.ToObject<BetUser>(json));
				break;
			case "betting_end":
				TableUIController.Instance.BettingEnd();
				break;
			case "card":
				// order indexes the cards array directly, so cards must be laid out in the
				// server's deal order; a value outside the array throws.
				Piping piping = cards[(int)data["order"]];
				piping.card.cardNumber = (int)data["num"];
				// type picks the suit texture by position: 0 spade, 1 clover, 2 diamond, 3 heart.
				piping.card.cardTexture = new[] { CardShuffle.Instance.spadeTexture, CardShuffle.Instance.cloverTexture, CardShuffle.Instance.diamondTexture, CardShuffle.Instance.heartTexture }[(int)data["type"]];
				// The card is dealt face down with squeeze off. The open action set below shows
				// the face and passes the card's hand to the table UI.
				piping.card.IsOpen = false;
				piping.gameObject.SetActive(true);
				piping.PipingOn(false);
				piping.PipingCardOpenAction = () =>
				{
					piping.card.SetTexture();
					TableUIController.Instance.CardOpen(piping.card.handType);
				};
				// When open is true the card turns at once instead of waiting for a squeeze.
				if ((bool)data["open"])
					piping.PipinCardOpen();
				break;
			case "piping_start":
				string pip = (string)data["userid"];
				if (pip != "")
				{
					UserController.Instance.SetPipingUser((HandType)(int)data["hand"], pip);
					UserController.Instance.PipingStart(pip);
				}
				// An empty userid skips the seat updates. The hand's closed cards get squeeze
				// turned on only when the squeezer is this client's user.
				foreach (Piping card in ClosedCards((HandType)(int)data["hand"]))
					card.PipingOn(pip == GameInfoManager.Instance.UserInfo.useruid);
				break;
			case "piping_end":
				UserController.Instance.PipingEnd((string)data["userid"]);
				// Ending a squeeze opens whatever cards of that hand are still closed.
				foreach (Piping card in ClosedCards((HandType)(int)data["hand"]))
					card.PipinCardOpen();
				break;
			case "result":
				GameInfoManager.Instance.GameResultInfo = JsonMapper.ToObject<BaccaratGameResult>(json);
				UserController.Instance.NaturalWinner();
				UserController.Instance.RoyalWinner();
				UserController.Instance.Payout();
				// The round's score is added to the current table's scoreboard before the big road
				// redraws from it.
				GameInfoManager.Instance.CurTableInfo.table.scoreboard.Add((Table.Score)(int)data["score"]);
				bigRoadMarker.UpdateScoreBoard();
				break;
		}
	}

	/// <summary>
	/// Returns the hand's cards that are dealt (active) and not yet open.
	/// </summary>
	Piping[] ClosedCards(HandType hand)
	{
		return System.Array.FindAll(cards, c => c.card.handType == hand && c.gameObject.activeSelf && !c.card.IsOpen);
	}
}
