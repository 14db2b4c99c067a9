using System;
using LitJson;
using UnityEngine;

public class DBManager : GameObjectSingleton<DBManager>
{
	[System.NonSerialized]
	public bool bFreeSpin = false;
	[System.NonSerialized]
	public bool bBonusTest = false;
	[System.NonSerialized]
	public bool bFiveInRow = false;
	[System.NonSerialized]
	public bool bCheatJackpot = false;
	[System.NonSerialized]
	public bool bCheatUltimate = false;

	public void SendLogin<T>(Action<T> callback)
	{
		Send<string>("/account/login", (text) =>
		{
			GlobalVariables.loginPacket = JsonMapper.ToObject<LoginPacket>(text);
			UserInfo.Instance.RecvLogin();
			callback(Parse<T>(text));
		}, true, "userid", SystemInfo.deviceUniqueIdentifier, "user_service_type_id", 2, "user_login_type_id", 0);
	}

	public void OnPushGameStart(int pushIndex)
	{
		Send<DataBase>("/account/push", null, false, "push_index", pushIndex);
	}

	public void Status(Action<PririlinUserInfo> callback)
	{
		Send("/account/status", callback, false);
	}

	public void GetTimeBonus(Action<TimeBonusInfo> callback)
	{
		Send("/account/time-bonus", callback, false);
	}

	public void GetStarPointInfo(Action<PririlinUserInfo> callback)
	{
		Send("/account/star-point", callback, false);
	}

	public void GetSharepostInfo<T>(Action<T> callback, int type, int param = 0)
	{
		Send("/account/sharepost", callback, false, "type", type, "param", param);
	}

	public void GetPayload<T>(Action<T> callback, string productID)
	{
		Send("/store/payload", callback, false, "product_id", productID);
	}

	public void BuyProduct(Action<PririlinUserInfo> callback, string productID, string purchaseToken)
	{
		Send("/store/buy", callback, false, "product_id", productID, "purchase_token", purchaseToken);
	}

	public void CheckTutorial<T>(Action<T> callback)
	{
		Send("/account/tutorial", callback, false);
	}

	public void CheckSpinTutorial<T>(Action<T> callback)
	{
		Send("/account/spin-tutorial", callback, false);
	}

	public void GetBonusGameData<T>(Action<T> callback, int gameID)
	{
		Send("/minigame/play", callback, false, "game_id", gameID);
	}

	public void GetBonusGameCommit<T>(Action<T> callback, int gameID, int restart)
	{
		Send("/minigame/commit", callback, false, "game_id", gameID, "restart", restart);
	}

	public void BonusGameRetry<T>(Action<T> callback, int gameID, int storeType, string productID, string receipt, int count)
	{
		Send("/minigame/retry", callback, false, "game_id", gameID, "store_type", storeType, "product_id", productID, "receipt", receipt, "count", count);
	}

	public void GetBonusGameInfo<T>(Action<T> callback, int gameID)
	{
		Send("/minigame/info", callback, false, "game_id", gameID);
	}

	public void GetMiniGamePlay<T>(Action<T> callback, int gameID, int seq)
	{
		Send("/minigame/play", callback, false, "game_id", gameID, "seq", seq);
	}

	public void CollectMiniGame<T>(Action<T> callback, int gameID)
	{
		Send("/minigame/collect", callback, false, "game_id", gameID);
	}

	/// <summary>
	/// Posts the name and value pairs to one URI of the server; a reply holding error_code is logged
	/// and not handed on.
	/// </summary>
	void Send<T>(string uri, Action<T> callback, bool setCookie, params object[] pars)
	{
		CookieWeb web = new CookieWeb();
		web.Host = ServerAddress.Instance.Address;
		web.URI = uri;
		for (int i = 0; i < pars.Length; i += 2)
		{
			web.AddParam((string)pars[i], pars[i + 1].ToString());
		}

		StartCoroutine(web.WebCallProc((code, text) =>
		{
			if (code == CookieWeb.ReturnCode.OK && text.Contains("error_code") == false)
			{
				if (callback != null)
				{
					callback(Parse<T>(text));
				}
			}
			else
			{
				BriredorDebug.LogError("DBManager " + uri + " : " + text);
			}
		}, setCookie));
	}

	static T Parse<T>(string text)
	{
		if (typeof(T) == typeof(string))
		{
			return (T)(object)text;
		}
		if (typeof(T) == typeof(JsonData))
		{
			return (T)(object)JsonMapper.ToObject(text);
		}
		return JsonMapper.ToObject<T>(text);
	}
}
