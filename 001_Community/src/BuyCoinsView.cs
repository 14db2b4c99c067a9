/*
 * Builds and refreshes a shop panel of fixed coin products, then starts a purchase when one is
 * clicked. The isEnable flag marks a pending rebuild, and Update consumes it once: init_setting
 * shows the VIP class, then init requests the product list and fills the slots when it arrives.
 * The flag is set again on disable and by the CallStaticBuyList event, which is raised when the
 * app regains focus. Buy buttons are stored in GlobalVariables.staticBuyButtons, so a click can
 * disable them all and the next rebuild can re-enable them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Facebook.Unity;

public class BuyCoinsView : MonoBehaviour
{
	private CashStoreScripts cashStore;
	public GameObject Button_Close;
	public GameObject Dealer_Img;
	public static string sale_price;
	UIButton curButton;
	/// <summary>
	/// True means a rebuild is pending; Update runs init_setting and init on the next frame, then
	/// clears it.
	/// </summary>
	private bool isEnable = true;

	void Awake()
	{
		gameObject.FindChildGameObject("my Class/Label_User level").GetComponent<UILabel>().text = "0";
	}

	void OnEnable()
	{
		EventManager.RegisterListener(EventManager.EVENTTYPE.CallStaticBuyList, OnCallStaticBuyPacket);
	}

	void Start()
	{
		isEnable = true;
	}

	void OnDisable()
	{
		isEnable = true;
		EventManager.UnregisterListener(EventManager.EVENTTYPE.CallStaticBuyList, OnCallStaticBuyPacket);
	}

	void Update()
	{
		if (isEnable)
		{
			init_setting();
			init();
			isEnable = false;
		}
	}

	void init_setting()
	{
		// Both arrays are indexed by starGrade - 1, so grades 1 to 6 map onto them; for example,
		// grade 3 gives "X2.5" and the gold sprite.
		string[] vipRate = new string[6] { "1.0", "1.5", "2.5", "4.0", "8.0", "12.0" };
		string[] vipSmileName = new string[6] { "popUp_VIPClass_bronze", "popUp_VIPClass_silver", "popUp_VIPClass_gold", "popUp_VIPClass_diamond", "popUp_VIPClass_blackDiamond", "popUp_VIPClass_royalDiamond" };
		int starGrade = SQLiteReader.Instance.GetStarClassGrade(GlobalVariables.starclass);

		gameObject.FindChildGameObject("Label_subTitle2").GetComponent<UILabel>().text = "X" + vipRate[starGrade - 1];
		gameObject.FindChildGameObject("my Class").GetComponent<UISprite>().spriteName = vipSmileName[starGrade - 1];

		CommonManager.Instance.m_TopView.SetVIPClass(starGrade);
		// Close stays disabled until the product-list callback re-enables it, so the panel can't
		// be closed mid-load.
		Button_Close.GetComponent<UIButton>().isEnabled = false;
	}

	public void init()
	{
		// Re-enables buttons that a previous click disabled, then clears each slot so stale
		// references aren't reused.
		for (int i = 0; i < GlobalVariables.staticBuyButtons.Length; i++)
		{
			if (GlobalVariables.staticBuyButtons[i] != null)
			{
				GlobalVariables.staticBuyButtons[i].isEnabled = true;
				GlobalVariables.staticBuyButtons[i] = null;
			}
		}

		Animation ani = this.gameObject.GetComponent<Animation>();

		// Stopped here and replayed only once the list data has arrived.
		ani.Stop();

		cashStore = transform.parent.GetComponent<CashStoreScripts>();

		DBManager.Instance.GetStaticList<StaticGoodPacket>((StaticGoodPacket packet) =>
		{
			BriredorDebug.Log(packet);
			GlobalVariables.isHotDealTime = packet.hot_deal;

			//my class level
			DBManager.Instance.Status((PririlinUserInfo userInfo) => {
				gameObject.FindChildGameObject("my Class/Label_User level").GetComponent<UILabel>().text = userInfo.level.ToString();
			});

			UITexture texture = Dealer_Img.GetComponent<UITexture>();

			gameObject.FindChildGameObject("Label_BuyCoins").GetComponent<UILabel>().text = packet.manager.event_name;

			if (packet.manager.left_time != 0)
			{
				gameObject.FindChildGameObject("Label_endTime").SetActive(true);
				gameObject.FindChildGameObject("Label_endTimetext").SetActive(true);
				gameObject.FindChildGameObject("Label_endTime").GetComponent<ClockSystem>().StartTimer(packet.manager.left_time, ClockSystemType.Static_Shop);
			}
			else
			{
				gameObject.FindChildGameObject("Label_endTime").SetActive(false);
				gameObject.FindChildGameObject("Label_endTimetext").SetActive(false);
			}

			StartCoroutine(loadStaticShopTexture(texture, packet.manager.img_url));

			int itemNo = 0;

			ani.Play();

			for (int i = 0; i < packet.data.Count; i++)
			{
				StaticGoodPacket.StaticList item = packet.data[i];
				// Slots are filled from the last one downward: item 0 goes to "Item/Product06",
				// item 1 to "Item/Product05"; d2 pads the number to two digits.
				GameObject Product = gameObject.FindChildGameObject(string.Format("Item/Product{0:d2}", 6 - itemNo));

				// "#,###" adds thousands separators, e.g. 1500000 becomes "1,500,000", but zero
				// formats as an empty string, which is why a zero vippoint is written as a literal
				// "0".
				Product.FindChildGameObject("Label_CoinsNum").GetComponent<UILabel>().text = string.Format("{0:#,###}", item.coins);
				Product.FindChildGameObject("Label_=").GetComponent<UILabel>().text = "+" + item.description;
				Product.FindChildGameObject("Label_TotalCoins").GetComponent<UILabel>().text = string.Format("{0:#,###}", item.total_coins);
				// The same buttons are reused on every rebuild, so old click handlers are cleared
				// before the new one is added.
				Product.FindChildGameObject("Button_Buy").GetComponent<UIButton>().onClick.Clear();

				if (item.social_point > 0)
					Product.FindChildGameObject("Label_vippoint").GetComponent<UILabel>().text = string.Format("{0:#,###}", item.social_point);
				else
					Product.FindChildGameObject("Label_vippoint").GetComponent<UILabel>().text = "0";

				Product.FindChildGameObject("Button_Buy/Label_Gold").GetComponent<UILabel>().text = item.sale_price.ToString();

				// Status 0 hides both badges, 1 shows only MostPopular, and 2 shows only
				// BestValue; any other value leaves the badges as they were.
				switch (item.status)
				{
					case 0:
						Product.FindChildGameObject("state/Sprite (MostPopular)").gameObject.SetActive(false);
						Product.FindChildGameObject("state/Sprite (BestValue)").gameObject.SetActive(false);
						break;
					case 1:
						Product.FindChildGameObject("state/Sprite (MostPopular)").gameObject.SetActive(true);
						Product.FindChildGameObject("state/Sprite (BestValue)").gameObject.SetActive(false);
						break;
					case 2:
						Product.FindChildGameObject("state/Sprite (MostPopular)").gameObject.SetActive(false);
						Product.FindChildGameObject("state/Sprite (BestValue)").gameObject.SetActive(true);
						break;
				}

				// Binds the handler by method name with this item as its argument, so a click
				// calls BuyButtonClickHandler(item).
				var packetEvent = new EventDelegate(this, "BuyButtonClickHandler");
				packetEvent.parameters[0] = new EventDelegate.Parameter(item);
				if (!Product.FindChildGameObject("Button_Buy").GetComponent<UIButton>().onClick.Contains(packetEvent))
				{
					Product.FindChildGameObject("Button_Buy").GetComponent<UIButton>().onClick.Add(packetEvent);
				}

				GlobalVariables.staticBuyButtons[itemNo] = Product.FindChildGameObject("Button_Buy").GetComponent<UIButton>();

				itemNo++;
			}

			Button_Close.GetComponent<UIButton>().isEnabled = true;
		}, 2);
	}

	/// <summary>
	/// Locks every buy button and the close button; close is unlocked when the payload arrives, but
	/// buy buttons stay locked until the next init.
	/// </summary>
	public void BuyButtonClickHandler(StaticGoodPacket.StaticList packet)
	{
		for (int i = 0; i < GlobalVariables.staticBuyButtons.Length; i++)
		{
			if (GlobalVariables.staticBuyButtons[i] != null)
				GlobalVariables.staticBuyButtons[i].isEnabled = false;
		}
			
		// UIButton.current is the button whose click raised this handler.
		curButton = UIButton.current;
		curButton.isEnabled = false;
		Button_Close.GetComponent<UIButton>().isEnabled = false;

		DBManager.Instance.GetPayload<JsonData>((JsonData data) =>
		{
			// The payload's android_random_key is passed to the cash store together with the
			// product name and id.
			cashStore.RequestBuy(packet.product_name, (string)data["android_random_key"], packet.id, 0);
			Debug.Log("Static Product id : " + packet.id);

			Button_Close.GetComponent<UIButton>().isEnabled = true;

			Dictionary<string, string> eventValues = new Dictionary<string, string>();

			eventValues.Add(AppsFlyerEventCode.buy_initiate_checkout_id, packet.product_name);
			eventValues.Add(AppsFlyerEventCode.buy_initiate_checkout_currency, "USD");
			eventValues.Add(AppsFlyerEventCode.buy_initiate_checkout_value, packet.sale_price.ToString());
			AppsFlyerScript.SendTrackingRichEvent(AppsFlyerEventCode.buy_static_button_click, eventValues);

			var eventParameters = new Dictionary<string, object>();
			eventParameters[FBAppEventCode.select_coin] = packet.sale_price;
			FB.LogAppEvent(FBAppEventCode.select_buy_coin, (float?)null, eventParameters);
		}, packet.product_name);
	}

	/// <summary>
	/// Loads the dealer image as a coroutine; a null or empty URL leaves the current texture
	/// unchanged.
	/// </summary>
	IEnumerator loadStaticShopTexture(UITexture t, string url)
	{
		BriredorDebug.Log("@@@@@ loadStaticShopTexture url : " + url);
		if (string.IsNullOrEmpty(url)) yield break;
		WWW www = new WWW(Uri.EscapeUriString(url));
		yield return www;
		BriredorDebug.Log(www.texture);
		t.mainTexture = www.texture;
		BriredorDebug.Log("@@@@@ loadStaticShopTexture www : " + www.texture);
	}

	/// <summary>
	/// Regaining focus raises the list event, which flags a rebuild while the listener is
	/// registered; losing focus stops the countdown timer.
	/// </summary>
	void OnApplicationFocus(bool bFocus)
	{
		if (bFocus)
		{
			EventManager.InvokeEvent(EventManager.EVENTTYPE.CallStaticBuyList);
		}
		else
		{
			gameObject.FindChildGameObject("Label_endTime").GetComponent<ClockSystem>().DeactivateTimer();
		}           
	}	

	/// <summary>
	/// Ignores type and pars and only flags a rebuild for the next Update.
	/// </summary>
	public void OnCallStaticBuyPacket(EventManager.EVENTTYPE type, params object[] pars)
	{
		isEnable = true;
	}
}
