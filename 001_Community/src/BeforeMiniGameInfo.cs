/*
 * Saved state of an unfinished bonus game, from which RollOrDie restores position, money, bet and
 * rolls left.
 */
using System.Runtime.Serialization.Json;

public class BeforeMiniGameInfo
{
    public int bet_lines;
    public double bet_money;
    public double cumulative_money;
    public int current_id;
    public double earned_money;
    public int game_id;
    public int status;
    public int step;
    public int trigger_symbol_count;

    public BonusGameContents[] contents;
}
