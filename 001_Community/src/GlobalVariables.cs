public static class GlobalVariables
{
	public static string SID = "";
	public static bool IsLogin = false;
	public static string userLoginID = "";
	public static string userLoginPassword = "";
	public static LoginPacket loginPacket = new LoginPacket();
	public static int pushIndex = 0;
	public static bool isUserSit = false;
	public static GamePlayType gameType = GamePlayType.Null;
	public static BackButtonType backButtonType = BackButtonType.Null;
	public static int starclass = 0;
	public static int oldstarclass = 0;
	public static Baccarat.GameMode curGameMode = Baccarat.GameMode.Normal;
	public static Baccarat.BetGroup curBetGroup = Baccarat.BetGroup.Green;
	public static double CurMinBet = 0;
	public static double CurMaxBet = 0;
	public static int SelectedChipID = 0;
	public static int SelectedTableID = 0;
	public static string cardCuttingUser = "";
}
