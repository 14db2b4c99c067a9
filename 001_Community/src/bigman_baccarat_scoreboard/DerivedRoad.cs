using System.Collections.Generic;

namespace bigman_baccarat_scoreboard
{
	/// <summary>
	/// A road drawn from the big road's columns (big eye 1, small 2, cockroach 3 columns back): each
	/// new big-road entry gives one RED or BLUE mark, placed by the big road's own rules.
	/// </summary>
	public class DerivedRoad
	{
		protected BigRoad bigRoad;
		private int back;
		private int seen;
		private BigRoad marks = new BigRoad();

		protected DerivedRoad(int back)
		{
			this.back = back;
		}

		protected void create(BigRoad road, int rows, int cols)
		{
			marks.createBigRoad(rows, cols);
			reset(road);
		}

		public void reset(BigRoad road)
		{
			bigRoad = road;
			marks.reset();
			seen = 0;
		}

		public EtcResult win()
		{
			int count = 0;
			foreach (int len in bigRoad.columns)
				count += len;
			EtcResult result = new EtcResult();
			if (count == seen)
				return result;
			seen = count;
			result.result = BigRoad.Compare(bigRoad.columns, back);
			if (result.result != EtcResult.Result.NON)
			{
				BigRoadResult cell = marks.win(result.result == EtcResult.Result.RED ? BigRoad.Win.Banker : BigRoad.Win.Player);
				result.row = cell.row;
				result.col = cell.col;
			}
			return result;
		}
	}
}
