/// <summary>
/// Declares six card steps, from drawing through opening to pairing.
/// </summary>
public interface ICardContorllerState
{
    void DrawCard();
    void MoveToUser();
    void Piping();
    void MoveToDealer();
    void OpenCard();
    void Pair();
}
