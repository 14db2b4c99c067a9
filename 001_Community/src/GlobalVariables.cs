public static class GlobalVariables
{
	public static string SID = "";
	public static bool IsLogin = false;
	public static string userLoginID = "";
	public static string userLoginPassword = "";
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
}
