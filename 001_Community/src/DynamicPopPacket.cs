/*
 * Server reply that lists dynamic buy popups as PopupDetail entries. Each entry has a form type,
 * product id, currency, price, total and bonus coins, an image name, a timer and loc.
 */
using System.Collections.Generic;

[System.Serializable]
public class DynamicPopPacket : DataBase
{
	public enum Type
	{
		MAIN_LOBBY,
		BACK_MAIN_LOBBY,
		HOT_DEAL,
		BACCARAT_LOBBY,
		BLACKJACK_LOBBY,
		BLACKJACK_EXPENSIVE,
	}

	[System.Serializable]
	public class PopupDetail
	{
		public int form_type;
		public string product_id;
		public string currency;
		public double total_coins;
		public double price;
		public double bonus_coins;
		public string en_image;
		public double timer;
		public int loc;
	}

	public List<PopupDetail> popups;
}
