/*
 * A derived road that compares one column back, with one shared static instance.
 */
namespace bigman_baccarat_scoreboard
{
	public class BigEyeRoad : DerivedRoad
	{
		public static BigEyeRoad instance = new BigEyeRoad();

		public BigEyeRoad() : base(1) { }

		public void createBigEyeRoad(BigRoad road, int rows, int cols)
		{
			create(road, rows, cols);
		}
	}
}
