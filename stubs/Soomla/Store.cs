// Stand-in for Soomla's store: a purchase request is taken and never paid, so OnMarketPurchase is
// raised only by a test's own call.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public class PurchasableVirtualItem { }

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>, string> OnMarketPurchase;
	}

	public static class StoreInventory
	{
		public static void BuyItem(string itemId, string payload)
		{
		}
	}
}
