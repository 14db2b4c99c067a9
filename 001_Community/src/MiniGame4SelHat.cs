/// <summary>
/// The hat stage of the dress-up game, shaped like the dress stage; a bonus hit adds mBonusValue to
/// the total, and the stage ends in state 7.
/// </summary>
public class MiniGame4SelHat : MiniGame4SelDress
{
	[System.NonSerialized]
	public bool mBonusHit;
	[System.NonSerialized]
	public double mBonusValue;

	protected override int EndState { get { return 7; } }

	/// <summary>Called by the five hat buttons with their index, 0 to 4.</summary>
	public void SelectHat(int index)
	{
		Select(index);
	}

	protected override void PutOn(MiniGame4Model model, int index)
	{
		model.SelectHat(index);
		if (mBonusHit)
		{
			model.AddTotal(mBonusValue);
		}
	}
}
