/// <summary>
/// A table bet group: its id, bet range and minimum level.
/// </summary>
public class TableBetGroupInfomation
{
	public long ID;
	public double Min_Bet;
	public double Max_Bet;
	public int Min_Level;
}
