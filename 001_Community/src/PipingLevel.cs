/// <summary>
/// One step of a card squeeze as it goes to the table server: level 0 to 100.
/// </summary>
public class PipingLevel
{
	public string tablenum;
	public string userid;
	public int level;
	public bool modeChange;
	public Baccarat.CardOrder order;
	public Piping.PipingMode mode;
	public Piping.Type type;
}
