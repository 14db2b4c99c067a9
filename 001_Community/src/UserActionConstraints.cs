/// <summary>
/// Declares a button action enum whose only value is NONE.
/// </summary>
public class UserActionConstraints
{
	public enum BUTTON_ACTION
	{
		NONE,
	}
}
