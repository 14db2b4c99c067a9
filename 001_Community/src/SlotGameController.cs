public static class SlotGameController
{
	public static double userMoney;
}
