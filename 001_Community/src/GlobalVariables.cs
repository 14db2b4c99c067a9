/// <summary>
/// Static state shared across scenes: the login session, the game type and back target, the table
/// and chip selection, the bet group and its limits, and the card-cutting user.
/// </summary>
public static class GlobalVariables
{
	public static string SID = "";
	public static bool IsLogin = false;
	public static string userLoginID = "";
	public static string userLoginPassword = "";
	/// <summary>
	/// Starts as an empty packet, so it is not null before login.
	/// </summary>
	public static LoginPacket loginPacket = new LoginPacket();
	public static int pushIndex = 0;
	public static GamePlayType gameType;
	public static BackButtonType backButtonType;
	public static int starclass = 1;
	public static int oldstarclass = 1;
	public static double server_Time;
	public static System.DateTime login_Time;
	public static bool isHotDealTime;
	public static UIButton[] staticBuyButtons = new UIButton[6];
	public static UIButton dynamicBuyButton;
	public static bool hasPermissionFB_publish_actions;
	public static int SlotStageID;
	public static string APIKey = "";
	public static bool isUserSit = false;
	public static Baccarat.GameMode curGameMode = Baccarat.GameMode.Normal;
	public static Baccarat.BetGroup curBetGroup = Baccarat.BetGroup.Green;
	/// <summary>
	/// Set from the chosen bet group's limits when a lobby table is joined; both are 0 until then.
	/// </summary>
	public static double CurMinBet = 0;
	public static double CurMaxBet = 0;
	public static int SelectedChipID = 0;
	public static int SelectedTableID = 0;
	/// <summary>
	/// Set by the table's shuffle event and compared with this user's uid to decide whether this
	/// client cuts the cards.
	/// </summary>
	public static string cardCuttingUser = "";
	public static Baccarat.BlackjackBetGroup curBlackJackBetGroup;
	public static double curJackpotMoney;
	public static int sequenceNum = 0;
	public static System.Collections.Generic.List<UIButton> bonusGameRestartButtonList = new System.Collections.Generic.List<UIButton>();
}
