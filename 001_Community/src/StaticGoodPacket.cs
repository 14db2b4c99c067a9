/*
 * A serializable shop reply: a hot-deal flag, one event banner (name, remaining time, image) and a
 * list of products with coins, prices and status.
 */
using System.Collections.Generic;

[System.Serializable]
public class StaticGoodPacket : DataBase
{
	[System.Serializable]
	public class Manager
	{
		public string event_name;
		public double left_time;
		public string img_url;
	}

	[System.Serializable]
	public class StaticList
	{
		public int id;
		public string product_name;
		public double coins;
		public string description;
		public double total_coins;
		public double social_point;
		public double sale_price;
		public int status;
	}

	public bool hot_deal;
	public Manager manager;
	public List<StaticList> data;
}
