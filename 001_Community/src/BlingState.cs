/// <summary>
/// Two states, None valued 0 and Play valued 1.
/// </summary>
public enum BlingState
{
	None = 0,
	Play = 1,
}
