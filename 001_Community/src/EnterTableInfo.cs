/// <summary>
/// Wraps the entered table; the field starts as a new Table.
/// </summary>
public class EnterTableInfo
{
	public Table table = new Table();
}
