/// <summary>
/// A lobby table button's action: joins the selected table.
/// </summary>
public class TableSelectAction : BlackjackTableSelectAction
{
}
