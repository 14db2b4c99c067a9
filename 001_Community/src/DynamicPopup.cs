/*
 * Fetches a server-defined list of offer popups for a requested type, builds one hidden GameObject
 * per recognised entry and shows them one at a time as a queue. OpenDynamicPopup fills the popups
 * list from the DBManager response, and each entry starts a loadTexture coroutine; whichever
 * download finishes first reveals the queue head if it is still hidden. Each DynamicPopupForm
 * calls PopupClose when it closes, which drops the head, reveals and animates the next entry and
 * starts its countdown. When the queue ends up empty, straight after the fetch or after the last
 * close, rateusEvent is raised with the values stored by the last OpenDynamicPopup call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
/// <summary>
/// Acts as a scene singleton: Awake stores the most recently awakened instance in Instance, which
/// DynamicPopupForm uses to report closes.
/// </summary>
public class DynamicPopup : MonoBehaviour 
{
	/// <summary>
	/// Signature of rateusEvent; it receives the popup type and special type that were passed to
	/// OpenDynamicPopup.
	/// </summary>
	public delegate void PopupEvent( DynamicPopPacket.Type type, string speicalType = null ) ;

	public static DynamicPopup Instance ;
	public bool isConnected ;

	/// <summary>
	/// Raised only when the queue is empty, either because the server sent no usable entries or
	/// because the last queued popup has been closed.
	/// </summary>
	public event PopupEvent rateusEvent ;

	/// <summary>
	/// Compared by reference in loadTexture, where revealing this popup waits one frame before its
	/// timer check; Init must run after CommonManager.Instance exists to fill it.
	/// </summary>
	public GameObject RateUsPopup;
	/// <summary>
	/// Ordered queue of built popups: index 0 is the one on screen or the next to be shown, and
	/// every other entry stays inactive until PopupClose promotes it.
	/// </summary>
	List<GameObject> popups = new List<GameObject> ();
	/// <summary>
	/// Set by OpenDynamicPopup and read later by PopupClose, so a new open overwrites what a
	/// pending close of an older batch will report.
	/// </summary>
	string PopupSpecialType;
	DynamicPopPacket.Type sendType;

	/// <summary>
	/// True while a non-bankrupt form-3 popup is the shown head; set when such a popup is revealed
	/// and cleared when it closes.
	/// </summary>
	public bool SlotAllInPackage = false;

	void Awake() {
		Instance = this;
	}

	public void Init() {
		RateUsPopup = CommonManager.Instance.m_PopupView.RateUs;
	}

	/// <summary>
	/// Advances the queue after the head popup closes; callers destroy the popup's GameObject
	/// themselves afterwards. At least one entry must be queued, since popups[0] on an empty list
	/// throws ArgumentOutOfRangeException.
	/// </summary>
	public void PopupClose(){
		// Closing a non-bankrupt form-3 head clears SlotAllInPackage before the next entry is
		// considered.
		if( popups [ 0 ].GetComponent <DynamicPopupForm> ().formType == 3) {
			if (popups[0].GetComponent <DynamicPopupForm>().purchase_name != "bankrupt")
				SlotAllInPackage = false;
		}

		// Uses the type of the last OpenDynamicPopup call, so for a HOT_DEAL batch this runs on
		// every close, not only the last, requesting a status refresh and clearing the top bar's
		// hot-deal flag.
		if( sendType  == DynamicPopPacket.Type.HOT_DEAL) {
			EventManager.InvokeEvent( EventManager.EVENTTYPE.CallDBStatusData );
			CommonManager.Instance.m_TopView.isHotDealOpen = false;
		}
		// Removing the head first makes the next entry index 0; the removed GameObject is not
		// destroyed here.
		popups.RemoveAt (0);
		if (popups.Count > 0) {
			var popup = popups [ 0 ] ;
			popup.SetActive (true);

			// Entries are built inactive, so timed forms start counting only when promoted here;
			// unlike the list in loadTexture, this one includes form 11.
			if (popup.GetComponent<DynamicPopupForm>().formType == 2 || popup.GetComponent<DynamicPopupForm>().formType == 3
                || popup.GetComponent<DynamicPopupForm>().formType == 6
                || popup.GetComponent<DynamicPopupForm>().formType == 7
                || popup.GetComponent<DynamicPopupForm>().formType == 8
                || popup.GetComponent<DynamicPopupForm>().formType == 9
                || popup.GetComponent<DynamicPopupForm>().formType == 11)
            {
				// A bankrupt form-3 popup gets neither a countdown nor the SlotAllInPackage flag.
				if(popup.GetComponent <DynamicPopupForm>().formType == 3)
				{
					if(popup.GetComponent <DynamicPopupForm>().purchase_name != "bankrupt")
					{
						SlotAllInPackage = true;
						popup.GetComponent <DynamicPopupForm> ().StartTimer (popup.GetComponent <DynamicPopupForm> ().dynamicTimer);
					}
				}else {
                	popup.GetComponent <DynamicPopupForm> ().StartTimer (popup.GetComponent <DynamicPopupForm> ().dynamicTimer);
				}
			}

			// Grows the Deal child from 20% scale over 0.3 seconds; the first reveal in
			// loadTexture takes 0.5 seconds.
			iTween.ScaleFrom (popup.FindChildGameObject("Camera/Deal"), Vector3.one * 0.2f, 0.3f);
		}

		// With two queued popups, the first close reveals the second and skips this; the second
		// close empties the list and raises the event.
		if (popups.Count == 0){
			if (rateusEvent != null) {
				rateusEvent( sendType, PopupSpecialType);
			}
		}
	}

	/// <summary>
	/// Starts a fresh batch: the stored values are replaced and the queue cleared before the
	/// request, so entries from an earlier batch leave the list without being destroyed here.
	/// Everything after the request runs in the response callback.
	/// </summary>
	public void OpenDynamicPopup( DynamicPopPacket.Type type, string speicalType = null ) {
        PopupSpecialType = speicalType;
        sendType = type;
		isConnected = false;
		popups.Clear();
		DBManager.Instance.dynamicPop<DynamicPopPacket>( (DynamicPopPacket p) => {
			GameObject popup = null ;
			// Entries are built in packet order, so the first usable entry is the first shown;
			// each case instantiates a prefab, copies purchase fields into its DynamicPopupForm,
			// fills labels and leaves it inactive.
			foreach( var popPacketDetail in p.popups ) {
				
				switch (popPacketDetail.form_type) {
				// Form 1 copies neither timer nor form_type, so its formType keeps the prefab's
				// value; the bonus label appends a percent sign, e.g. 20 becomes "20%".
				case 1 :
					popup = Instantiate (PrefabManager.Instance.dynamicBuyPopForm1) as GameObject;
					popup.GetComponent <DynamicPopupForm> ().purchase_name = popPacketDetail.product_id;
					popup.GetComponent <DynamicPopupForm> ().purchase_curreny = popPacketDetail.currency;
					popup.GetComponent <DynamicPopupForm> ().purchase_value= popPacketDetail.total_coins.ToString();
					popup.GetComponent <DynamicPopupForm> ().purchase_price= popPacketDetail.price.ToString();
					popup.FindChildGameObject ("Camera/Deal/Label_%").GetComponent<UILabel> ().text = Convert.ToString(popPacketDetail.bonus_coins) + "%";
					popup.FindChildGameObject ("Camera/Deal/Label_gold").GetComponent<UILabel> ().text = popPacketDetail.total_coins.ToString("N0");

					// loadTexture runs synchronously up to its first yield; with a non-empty URL
					// it suspends on the download, so by the time it checks the queue the
					// popups.Add below has already run.
					StartCoroutine( loadTexture(popup.FindChildGameObject ("Camera/Deal/Texture_bg").GetComponent <UITexture> (), popPacketDetail.en_image) );

					popup.SetActive (false);
					break;

				case 2 :
					popup = Instantiate (PrefabManager.Instance.dynamicBuyPopForm2) as GameObject;
					popup.GetComponent <DynamicPopupForm> ().purchase_name = popPacketDetail.product_id;
					popup.GetComponent <DynamicPopupForm> ().purchase_curreny = popPacketDetail.currency;
					popup.GetComponent <DynamicPopupForm> ().purchase_value= popPacketDetail.total_coins.ToString();
					popup.GetComponent <DynamicPopupForm> ().purchase_price= popPacketDetail.price.ToString();
					popup.GetComponent <DynamicPopupForm> ().dynamicTimer = popPacketDetail.timer;
					popup.GetComponent <DynamicPopupForm> ().formType = popPacketDetail.form_type;
					// N0 formats with group separators and no decimals, e.g. 1234567 becomes
					// 1,234,567 in a culture using commas.
					popup.FindChildGameObject ("Camera/Deal/Label_price").GetComponent<UILabel> ().text = popPacketDetail.price.ToString("N0");
					popup.FindChildGameObject ("Camera/Deal/Label_gold").GetComponent<UILabel> ().text = popPacketDetail.total_coins.ToString("N0");

					StartCoroutine( loadTexture(popup.FindChildGameObject ("Camera/Deal/Texture_bg").GetComponent <UITexture> (), popPacketDetail.en_image) );

					popup.SetActive (false);
					break;
				
				case 3:
					// A product_id of "bankrupt" loads a different prefab from Resources and
					// copies only the name and coin label; formType, timer, currency and price
					// keep the prefab's values, and the image goes to Texture_Load rather than
					// Texture_bg.
					if (popPacketDetail.product_id == "bankrupt")
					{
						BriredorDebug.Log("459490859-43885940053 bankrupt");
						popup = Instantiate(Resources.Load("UI Root_popUp_Bankrupt")) as GameObject;
						popup.transform.position = new Vector3(0f, 0f, 0f);
						popup.GetComponent <DynamicPopupForm> ().purchase_name = "bankrupt";
						popup.FindChildGameObject ("Camera/Deal/Label_gold").GetComponent<UILabel> ().text = popPacketDetail.total_coins.ToString("N0");
						StartCoroutine( loadTexture(popup.FindChildGameObject ("Camera/Deal/Texture_Load").GetComponent <UITexture> (), popPacketDetail.en_image) );

						popup.SetActive (false);
						BriredorDebug.Log("459490859-43885940053  Bankrupt setting end");
					}
					else {
						popup = Instantiate (PrefabManager.Instance.dynamicBuyPopForm3) as GameObject;
						popup.GetComponent <DynamicPopupForm> ().purchase_name = popPacketDetail.product_id;
						popup.GetComponent <DynamicPopupForm> ().purchase_curreny = popPacketDetail.currency;
						popup.GetComponent <DynamicPopupForm> ().purchase_value= popPacketDetail.total_coins.ToString();
						popup.GetComponent <DynamicPopupForm> ().purchase_price= popPacketDetail.price.ToString();
						popup.GetComponent <DynamicPopupForm> ().dynamicTimer = popPacketDetail.timer;
						popup.GetComponent <DynamicPopupForm> ().formType = popPacketDetail.form_type;
						popup.FindChildGameObject ("Camera/Deal/Label_price").GetComponent<UILabel> ().text = popPacketDetail.price.ToString("N0");
						popup.FindChildGameObject ("Camera/Deal/Label_gold").GetComponent<UILabel> ().text = popPacketDetail.total_coins.ToString("N0");

						StartCoroutine(loadTexture(popup.FindChildGameObject("Camera/Deal/Texture_bg").GetComponent<UITexture>(), popPacketDetail.en_image));

						popup.SetActive(false);
					}
					break ;
					
				// Form 4 also copies loc into locationType, read later by Form4Event; it fills no
				// labels and is not in any timed list, so it shows no countdown.
				case 4 :
					popup = Instantiate (PrefabManager.Instance.dynamicBuyPopForm4) as GameObject;
					popup.GetComponent <DynamicPopupForm> ().purchase_name = popPacketDetail.product_id;
					popup.GetComponent <DynamicPopupForm> ().purchase_curreny = popPacketDetail.currency;
					popup.GetComponent <DynamicPopupForm> ().purchase_value= popPacketDetail.total_coins.ToString();
					popup.GetComponent <DynamicPopupForm> ().purchase_price= popPacketDetail.price.ToString();
					popup.GetComponent <DynamicPopupForm> ().dynamicTimer = popPacketDetail.timer;
					popup.GetComponent <DynamicPopupForm> ().formType = popPacketDetail.form_type;
					popup.GetComponent <DynamicPopupForm> ().locationType = popPacketDetail.loc;

					StartCoroutine( loadTexture(popup.FindChildGameObject ("Camera/Deal/Texture_bg").GetComponent <UITexture> (), popPacketDetail.en_image) );

					popup.SetActive (false);
					break;
					
				// Form 5 receives no timer and is not in any timed list either.
				case 5 :
					popup = Instantiate (PrefabManager.Instance.dynamicBuyPopForm5) as GameObject;
					popup.GetComponent <DynamicPopupForm> ().purchase_name = popPacketDetail.product_id;
					popup.GetComponent <DynamicPopupForm> ().purchase_curreny = popPacketDetail.currency;
					popup.GetComponent <DynamicPopupForm> ().purchase_value= popPacketDetail.total_coins.ToString();
					popup.GetComponent <DynamicPopupForm> ().purchase_price= popPacketDetail.price.ToString();
					popup.GetComponent <DynamicPopupForm> ().formType = popPacketDetail.form_type;
					popup.FindChildGameObject ("Camera/Deal/Label_gold").GetComponent<UILabel> ().text = popPacketDetail.total_coins.ToString("N0");

					StartCoroutine( loadTexture(popup.FindChildGameObject ("Camera/Deal/Texture_bg").GetComponent <UITexture> (), popPacketDetail.en_image) );

					popup.SetActive (false);
					break;
				case 6 :
					popup = Instantiate (PrefabManager.Instance.dynamicBuyPopForm6) as GameObject;

					popup.GetComponent <DynamicPopupForm> ().purchase_name = popPacketDetail.product_id;
					popup.GetComponent <DynamicPopupForm> ().purchase_curreny = popPacketDetail.currency;
					popup.GetComponent <DynamicPopupForm> ().purchase_value= popPacketDetail.total_coins.ToString();
					popup.GetComponent <DynamicPopupForm> ().purchase_price= popPacketDetail.price.ToString();
					popup.GetComponent <DynamicPopupForm> ().dynamicTimer = popPacketDetail.timer;
					popup.GetComponent <DynamicPopupForm> ().formType = popPacketDetail.form_type;				
					
					StartCoroutine( loadTexture(popup.FindChildGameObject ("Camera/Deal/Texture_bg").GetComponent <UITexture> (), popPacketDetail.en_image) );					
					
					popup.SetActive (false);
					break;

				case 7 :
					popup = Instantiate (PrefabManager.Instance.dynamicBuyPopForm7) as GameObject;
					popup.GetComponent <DynamicPopupForm> ().purchase_name = popPacketDetail.product_id;
					popup.GetComponent <DynamicPopupForm> ().purchase_curreny = popPacketDetail.currency;
					popup.GetComponent <DynamicPopupForm> ().purchase_value= popPacketDetail.total_coins.ToString();
					popup.GetComponent <DynamicPopupForm> ().purchase_price= popPacketDetail.price.ToString();
					popup.GetComponent <DynamicPopupForm> ().dynamicTimer = popPacketDetail.timer;
					popup.GetComponent <DynamicPopupForm> ().formType = popPacketDetail.form_type;

					popup.FindChildGameObject ("Camera/Deal/Label_gold").GetComponent<UILabel> ().text = popPacketDetail.total_coins.ToString("N0");
				
					StartCoroutine( loadTexture(popup.FindChildGameObject ("Camera/Deal/Texture_bg").GetComponent <UITexture> (), popPacketDetail.en_image) );
					
					popup.SetActive (false);
					break;
				case 8:
					popup = Instantiate (PrefabManager.Instance.dynamicBuyPopForm8) as GameObject;
					popup.GetComponent <DynamicPopupForm> ().purchase_name = popPacketDetail.product_id;
					popup.GetComponent <DynamicPopupForm> ().purchase_curreny = popPacketDetail.currency;
					popup.GetComponent <DynamicPopupForm> ().purchase_value= popPacketDetail.total_coins.ToString();
					popup.GetComponent <DynamicPopupForm> ().purchase_price= popPacketDetail.price.ToString();
					popup.GetComponent <DynamicPopupForm> ().dynamicTimer = popPacketDetail.timer;
					popup.GetComponent <DynamicPopupForm> ().formType = popPacketDetail.form_type;
					popup.FindChildGameObject ("Camera/Deal/Label_price").GetComponent<UILabel> ().text = popPacketDetail.price.ToString("N0");
					popup.FindChildGameObject ("Camera/Deal/Label_gold").GetComponent<UILabel> ().text = popPacketDetail.total_coins.ToString("N0");
					
					StartCoroutine( loadTexture(popup.FindChildGameObject ("Camera/Deal/Texture_bg").GetComponent <UITexture> (), popPacketDetail.en_image) );
					
					popup.SetActive (false);
					break;
				case 9:
					popup = Instantiate (PrefabManager.Instance.dynamicBuyPopForm9) as GameObject;
					popup.GetComponent <DynamicPopupForm> ().purchase_name = popPacketDetail.product_id;
					popup.GetComponent <DynamicPopupForm> ().purchase_curreny = popPacketDetail.currency;
					popup.GetComponent <DynamicPopupForm> ().purchase_value= popPacketDetail.total_coins.ToString();
					popup.GetComponent <DynamicPopupForm> ().purchase_price= popPacketDetail.price.ToString();
					popup.GetComponent <DynamicPopupForm> ().dynamicTimer = popPacketDetail.timer;
					popup.GetComponent <DynamicPopupForm> ().formType = popPacketDetail.form_type;
					popup.FindChildGameObject ("Camera/Deal/Label_price").GetComponent<UILabel> ().text = popPacketDetail.price.ToString("N0");
					popup.FindChildGameObject ("Camera/Deal/Label_gold").GetComponent<UILabel> ().text = popPacketDetail.total_coins.ToString("N0");
					
					StartCoroutine( loadTexture(popup.FindChildGameObject ("Camera/Deal/Texture_bg").GetComponent <UITexture> (), popPacketDetail.en_image) );
					
					popup.SetActive (false);
					break;
                case 11:
                    popup = Instantiate(PrefabManager.Instance.dynamicBuyPopForm11) as GameObject;
                    popup.GetComponent<DynamicPopupForm>().purchase_name = popPacketDetail.product_id;
                    popup.GetComponent<DynamicPopupForm>().purchase_curreny = popPacketDetail.currency;
                    popup.GetComponent<DynamicPopupForm>().purchase_value = popPacketDetail.total_coins.ToString();
                    popup.GetComponent<DynamicPopupForm>().purchase_price = popPacketDetail.price.ToString();
                    popup.GetComponent<DynamicPopupForm>().dynamicTimer = popPacketDetail.timer;
					popup.GetComponent<DynamicPopupForm>().formType = popPacketDetail.form_type;

                    // Form 11 starts no image load, so nothing in loadTexture activates it. It
                    // becomes visible when PopupClose promotes it, or at once when it heads the queue.
                    popup.SetActive(false);
                    break;
				// Unknown form types skip the Add below, so they never enter the queue or count
				// toward it being empty.
				default:
					continue;
				}
				popups.Add (popup);
			}
			// Form 11 starts no image load, so if it heads the queue nothing else would reveal it;
			// it is shown, timed and scaled here instead.
			if (popups.Count > 0 && popups[0].GetComponent<DynamicPopupForm>().formType == 11 && !popups[0].activeSelf) {
				popups[0].SetActive (true);
				popups[0].GetComponent<DynamicPopupForm>().StartTimer (popups[0].GetComponent<DynamicPopupForm>().dynamicTimer);
				iTween.ScaleFrom (popups[0].FindChildGameObject("Camera/Deal"), Vector3.one * 0.2f, 0.5f);
			}
			// An empty packet, or one holding only unknown types, fires the event at once with no
			// popup shown.
			if (popups.Count == 0){
				if (rateusEvent != null) {
					rateusEvent( sendType, PopupSpecialType);
				}
			}
		},(int)type);
	}

	/// <summary>
	/// Downloads an image into one popup's texture and, as a side effect, reveals the queue head if
	/// it is still hidden. Any finished download triggers the reveal, so the head can appear before
	/// its own image arrives, e.g. when the second entry's image finishes first. A null or empty
	/// URL ends at once and reveals nothing.
	/// </summary>
	IEnumerator loadTexture( UITexture t, string url ) {
		BriredorDebug.Log ("88888888 url : " + url);

		if( string.IsNullOrEmpty( url ) == true ) {
			yield break ;
		}

		var www = new WWW (Uri.EscapeUriString(url));
		yield return www;
		BriredorDebug.Log (www.texture);
		t.mainTexture = www.texture;
		BriredorDebug.Log ("8888888 www : " + www.texture);

		// The activeSelf check means only the first download to finish reveals the head; later
		// ones just set their own texture.
		if (popups.Count >= 1 && !popups[0].activeSelf) {
			BriredorDebug.Log ("88888 popup activate!");
			var popup = popups[0] ;
			BriredorDebug.Log ("888888 first popup : " + popup.name);
			popup.SetActive (true);
			if (popup == RateUsPopup) {
				yield return null;
			}
			Debug.Log ("88888 first popup type = : " + popup.GetComponent <DynamicPopupForm> ().formType);
			
			// Form 11 is absent because OpenDynamicPopup already started it when it heads the
			// queue.
			if (popup.GetComponent<DynamicPopupForm>().formType == 2 || popup.GetComponent<DynamicPopupForm>().formType == 3 || popup.GetComponent<DynamicPopupForm>().formType == 6 || popup.GetComponent<DynamicPopupForm>().formType == 7 || popup.GetComponent<DynamicPopupForm>().formType == 8 || popup.GetComponent<DynamicPopupForm>().formType == 9) {
				if(popup.GetComponent <DynamicPopupForm>().formType == 3)
				{
					if(popup.GetComponent <DynamicPopupForm>().purchase_name != "bankrupt")
					{
						SlotAllInPackage = true;
						
						popup.GetComponent <DynamicPopupForm> ().StartTimer (popup.GetComponent <DynamicPopupForm> ().dynamicTimer);
					}
				}
				else {
					popup.GetComponent <DynamicPopupForm> ().StartTimer (popup.GetComponent <DynamicPopupForm> ().dynamicTimer);
				}
			} 
			
			iTween.ScaleFrom (popup.FindChildGameObject("Camera/Deal"), Vector3.one * 0.2f, 0.5f);
		}
	}
}
