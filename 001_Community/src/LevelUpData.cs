/// <summary>
/// A level-up notice: the user's id and their new level.
/// </summary>
public class LevelUpData
{
	public string userid;
	public int new_level;
}
