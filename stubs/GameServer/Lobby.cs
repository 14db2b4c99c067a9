// Part of the game-server stand-in (GameServer.cs): the URIs of the lobby and common screens (offers, coin shop, star mall, bankrupt bonus, rolling banners).
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

public partial class GameServer
{
	public partial class Account
	{
		public List<Dictionary<string, object>> wallet = new List<Dictionary<string, object>>();
		public int big_sale;
		public System.DateTime hotDealEnd;

		/// <summary>Seconds left of the hot deal, -1 when none runs.</summary>
		public double HotDealTimer()
		{
			return hotDealEnd > System.DateTime.UtcNow ? System.Math.Ceiling((hotDealEnd - System.DateTime.UtcNow).TotalSeconds) : -1;
		}
	}

	public const int NOT_ENOUGH_POINT = 3001;

	/// <summary>The offer popups answered for every popup type, in display order (form_type, product_id, total_coins, price, timer...).</summary>
	public List<Dictionary<string, object>> Offers = new List<Dictionary<string, object>>();
	public bool HotDeal;
	public double ShopLeftTime;
	public double BankruptReward = 50000;
	public List<Dictionary<string, object>> Products = Enumerable.Range(1, 6).Select(i => new Dictionary<string, object>
	{
		{ "id", i }, { "product_name", "coins_pack" + i }, { "coins", i * 100000 }, { "description", i * 10 + "%" },
		{ "total_coins", i * 110000 }, { "social_point", i * 10 }, { "sale_price", i * 5 - 0.01 }, { "status", i % 3 },
	}).ToList();

	/// <summary>The star mall's rewards; category is the tab's number (1 casino, 2 room, 3 food...).</summary>
	public List<Dictionary<string, object>> Rewards = new List<Dictionary<string, object>>
	{
		Reward("1", "Spa voucher", "Hotel Spa", "500", 1, "checked", ""),
		Reward("2", "Dinner for two", "Sky Lounge", "1,200", 3, "", ""),
		Reward("3", "City tour", "Tour Desk", "800", 6, "", "checked"),
	};

	/// <summary>The lobby's rolling banners by the location each opens (2 star class, 3 star mall, 4 coin shop, 5 daily spin); each image is served at /banner/<location>.png.</summary>
	public List<int> BannerLocations = new List<int> { 2, 3, 4 };

	static readonly byte[] BannerImage = Png(600, 200);

	/// <summary>A blank (black) PNG of the given size.</summary>
	static byte[] Png(int width, int height)
	{
		var png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
		Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
		var pixels = new MemoryStream();
		using (var zlib = new ZLibStream(pixels, CompressionLevel.Optimal)) zlib.Write(new byte[height * (1 + width * 3)]);
		Chunk(png, "IDAT", pixels.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static void Chunk(MemoryStream png, string type, byte[] data)
	{
		byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
		uint crc = 0xFFFFFFFF;
		foreach (byte b in body)
		{
			crc ^= b;
			for (int bit = 0; bit < 8; bit++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
		}
		png.Write(BigEndian(data.Length));
		png.Write(body);
		png.Write(BigEndian((int)~crc));
	}

	static byte[] BigEndian(int n)
	{
		return new[] { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n };
	}

	static Dictionary<string, object> Reward(string id, string name, string place, string price, int category, string featured, string soldout)
	{
		return new Dictionary<string, object>
		{
			{ "voucher_id", id }, { "voucher_name", name }, { "used_place", place }, { "starmall_price", price }, { "category", category },
			{ "featured", featured }, { "popular", "" }, { "soldout", soldout },
			{ "voucher_info", name + ": about" }, { "voucher_redeem", name + ": how to redeem" }, { "voucher_condition", name + ": terms" },
		};
	}

	/// <summary>A reward as the client gets it: with its picture's address, without the category.</summary>
	Dictionary<string, object> Shown(Dictionary<string, object> reward)
	{
		Dictionary<string, object> shown = reward.Where(p => p.Key != "category").ToDictionary(p => p.Key, p => p.Value);
		shown["representation_image"] = "http://" + Address + "/starmall/" + reward["voucher_id"] + ".png";
		return shown;
	}

	object AnswerLobby(Request request, Account account)
	{
		Dictionary<string, string> f = request.fields;
		switch (request.uri)
		{
			case "/lobby/banner":
				return BannerLocations.Select(loc => new Dictionary<string, object> { { "img_url", "http://" + Address + "/banner/" + loc + ".png" }, { "img_loc", loc } }).ToArray();
			case "/popup/dynamic":
				return new Dictionary<string, object> { { "result_code", 0 }, { "popups", Offers } };
			case "/store/static-list":
				var manager = new Dictionary<string, object> { { "event_name", HotDeal ? "HOT DEAL" : "BUY COINS" }, { "left_time", ShopLeftTime }, { "img_url", "" } };
				return new Dictionary<string, object> { { "result_code", 0 }, { "hot_deal", HotDeal }, { "manager", manager }, { "data", Products } };
			case "/store/dynamic-buy":
				Dictionary<string, object> offer = Offers.FirstOrDefault(o => (string)o["product_id"] == f.GetValueOrDefault("product_id"));
				if (offer == null || string.IsNullOrEmpty(f.GetValueOrDefault("purchase_token"))) return Error(PARAMETER_IS_MISSING, "PARAMETER_IS_MISSING");
				account.balance += System.Convert.ToDouble(offer["total_coins"]);
				return new Dictionary<string, object> { { "result_code", 0 }, { "bigman_class", account.bigman_class }, { "balance", account.balance }, { "total_coins", offer["total_coins"] }, { "point", account.point } };
			case "/account/bankrupt-bonus":
				account.balance += BankruptReward;
				return new Dictionary<string, object> { { "result_code", 0 }, { "bankrupt", new Dictionary<string, object> { { "balance", account.balance }, { "reward", BankruptReward } } } };
			case "/starmall/rewards":
				string category = f.GetValueOrDefault("category");
				return Rewards.Where(r => category == "0" || r["category"].ToString() == category).Select(Shown).ToArray();
			case "/starmall/detail":
				Dictionary<string, object> item = Rewards.FirstOrDefault(r => (string)r["voucher_id"] == f.GetValueOrDefault("voucher_id"));
				return item == null ? null : Shown(item);
			case "/starmall/buy":
				Dictionary<string, object> reward = Rewards.FirstOrDefault(r => (string)r["voucher_id"] == f.GetValueOrDefault("voucher_id"));
				if (reward == null) return Error(PARAMETER_IS_MISSING, "PARAMETER_IS_MISSING");
				double price = double.Parse((string)reward["starmall_price"], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture);
				if (account.point < price) return Error(NOT_ENOUGH_POINT, "NOT_ENOUGH_POINT");
				account.point -= price;
				var bought = new Dictionary<string, object>(Shown(reward))
				{
					{ "index", account.wallet.Count }, { "status", "1" }, { "used", "" }, { "refunded", "" },
					{ "serial_code", random.Next(100000000, 999999999).ToString() }, { "use_end_date", System.DateTime.UtcNow.AddDays(30).ToString("yyyy-MM-dd") },
				};
				account.wallet.Add(bought);
				return new Dictionary<string, object>(bought) { { "result_code", 0 }, { "remain_point", account.point } };
			case "/starmall/wallet":
				string wanted = f.GetValueOrDefault("type") == "2" ? "checked" : f.GetValueOrDefault("type") == "0" ? "" : null;
				return account.wallet.Where(v => (string)v["refunded"] == wanted).ToArray();
			case "/starmall/wallet-detail":
				return account.wallet.FirstOrDefault(v => v["index"].ToString() == f.GetValueOrDefault("index"));
			case "/starmall/cancel":
				Dictionary<string, object> voucher = account.wallet.FirstOrDefault(v => v["index"].ToString() == f.GetValueOrDefault("index") && (string)v["refunded"] == "");
				if (voucher == null || string.IsNullOrEmpty(f.GetValueOrDefault("reason"))) return Error(PARAMETER_IS_MISSING, "PARAMETER_IS_MISSING");
				voucher["refunded"] = "checked";
				voucher["status"] = "3";
				account.point += double.Parse((string)voucher["starmall_price"], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture);
				return new Dictionary<string, object> { { "result_code", 0 }, { "starmall_price", voucher["starmall_price"] } };
		}
		return null;
	}
}
