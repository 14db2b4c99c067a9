/// <summary>
/// Declares three actions plus one registration method for each participant type.
/// </summary>
public interface IMediator
{
    void book();
    void view();
    void search();
    void registerView(BtnView v);
    void registerSearch(BtnSearch s);
    void registerBook(BtnBook b);
    void registerDisplay(LblDisplay d);
}
