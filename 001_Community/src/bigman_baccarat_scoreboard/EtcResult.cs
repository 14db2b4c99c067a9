namespace bigman_baccarat_scoreboard
{
	/// <summary>
	/// A mark of a derived road (big eye, small, cockroach): NON places nothing.
	/// </summary>
	public class EtcResult
	{
		public enum Result
		{
			NON,
			RED,
			BLUE
		}

		public Result result = Result.NON;
		public int row;
		public int col;
	}
}
