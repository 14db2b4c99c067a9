/// <summary>
/// Declares one operation that bets coins for a given chip model.
/// </summary>
public interface IBetAction
{
    void BetCoins(ChipModel chipModel);
}
