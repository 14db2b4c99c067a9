/*
 * Baccarat game modes, with Normal valued 0 and Speed valued 1.
 */
namespace Baccarat
{
	public enum GameMode
	{
		Normal,
		Speed,
	}
}
