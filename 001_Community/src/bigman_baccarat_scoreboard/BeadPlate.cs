namespace bigman_baccarat_scoreboard
{
	/// <summary>
	/// The bead plate: one cell per hand, ties included, filling each column downwards.
	/// </summary>
	public class BeadPlate
	{
		public enum Win
		{
			PLAYER,
			BANKER,
			TIE
		}

		public static BeadPlate instance = new BeadPlate();

		private int cols = 1;
		private int count;

		public void createBeadPlate(int rows, int cols)
		{
			this.cols = cols;
			reset();
		}

		public void reset()
		{
			count = 0;
		}

		public BigRoadResult win(Win winner)
		{
			BigRoadResult result = new BigRoadResult { row = count / cols, col = count % cols };
			count++;
			return result;
		}
	}
}
