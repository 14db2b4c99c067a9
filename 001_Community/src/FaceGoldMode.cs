/// <summary>
/// The lobby's game modes under the names the blackjack lobby compares GlobalVariables.curGameMode with.
/// </summary>
public static class FaceGoldMode
{
	public const Baccarat.GameMode CLASSIC = Baccarat.GameMode.Normal;
}
