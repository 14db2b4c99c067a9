/*
 * Shared small road, built by DerivedRoad with 2; createSmallRoad only forwards to create.
 */
namespace bigman_baccarat_scoreboard
{
	public class SmallRoad : DerivedRoad
	{
		public static SmallRoad instance = new SmallRoad();

		public SmallRoad() : base(2) { }

		public void createSmallRoad(BigRoad road, int rows, int cols)
		{
			create(road, rows, cols);
		}
	}
}
