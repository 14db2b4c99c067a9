/// <summary>
/// The bag stage of the dress-up game, shaped like the dress stage; it ends in state 7.
/// </summary>
public class MiniGame4SelBag : MiniGame4SelDress
{
	protected override int EndState { get { return 7; } }

	/// <summary>Called by the five bag buttons with their index, 0 to 4.</summary>
	public void SelectBag(int index)
	{
		Select(index);
	}

	protected override void PutOn(MiniGame4Model model, int index)
	{
		model.SelectBag(index);
	}
}
