/// <summary>
/// Jackpot tiers, from Mini to Grand in declaration order.
/// </summary>
public enum JackpotType
{
	Mini,
	Major,
	Grand,
}
