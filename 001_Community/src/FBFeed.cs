/// <summary>
/// Kinds of Facebook feed post that are passed to FBSharePost.Feed.
/// </summary>
public enum FBFeed
{
	common_levelup,
	slots_bonusgame,
	slots_freespin,
	slots_ultimatewin,
}
