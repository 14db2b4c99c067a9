/*
 * Drives one offer popup queued by DynamicPopup: it holds the purchase fields the builder copies
 * in, runs a one-second countdown that closes the popup once it passes zero, and handles the
 * close, coin-shop, purchase and bankrupt buttons. A purchase fetches a payload, points
 * StoreEvents.OnMarketPurchase at this form, asks the store to buy, and on success reports to the
 * server, refreshes the top bar and closes. Losing focus pauses the countdown; regaining it
 * subtracts the time away.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;
using Facebook.Unity;
using CodeStage.AntiCheat.ObscuredTypes;

public class DynamicPopupForm : MonoBehaviour {
	/// <summary>
	/// Holds CashStoreScripts' handler while this form has taken over StoreEvents.OnMarketPurchase;
	/// OnMarketPurchase and OnDisable put it back.
	/// </summary>
	private Action<PurchasableVirtualItem, string, Dictionary<string, string>, string> tempDelegate;
	
	public int formType;
	public double dynamicTimer;
	public int locationType;
	/// <summary>
	/// Seconds left on the countdown, rewritten on every tick and read when focus returns.
	/// </summary>
	public double activeTime;

	public double FocusOffTime ;
	public double FocusOnTime ;

	public string purchase_name ;
	public string purchase_curreny ;
	public string purchase_value ;
	public string purchase_price ;

	/// <summary>
	/// The coroutine is started and stopped by string name, which lets StopCoroutine here and in
	/// CloseCallback halt it, including the nested tick it starts for itself.
	/// </summary>
	public void StartTimer(double time, float timeTerm = 1f){
		StopCoroutine ("ActiveAllInTimer");

		activeTime = 0;
		activeTime = time;

		StartCoroutine ("ActiveAllInTimer", activeTime);

	}

	/// <summary>
	/// The timer stops and the queue advances before the object is destroyed; PopupClose removes
	/// whatever heads the queue, which is taken to be this popup.
	/// </summary>
	public void CloseCallback(){
        AppsFlyerScript.SendTrackingEvent( AppsFlyerEventCode.buy_dynamic_get_coin_cancel, string.Empty);
		StopCoroutine ("ActiveAllInTimer");
		DynamicPopup.Instance.PopupClose ();	
		
		Destroy (gameObject);
	}

	/// <summary>
	/// Each call waits one second, decrements, then shows the time and starts the next tick, or
	/// closes once below zero. Starting at 2, ticks show 00:00:01 and 00:00:00, and the third
	/// reaches -1 and calls CloseCallback.
	/// </summary>
	public IEnumerator ActiveAllInTimer( double time ) {
		Debug.Log ("ddddd active time : " + time);
		yield return new WaitForSeconds(1.0f);
		time--;
		activeTime = time;
		// Only the hour, minute and second components are shown: 3661 gives 01:01:01, while 90000
		// (one day, one hour) shows 01 hours.
		TimeSpan setTime = TimeSpan.FromSeconds (time);
		int Seconds = setTime.Seconds;
		int Minutes = setTime.Minutes;
		int Hours = setTime.Hours;

		if (gameObject.activeSelf) {
			if( time >= 0) {

				Debug.Log ("Seconds : " + Seconds + " Minutes : " + Minutes + "Housrs : " + Hours);
				gameObject.FindChildGameObject ("Camera/Deal/Label_Timer/Timer_Seconds").GetComponent <UILabel> ().text = Seconds.ToString ("D2");
				gameObject.FindChildGameObject ("Camera/Deal/Label_Timer/Timer_Minutes").GetComponent <UILabel> ().text = Minutes.ToString ("D2");
				gameObject.FindChildGameObject ("Camera/Deal/Label_Timer/Timer_Hours").GetComponent <UILabel> ().text = Hours.ToString ("D2");

				yield return StartCoroutine ("ActiveAllInTimer", time);
			}
			else {
				CloseCallback();
			}
		}
	}
	
	/// <summary>
	/// Advances the queue like a close, without the cancel event, then re-enables the button saved
	/// by purchase.
	/// </summary>
	public void openCoinShop () {
		CommonManager.Instance.m_PopupView.ShowCoinShop ();
		DynamicPopup.Instance.PopupClose ();
		Destroy (gameObject);
		GlobalVariables.dynamicBuyButton.isEnabled = true;
	}	

	/// <summary>
	/// Saves the tapped button globally and disables it until a purchase succeeds or openCoinShop
	/// re-enables it.
	/// </summary>
	public void purchase() {
		GlobalVariables.dynamicBuyButton = UIButton.current;
		GlobalVariables.dynamicBuyButton.isEnabled = false;

		DBManager.Instance.GetPayload<LitJson.JsonData>( ( LitJson.JsonData data ) => {
			
			var dic = new Dictionary<string, string>();
			dic.Add(AppsFlyerEventCode.buy_initiate_checkout_id, purchase_name );
			dic.Add(AppsFlyerEventCode.buy_initiate_checkout_currency, purchase_curreny);
			dic.Add(AppsFlyerEventCode.buy_initiate_checkout_value, purchase_price);
			
			AppsFlyerScript.SendTrackingRichEvent( AppsFlyerEventCode.buy_dynamic_sale_button_click, dic );
			
			var args = new Dictionary<string, object>();
			FB.LogAppEvent(FBAppEventCode.dynamic_product_click, null, args );
			
			// CashStoreScripts' handler is saved before the store callback is replaced, so it can
			// be restored once this form's purchase is handled.
			tempDelegate = CashStoreScripts.Instance.OnMarketPurchase;		
			StoreEvents.OnMarketPurchase = ( PurchasableVirtualItem pvi, string purchaseToken, Dictionary<string, string> obj, string message ) => {
				OnMarketPurchase(pvi, purchaseToken, obj, message);
			};
			CashStoreScripts.Instance.RequestBuy( purchase_name, (string)data["android_random_key"], 1, 0);			
		}, purchase_name);


	}

	/// <summary>
	/// The payload must hold originalJson and signature, which go to receipt validation and to the
	/// server's DynamicBuy call.
	/// </summary>
	public void OnMarketPurchase( PurchasableVirtualItem pvi, string purchaseToken, Dictionary<string, string> payload, string message ) {
		CashStoreScripts.Instance.onRequest = false;
		AppsFlyer.validateReceipt(GlobalVariables.APIKey, payload["originalJson"], payload["signature"]);
		
		DBManager.Instance.DynamicBuy<BuyGoodPacket>( ( BuyGoodPacket packet ) => {
			GlobalVariables.starclass = packet.bigman_class;
			BriredorDebug.Log (packet);
			DBManager.Instance.Status( (PririlinUserInfo userInfo) => {
				GameInfoManager.Instance.UserInfo = userInfo;
				CommonTopView.Instance.SetLevel( userInfo.level, userInfo.exp );
				CommonTopView.Instance.SetMyCoin( userInfo.balance);
				CommonManager.Instance.m_TopView.SetStarPoint( GameInfoManager.Instance.UserInfo.point, (float)GameInfoManager.Instance.UserInfo.mileage, (float)GameInfoManager.Instance.UserInfo.max_mileage );
				
				CommonManager.Instance.m_TopView.SetVIPClass( 
				                                             SQLiteReader.Instance.GetStarClassGrade( 
					                                                                                     GlobalVariables.starclass
					                                                                                     )
				                                             );


				var dic = new Dictionary<string, string>();
				dic.Add(AppsFlyerEventCode.buy_purchase_id, CashStoreScripts.Instance.buyID );
				dic.Add(AppsFlyerEventCode.buy_purchase_currency, "USD");
				dic.Add(AppsFlyerEventCode.buy_purchase_coins, packet.total_coins.ToString() );
				dic.Add(AppsFlyerEventCode.buy_purchase_value, CashStoreScripts.Instance.buyPrice.ToString() );

				AppsFlyerScript.SendTrackingRichEvent( AppsFlyerEventCode.buy_dynamic_successs, dic );
				CloseCallback();
				GlobalVariables.dynamicBuyButton.isEnabled = true;

				CommonTopView.Instance.buyCoinSuccessAni.SetActive(true);
				CommonManager.Instance.m_TopView.CheckSaleEvent(userInfo.big_sale, userInfo.hot_deal_timer);
				
			});

			// Restores the store callback when the DynamicBuy response arrives, before the status
			// refresh completes.
			StoreEvents.OnMarketPurchase = tempDelegate;
			return ;

		}, 2, purchase_name, payload["originalJson"]);
	}

	void OnDisable()
	{
		// 내가 할당해 놓은 델리게이트를 원상복구
		if (null != tempDelegate) {
			StoreEvents.OnMarketPurchase = tempDelegate;
		}
	}

	/// <summary>
	/// Hiding first takes the popup off screen at once, since Destroy waits until the end of the
	/// frame; this path does not call PopupClose.
	/// </summary>
	public void GetBankruptBonus() {
		BriredorDebug.Log("843985-549829548903 Get Bankrupt");
		gameObject.SetActive(false);
		Destroy(gameObject);		
	}

	/// <summary>
	/// Destroy is deferred, so the event is raised either way; a locationType of 0 keeps the popup
	/// open.
	/// </summary>
	public void Form4Event() {
		if (locationType != 0) {
			Destroy (gameObject);
		}
		EventManager.InvokeEvent( EventManager.EVENTTYPE.RollingBannerLoc, locationType);

	}

	/// <summary>
	/// Applies only to forms 2, 3, 6, 7, 8 and 9. Example: 600 seconds left, focus lost at 100.0
	/// and regained at 160.0 leaves 540, and the countdown restarts from there.
	/// </summary>
	void OnApplicationFocus(bool bFocus)
	{
        if (bFocus)
        {

			if (gameObject.GetComponent<DynamicPopupForm> ().formType == 2 || gameObject.GetComponent<DynamicPopupForm> ().formType == 3 || gameObject.GetComponent<DynamicPopupForm> ().formType == 6 || gameObject.GetComponent<DynamicPopupForm> ().formType == 7 || gameObject.GetComponent<DynamicPopupForm>().formType == 8
                || gameObject.GetComponent<DynamicPopupForm>().formType == 9) {
				FocusOnTime = Time.realtimeSinceStartup;
				Debug.Log("focusontime : " + FocusOnTime);
				activeTime -= FocusOnTime - FocusOffTime;
				Debug.Log("focuson activeTime : " + activeTime);
				StartCoroutine ("ActiveAllInTimer", activeTime);
			}
            
        }
        else
        {
			if (gameObject.GetComponent<DynamicPopupForm> ().formType == 2 || gameObject.GetComponent<DynamicPopupForm> ().formType == 3 || gameObject.GetComponent<DynamicPopupForm> ().formType == 6 || gameObject.GetComponent<DynamicPopupForm> ().formType == 7 || gameObject.GetComponent<DynamicPopupForm>().formType == 8
                || gameObject.GetComponent<DynamicPopupForm>().formType == 9) {
				gameObject.FindChildGameObject ("Camera/Deal/Label_Timer/Timer_Seconds").GetComponent <UILabel> ().text = "00";
				gameObject.FindChildGameObject ("Camera/Deal/Label_Timer/Timer_Minutes").GetComponent <UILabel> ().text = "00";
				gameObject.FindChildGameObject ("Camera/Deal/Label_Timer/Timer_Hours").GetComponent <UILabel> ().text = "00";
				
				StopCoroutine ("ActiveAllInTimer");

				FocusOffTime = Time.realtimeSinceStartup;
				Debug.Log("focusofftime : " + FocusOffTime);
			}

        }
		
	}
}
