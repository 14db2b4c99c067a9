namespace bigman_baccarat_scoreboard
{
	/// <summary>
	/// A cell of a road: row runs to the right, col runs down.
	/// </summary>
	public class BigRoadResult
	{
		public int row;
		public int col;
	}
}
