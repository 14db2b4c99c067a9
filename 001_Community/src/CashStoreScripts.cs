/*
 * Starts a store purchase and, once the store reports it, has the server confirm it. RequestBuy
 * keeps the product and price and sets onRequest. OnAttached routes the store's purchase event to
 * OnMarketPurchase.
 */
using System.Collections.Generic;
using Soomla.Store;

public class CashStoreScripts : GameObjectSingleton<CashStoreScripts>
{
	[System.NonSerialized]
	public bool onRequest = false;
	[System.NonSerialized]
	public string buyID = string.Empty;
	[System.NonSerialized]
	public int buyPrice = 0;

	protected override void OnAttached()
	{
		StoreEvents.OnMarketPurchase = OnMarketPurchase;
	}

	public void RequestBuy(string productID, string payload, int count, int price)
	{
		onRequest = true;
		buyID = productID;
		buyPrice = price;
		StoreInventory.BuyItem(productID, payload);
	}

	/// <summary>
	/// The store has taken the money: the server checks the purchase and credits the coins.
	/// </summary>
	public void OnMarketPurchase(PurchasableVirtualItem pvi, string purchaseToken, Dictionary<string, string> payload, string message)
	{
		onRequest = false;
		// The server gets the product kept by RequestBuy, so a second request made before this
		// callback arrives replaces it.
		DBManager.Instance.BuyProduct((PririlinUserInfo userInfo) =>
		{
			GameInfoManager.Instance.UserInfo = userInfo;
		}, buyID, purchaseToken);
	}
}
