/*
 * Works out the marks the big eye, small and cockroach roads would get if the next hand went to
 * the Player or to the Banker. PredictWin builds two possible column lists, one for each winner,
 * and passes each to BigRoad.Compare at depths 1, 2 and 3. createForecast and reset only store the
 * road and set all six predictions back to NON.
 */
using System.Collections.Generic;

namespace bigman_baccarat_scoreboard
{
	/// <summary>
	/// What the big eye, small and cockroach roads would mark if the next hand went to the Player or
	/// to the Banker.
	/// </summary>
	public class ForeCast
	{
		public static ForeCast instance = new ForeCast();

		public BigRoad PredictBigRoad;

		public EtcResult.Result PredictBigEyePlayer, PredictBigEyeBanker;
		public EtcResult.Result PredictSmallEyePlayer, PredictSmallEyeBanker;
		public EtcResult.Result PredictCockroachPlayer, PredictCockroachBanker;

		public void createForecast(BigRoad road, int rows, int cols)
		{
			reset(road);
		}

		public void reset(BigRoad road)
		{
			PredictBigRoad = road;
			PredictBigEyePlayer = PredictBigEyeBanker = EtcResult.Result.NON;
			PredictSmallEyePlayer = PredictSmallEyeBanker = EtcResult.Result.NON;
			PredictCockroachPlayer = PredictCockroachBanker = EtcResult.Result.NON;
		}

		public void PredictWin(BigRoad road)
		{
			List<int> player = Next(road, BigRoad.Win.Player);
			List<int> banker = Next(road, BigRoad.Win.Banker);
			PredictBigEyePlayer = BigRoad.Compare(player, 1);
			PredictBigEyeBanker = BigRoad.Compare(banker, 1);
			PredictSmallEyePlayer = BigRoad.Compare(player, 2);
			PredictSmallEyeBanker = BigRoad.Compare(banker, 2);
			PredictCockroachPlayer = BigRoad.Compare(player, 3);
			PredictCockroachBanker = BigRoad.Compare(banker, 3);
		}

		/// <summary>
		/// Copies road.columns, so the real road is not changed. If the winner repeats lastWin, the
		/// copy's last column grows by one; otherwise a new column of length 1 is added. For
		/// example, with columns [3,1] and lastWin Player, Player gives [3,2] and Banker gives
		/// [3,1,1]. An empty road always gets a new column [1].
		/// </summary>
		private static List<int> Next(BigRoad road, BigRoad.Win winner)
		{
			List<int> cols = new List<int>(road.columns);
			if (cols.Count > 0 && road.lastWin == winner)
				cols[cols.Count - 1]++;
			else
				cols.Add(1);
			return cols;
		}
	}
}
