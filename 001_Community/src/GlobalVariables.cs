public static class GlobalVariables
{
	public static string SID = "";
	public static bool IsLogin = false;
	public static string userLoginID = "";
	public static string userLoginPassword = "";
	public static LoginPacket loginPacket = new LoginPacket();
	public static int pushIndex = 0;
	public static bool hasPermissionFB_publish_actions = false;
	public static int SlotStageID = 0;
	public static int sequenceNum = 0;
	public static System.Collections.Generic.List<UIButton> bonusGameRestartButtonList = new System.Collections.Generic.List<UIButton>();
}
