using Baccarat;
using UnityEngine;

/// <summary>
/// The baccarat table's screen: the win image and number, the table info, betting and the open cards.
/// The betting buttons bet the table's minimum on their spot.
/// </summary>
public class TableUIController : MonoBehaviour
{
	public static TableUIController Instance;

	public GameObject myWinImage;
	public WinNumberView winNumber;
	public TableInfoView tableInfoView;
	public GameObject bettingButtons;
	public UILabel playerOpenLabel;
	public UILabel bankerOpenLabel;

	private int playerOpen;
	private int bankerOpen;

	void Awake()
	{
		Instance = this;
	}

	public void BetPlayer()
	{
		SocketDBManager.Instance.SendBet(Location.Player, GlobalVariables.CurMinBet);
	}

	public void BetBanker()
	{
		SocketDBManager.Instance.SendBet(Location.Banker, GlobalVariables.CurMinBet);
	}

	public void BettingEnd()
	{
		bettingButtons.SetActive(false);
		playerOpen = bankerOpen = 0;
	}

	public void CardOpen(HandType hand)
	{
		if (hand == HandType.Player)
			playerOpenLabel.text = (++playerOpen).ToString();
		else
			bankerOpenLabel.text = (++bankerOpen).ToString();
	}
}
