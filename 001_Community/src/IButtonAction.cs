/// <summary>
/// This has the same shape as ILobbyButtonAction but is a separate type, so implementing one does
/// not satisfy the other.
/// </summary>
public interface IButtonAction
{
    /// <summary>
    /// 버튼 이벤트 연결
    /// </summary>
    void ClickAction();
}
