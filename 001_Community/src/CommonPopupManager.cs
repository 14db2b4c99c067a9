/*
 * Routes popup requests from the shared event bus to DynamicPopup. After each DynamicPopup rate-us
 * callback, it may also show the rate-us popup and spawn a tutorial overlay. ShowPopup is
 * registered for CommonPopupEvent in Start and reads the popup type from its first argument; lobby
 * popups may carry image URLs or a "777bonus" marker that loads a texture instead.
 * ReceiveRateusEvent is subscribed to DynamicPopup.rateusEvent, and both handlers are detached in
 * OnDestroy. The three Tutorial methods build an overlay from the same resource, and
 * TutorialObject keeps only the newest one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CommonPopupManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so whichever instance wakes last is the one other code reaches.
	/// </summary>
	public static CommonPopupManager instance;

	public GameObject TutorialObject;

	void Awake() {

		instance = this;
	}

	// Use this for initialization
	void Start () {
		DynamicPopup.Instance.rateusEvent += ReceiveRateusEvent;
		EventManager.RegisterListener (EventManager.EVENTTYPE.CommonPopupEvent, ShowPopup);
	}

	void OnDestroy() {
		DynamicPopup.Instance.rateusEvent -= ReceiveRateusEvent;
		EventManager.UnregisterListener (EventManager.EVENTTYPE.CommonPopupEvent, ShowPopup);
	}

	public void ShowPopup(EventManager.EVENTTYPE type, params object[] par) {
		// The first argument is unboxed as an int, so callers may pass either the type enum or its
		// integer value.
		DynamicPopPacket.Type popupType = (DynamicPopPacket.Type)(int)par [0];
		if(popupType == DynamicPopPacket.Type.MAIN_LOBBY || popupType == DynamicPopPacket.Type.BACK_MAIN_LOBBY) {
			// Lobby types take one of three paths. A second argument other than "777bonus" is used
			// as image URLs. "777bonus" plus a third argument loads that URL onto the sevenBonus
			// texture. Anything else, such as MAIN_LOBBY with "777bonus" but no URL, falls through
			// to opening the popup with null.
			if(par.Length > 1 && par[1].ToString() != "777bonus") {
				string img_urls = (string)par[1];
				DynamicPopup.Instance.OpenDynamicPopup(popupType, img_urls);
				return;
			} else if(par.Length > 2 && par[1].ToString() == "777bonus") {
				string img_url = (string)par[2];
				Debug.Log("### Img_url :: " + img_url);
				StartCoroutine(load777BonusTexture(CommonPopupView.Instance.sevenBonus.GetComponent<UITexture>(), img_url));
				return;
			}
		}
		DynamicPopup.Instance.OpenDynamicPopup (popupType, null);
	}


	/// <summary>
	/// The rate-us roll happens only for "MegaWin", but the tutorial check below runs on every
	/// callback.
	/// </summary>
	public void ReceiveRateusEvent(DynamicPopPacket.Type type, string popupType) {

	    if (popupType == "MegaWin") {
			if(GameInfoManager.Instance.UserInfo.rate_us == 0) {
				// Range(0, 100) returns 0 to 99, so <= 30 matches 31 of the 100 values, about a
				// 31% chance.
				int randomValue = UnityEngine.Random.Range (0, 100);
				if (randomValue <= 30) {
					DynamicPopup.Instance.RateUsPopup.SetActive (true);
				}
			}
		}


		Debug.Log ("Popup Callback");
		Debug.Log ("GameInfoManager.Instance.UserInfo.level : " + GameInfoManager.Instance.UserInfo.level);
		Debug.Log ("GlobalVariables.loginPacket.tutorial " + GlobalVariables.loginPacket.tutorial);
		// Unity names an instantiated prefab "Tutorial(Clone)", so the Find checks stop a second
		// overlay from being spawned while one already exists.
		if(GameInfoManager.Instance.UserInfo.level == 1 && GlobalVariables.loginPacket.tutorial == 0) {
			Debug.Log ("packet status match");
			if (GameObject.Find ("Tutorial(Clone)") == null) {
				Debug.Log ("enter tuto");
				if (GlobalVariables.gameType == GamePlayType.GameSelect) {
					Tutorial_GameSelect ();
				} else if (GlobalVariables.gameType == GamePlayType.SlotMain) {
					Tutorial_SlotLobbySpin ();
				}
			}
		} else if(GlobalVariables.loginPacket.tutorial == 10 && GameObject.Find ("Tutorial(Clone)") == null) {
			if(GlobalVariables.gameType == GamePlayType.GameSelect) {
				Tutorial_SlotLobby ();
			}
		}

	}

	// for 777 Bonus 
	public IEnumerator load777BonusTexture(UITexture u, string url) {
		if(string.IsNullOrEmpty(url)) {
			yield break;
		}
		// The URL is escaped before the request, and the coroutine waits for the download to
		// finish before assigning the texture.
		WWW www = new WWW(Uri.EscapeUriString(url));
		yield return www;
		u.mainTexture = www.texture;
		u.gameObject.SetActive(true);
		// ScaleFrom animates from unit scale back to the object's current scale over half a
		// second.
		iTween.ScaleFrom(u.gameObject , Vector3.one,0.5f);
	}



	public void Tutorial_GameSelect() {
		Debug.Log ("slot gameselect tuto");
		TutorialObject = (GameObject)Instantiate(Resources.Load ("Tutorial/Tutorial"));
		// SetParent keeps world position by default, so local scale and position are reset
		// afterwards to place the overlay at the anchor's origin.
		TutorialObject.transform.SetParent (GameObject.Find ("UI Root (2D)").FindChildGameObject ("Camera/Anchor").transform);
		TutorialObject.FindChildGameObject ("Tuto_MainLobby").SetActive (true);
		TutorialObject.FindChildGameObject ("Tuto_StarMall_step01").SetActive (false);
		TutorialObject.SetActive (true);
		TutorialObject.transform.localScale = Vector3.one;
		TutorialObject.transform.localPosition = Vector3.zero;
		Debug.Log ("slot gameselect tuto end");
	}

	public void Tutorial_SlotLobbySpin() {
		TutorialObject = (GameObject)Instantiate (Resources.Load ("Tutorial/Tutorial"));
		TutorialObject.transform.SetParent (GameObject.Find ("UI Root (2D)").FindChildGameObject ("Camera/Anchor").transform);
		TutorialObject.SetActive (true);
		TutorialObject.FindChildGameObject ("Tuto_MainLobby").SetActive (false);
		TutorialObject.FindChildGameObject ("Tuto_SlotLobbySellect").SetActive (true);
		TutorialObject.transform.localScale = Vector3.one;
		TutorialObject.transform.localPosition = Vector3.zero;
	}

	public void Tutorial_SlotLobby() {
		TutorialObject = (GameObject)Instantiate (Resources.Load ("Tutorial/Tutorial"));
		TutorialObject.transform.SetParent (GameObject.Find ("UI Root (2D)").FindChildGameObject ("Camera/Anchor").transform);
		TutorialObject.SetActive (true);
		TutorialObject.FindChildGameObject ("Tuto_MainLobby").SetActive (false);
		TutorialObject.FindChildGameObject ("Tuto_StarMall_step01").SetActive (true);
		TutorialObject.transform.localScale = Vector3.one;
		TutorialObject.transform.localPosition = Vector3.zero;
	}
}
