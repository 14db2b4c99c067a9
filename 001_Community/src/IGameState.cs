/// <summary>
/// States implement Enter, Update and Leave, and callers decide when each runs.
/// </summary>
public interface IGameState
{
    void Enter();

    void Update();

    void Leave();
}
