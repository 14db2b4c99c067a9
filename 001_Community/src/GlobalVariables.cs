public static class GlobalVariables
{
	public static string SID = "";
	public static bool IsLogin = false;
	public static string userLoginID = "";
	public static string userLoginPassword = "";
	public static LoginPacket loginPacket = new LoginPacket();
	public static int pushIndex = 0;
	public static int SlotStageID;
	public static int starclass;
	public static bool hasPermissionFB_publish_actions;
}
