using System.Collections.Generic;

namespace bigman_baccarat_scoreboard
{
	/// <summary>
	/// The big road: the same winner goes down, turning right at the bottom or onto a taken cell and then
	/// going on right; a new winner starts the next column; a tie stays on the last cell.
	/// </summary>
	public class BigRoad
	{
		public enum Win
		{
			Player,
			Banker,
			Tie
		}

		public static BigRoad instance = new BigRoad();

		// Length of each column of the same winner, as the derived roads read them.
		public List<int> columns = new List<int>();
		public Win lastWin = Win.Tie;

		private Win?[,] grid = new Win?[0, 0];
		private int columnStart;
		private BigRoadResult last = new BigRoadResult();

		public void createBigRoad(int rows, int cols)
		{
			grid = new Win?[rows, cols];
			reset();
		}

		public void reset()
		{
			System.Array.Clear(grid, 0, grid.Length);
			columns.Clear();
			lastWin = Win.Tie;
			columnStart = 0;
			last = new BigRoadResult();
		}

		public BigRoadResult win(Win winner)
		{
			if (winner != Win.Tie)
			{
				if (columns.Count == 0)
				{
					last = new BigRoadResult();
					columns.Add(1);
				}
				else if (winner != lastWin)
				{
					columnStart++;
					last = new BigRoadResult { row = columnStart };
					columns.Add(1);
				}
				else
				{
					bool down = last.row == columnStart && last.col + 1 < grid.GetLength(1) && grid[last.row, last.col + 1] == null;
					last = down ? new BigRoadResult { row = last.row, col = last.col + 1 } : new BigRoadResult { row = last.row + 1, col = last.col };
					columns[columns.Count - 1]++;
				}
				grid[last.row, last.col] = winner;
				lastWin = winner;
			}
			return new BigRoadResult { row = last.row, col = last.col };
		}

		/// <summary>
		/// The colour a derived road gives the last entry of these columns, comparing with the column
		/// `back` columns before: a new column compares the lengths of the two columns before it,
		/// a longer column whether the compared column reaches as far.
		/// </summary>
		public static EtcResult.Result Compare(List<int> cols, int back)
		{
			int c = cols.Count - 1;
			int r = c < 0 ? 0 : cols[c] - 1;
			if (r == 0)
			{
				if (c - back - 1 < 0)
					return EtcResult.Result.NON;
				return cols[c - 1] == cols[c - 1 - back] ? EtcResult.Result.RED : EtcResult.Result.BLUE;
			}
			if (c - back < 0)
				return EtcResult.Result.NON;
			return cols[c - back] == r ? EtcResult.Result.BLUE : EtcResult.Result.RED;
		}
	}
}
