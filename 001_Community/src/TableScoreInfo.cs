public class TableScoreInfo
{
	public int cards;
	public Table.Score[] scoreboard;
}
