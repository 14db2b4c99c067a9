/*
 * A derived road that compares three columns back, with one shared static instance.
 */
namespace bigman_baccarat_scoreboard
{
	public class CockroachPig : DerivedRoad
	{
		public static CockroachPig instance = new CockroachPig();

		public CockroachPig() : base(3) { }

		public void createCockroachPig(BigRoad road, int rows, int cols)
		{
			create(road, rows, cols);
		}
	}
}
