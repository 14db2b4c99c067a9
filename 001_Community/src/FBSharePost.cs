using System;

public class FBSharePost : GameObjectSingleton<FBSharePost>
{
	public class DeepLinkReward
	{
		public double balance;
		public double bonus;
	}

	public DeepLinkReward deepLinkReward = new DeepLinkReward();

	/// <summary>
	/// Posts to the player's Facebook feed, which needs a Facebook login; with FB.IsLoggedIn false
	/// there is nothing to post to and the callback is not called.
	/// </summary>
	public void Feed(FBFeed feed, string link, string url, Action<string> callback, double bonusCoins, string param, int stageID)
	{
	}
}
