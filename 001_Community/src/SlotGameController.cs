public static class SlotGameController
{
	public static double userMoney;
	public static SlotStageName currentStageName;
	public static int freeSpinCount;
	public static bool freeSpining;
	public static double curBetMoney;
	public static int curLineNum;
}
