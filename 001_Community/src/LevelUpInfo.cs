[System.Serializable]
public class LevelUpInfo
{
	public int new_level;
	public int slot_max_bet;
	public int time_bonus;
	public double bonus_coins;
}
