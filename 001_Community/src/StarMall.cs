/*
 * Drives a star-point reward shop screen on NGUI: reward category tabs, a wallet of bought
 * vouchers, and a multi-page purchase and cancel flow. Tab toggles call viewRewards or myWallet.
 * These ask DBManager for a list, then rebuild the matching grid with pListItem copies whose
 * clicks route to item_select or wallet_item_select. Those fetch detail data, fill popupDetail or
 * walletPopupDetail from the clicked row, and remember the choice in selectedVoucher and
 * SelectedListItemInfo. The step methods then move through pages to BuyVoucher or CancelReward,
 * whose callbacks update star points or reload the wallet. The shared grid field points at
 * whichever list loaded last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class StarMall : MonoBehaviour {

	

	public GameObject StarmallEvent;				//	starmall events tap toggle
	public GameObject ViewReward;					//	view rewards tap toggle
	public GameObject MyWallet;						//	my wallet tap toggle
	public GameObject pListItem;					//	starmall items
	public GameObject rewardsListGrid;				//	rewards tap items grid
	public GameObject popupDetail;					//	detail popup
	public GameObject walletPopupDetail;			//	wallet tap popup
	/// <summary>
	/// Shown only when a wallet list comes back empty; tab changes, reward loads and Awake,
	/// OnEnable and Start all hide it again.
	/// </summary>
	public GameObject noItemObject;

	/// <summary>
	/// Replaced in Start by a lookup under the Comm_Top object, so any Inspector value is
	/// overwritten; its text seeds starPointLabel.
	/// </summary>
	public UILabel TopMenuStarPointLabel;

	public GameObject Button_Close;
	/// <summary>
	/// Parent of this screen, set in Start; validation errors are sent to it by message name, so
	/// the parent needs a component with a ShowErrorPopupWithMessage method.
	/// </summary>
	GameObject CommPop;

	/// <summary>
	/// All four step pages are re-found by child name under popupDetail in Start, so Inspector
	/// assignments here are overwritten.
	/// </summary>
	public GameObject popupDetail_step1;			//	detail popup - step1
	public GameObject popupDetail_step2;			//	detail popup - step2
	public GameObject popupDetail_step3;			//	detail popup - step3
	public GameObject popupDetail_step4;			//	detail popup - step4

	public UILabel starPointLabel;
	/// <summary>
	/// Carries the voucher id and price from the latest detail response, plus the names and email
	/// typed on step3, into BuyVoucher; cacelReward also logs its id and price.
	/// </summary>
	Voucher selectedVoucher;
	VoucherBuyResult buyResult;
	/// <summary>
	/// Grid of whichever list viewRewards or myWallet filled last; the popup show and hide methods
	/// hide and restore it, so a list must have loaded before they run or grid is null.
	/// </summary>
	Transform grid;

	
	/// <summary>
	/// Cast to int and sent to GetStarMallListReward as the category, so member order is the value
	/// sent: all is 0, other is 7.
	/// </summary>
	public enum StarMallRewardEnum
	{
		all,
		casino,
		room,
		food,
		shopping,
		travel,
		tour,
		other
	};


	/// <summary>
	/// Also cast to int for GetStarMallListWallet: purchased is 0, expired 1, refunded 2.
	/// </summary>
	public enum StarMallWalletEnum
	{
		purchased,
		expired,
		refunded
	};

	
	void Awake()
	{
		noItemObject.SetActive (false);
	}
	
	/// <summary>
	/// Each reopening starts on the View Rewards tab; OnDisable leaves the tabs in the same state.
	/// </summary>
	void OnEnable (){
		noItemObject.SetActive (false);
		ViewReward.GetComponent<UIToggle>().value = true;
	}

	void Start () {
		noItemObject.SetActive (false);		
		// The screen must sit directly under the popup container that receives error messages.
		CommPop = (transform.parent).gameObject;
		starPointLabel = gameObject.FindChildGameObject ("StarPoint/Label_point").GetComponent<UILabel>();
		// GameObject.Find only returns active objects, so Comm_Top must be active when Start runs.
		TopMenuStarPointLabel = GameObject.Find ("Comm_Top").FindChildGameObject ("StarPoint/Label_starPoint").GetComponent<UILabel> ();
		starPointLabel.text = TopMenuStarPointLabel.text;
		selectedVoucher = new Voucher();

		popupDetail_step1 = popupDetail.FindChildGameObject ("step1");
		popupDetail_step2 = popupDetail.FindChildGameObject ("step2");
		popupDetail_step3 = popupDetail.FindChildGameObject ("step3");
		popupDetail_step4 = popupDetail.FindChildGameObject ("step4");
		
		
		// When the login packet's tutorial value is 10, an existing Tutorial(Clone) is reused or
		// the prefab is loaded from Resources, and its StarMall step02 page is shown in place of
		// the lobby and step01 pages.
		if (GlobalVariables.loginPacket.tutorial == 10 )
		{
			GameObject TutorialObj = new GameObject();
			if(GameObject.Find("Tutorial(Clone)") == null)
			{
				TutorialObj = (GameObject)Instantiate (Resources.Load ("Tutorial/Tutorial"));
			}
			else
			{
				TutorialObj = GameObject.Find("Tutorial(Clone)");
			}
			// The two branches differ only in the parent anchor: Slot play uses the 02.Main camera
			// anchor, other game types the UI Root (2D) anchor. Scale and position are reset after
			// reparenting so the tutorial sits at the anchor's origin at normal size.
			if(GlobalVariables.gameType != GamePlayType.Slot){
				TutorialObj.transform.SetParent (GameObject.Find ("UI Root (2D)").FindChildGameObject("Camera/Anchor").transform);
				TutorialObj.SetActive (true);
				TutorialObj.FindChildGameObject ("Tuto_MainLobby").SetActive(false);
				TutorialObj.FindChildGameObject("Tuto_StarMall_step01").SetActive(false);
				TutorialObj.FindChildGameObject("Tuto_StarMall_step02").SetActive(true);
				TutorialObj.transform.localScale = Vector3.one;
				TutorialObj.transform.localPosition = Vector3.zero;
			}else{
				TutorialObj.transform.SetParent (GameObject.Find ("02.Main").FindChildGameObject("Camera/Anchor").transform);
				TutorialObj.SetActive (true);
				TutorialObj.FindChildGameObject ("Tuto_MainLobby").SetActive(false);
				TutorialObj.FindChildGameObject("Tuto_StarMall_step01").SetActive(false);
				TutorialObj.FindChildGameObject("Tuto_StarMall_step02").SetActive(true);
				TutorialObj.transform.localScale = Vector3.one;
				TutorialObj.transform.localPosition = Vector3.zero;
			}
		}
	}

	
	/// <summary>
	/// Written by item_select and wallet_item_select; cacelReward reads voucher_id, index and
	/// starmall_price from it, so it must describe the wallet row being cancelled.
	/// </summary>
	StarMallListItem SelectedListItemInfo;
	GameObject SelectedListItem;
	/// <summary>
	/// Click handler bound to each reward row by viewRewards. Close stays disabled until the detail
	/// request answers. The popup header is then copied from the clicked row's own texture and
	/// labels; only the info, redeem and condition text come from the detail data. voucher_id goes
	/// through int.Parse, so a non-numeric id throws before any request is made.
	/// </summary>
	public void item_select(StarMallListItem list, GameObject go)
	{
		SelectedListItemInfo = list;
		SelectedListItem = go;
		Button_Close.GetComponent<UIButton> ().isEnabled = false;
		DBManager.Instance.GetStarMallDetail((data)=>{
			AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.starmall_reward_click_id,AppsFlyerEventCode.starmall_reward_click_value);
			
			// Hides the current grid and opens the popup, so grid must already be set by a list
			// load.
			ShowDetailPopup();
			popupDetail_step1.SetActive (true);
			popupDetail.FindChildGameObject("itemInfo/Item_img").GetComponent<UITexture>().mainTexture = SelectedListItem.FindChildGameObject ("Item_img").GetComponent<UITexture>().mainTexture ;
			
			popupDetail.FindChildGameObject("itemInfo/Label_UsePlace").GetComponent<UILabel>().text = SelectedListItem.FindChildGameObject("Label_UsePlace").GetComponent<UILabel>().text;
			popupDetail.FindChildGameObject("itemInfo/Label_itemName").GetComponent<UILabel>().text = SelectedListItem.FindChildGameObject("Label_itemName").GetComponent<UILabel>().text;
			popupDetail.FindChildGameObject("itemInfo/Label_itemName_big").GetComponent<UILabel>().text = SelectedListItem.FindChildGameObject("Label_itemName").GetComponent<UILabel>().text;
			popupDetail.FindChildGameObject("itemInfo/Label_UsePlace_big").GetComponent<UILabel>().text = SelectedListItem.FindChildGameObject("Label_UsePlace").GetComponent<UILabel>().text;
			popupDetail.FindChildGameObject("itemInfo/Label_price").GetComponent<UILabel>().text = SelectedListItem.FindChildGameObject("Label_price").GetComponent<UILabel>().text;

			popupDetail.FindChildGameObject("step1/Contents01/ScrollView/grid/Label_itemInfo").GetComponent<UILabel>().text = data.voucher_info;

			// step2 is switched on only while its two labels are filled, then off again, leaving
			// step1 as the visible page.
			popupDetail_step2.SetActive (true);
			popupDetail.FindChildGameObject ("step2/Contents01/ScrollView/Label").GetComponent<UILabel> ().text = data.voucher_redeem;
			popupDetail.FindChildGameObject ("step2/Contents02/ScrollView/Label").GetComponent<UILabel> ().text = data.voucher_condition;
			popupDetail_step2.SetActive (false);

			// Kept for BuyVoucher in step3tostep4.
			selectedVoucher.voucher_id =  data.voucher_id;
			selectedVoucher.price = data.starmall_price;
			Button_Close.GetComponent<UIButton> ().isEnabled = true;
		}
		                         ,int.Parse(SelectedListItemInfo.voucher_id));
		
	}

	/// <summary>
	/// Shared handler of the three top tabs; UIToggle.current tells whether this call is for a tab
	/// switching off or on. Off hides that tab's contents. On shows them and loads the default
	/// sub-list, all rewards or purchased vouchers; the event tab only sends a tracking event.
	/// </summary>
	public void toggleListener(GameObject go)
	{
		if (noItemObject.activeSelf) {
			noItemObject.SetActive(false);
		}
		if (!UIToggle.current.value) {
			go.FindChildGameObject ("contents").SetActive(false);
			return;
		}

		go.FindChildGameObject ("contents").SetActive(true);
		if (go == ViewReward) {
			viewRewards (StarMallRewardEnum.all);
		} else if (go == MyWallet) {
			myWallet(StarMallWalletEnum.purchased);
		} else if(go == StarmallEvent){
			AppsFlyerScript.SendTrackingEvent(AppsFlyerEventCode.starmall_event_click,string.Empty);
		}
	}

	

	/// <summary>
	/// Switches tabs by setting toggle values and contents directly, then loads all rewards itself.
	/// </summary>
	public void GoToViewRewards()
	{
		MyWallet.GetComponent<UIToggle> ().value = false;
		MyWallet.FindChildGameObject ("contents").SetActive(false);
		ViewReward.GetComponent<UIToggle> ().value = true;
		ViewReward.FindChildGameObject ("contents").SetActive(true);
		noItemObject.SetActive (false);
		viewRewards (StarMallRewardEnum.all);
	}

	/// <summary>
	/// Maps the category button's GameObject name to a sound and a category. Names not listed fall
	/// to default and do nothing, so a renamed button in the scene loads nothing. Calls for a
	/// toggle switching off return at once.
	/// </summary>
	public void viewRewardToggleListener(GameObject go)
	{	
		BriredorDebug.Log (go.name);
		if (!UIToggle.current.value) {
			return;
		}

		switch (go.name) {
			case "menu_ALL":
				SoundManager.PlayCappedSFX ("StarMall_Button", "Main_StarMall");
				viewRewards (StarMallRewardEnum.all);
				break;
			case "menu_CASINO":
				SoundManager.PlayCappedSFX ("StarMall_Spa&Leisure_Tap_Select", "Main_StarMall");
				viewRewards (StarMallRewardEnum.casino);
				break;
			case "menu_ROOMS":
				SoundManager.PlayCappedSFX ("StarMall_Hotel_Tap_Select", "Main_StarMall");
				viewRewards (StarMallRewardEnum.room);
				break;
			case "menu_SHOPPING":
				SoundManager.PlayCappedSFX ("StarMall_Shopping_Tap_Select", "Main_StarMall");
				viewRewards (StarMallRewardEnum.shopping);
				break;
			case "menu_FOOD&BEVERAGE":
				SoundManager.PlayCappedSFX ("StarMall_Restaurant_Tap_Select", "Main_StarMall");
				viewRewards (StarMallRewardEnum.food);
				break;
			case "menu_TRAVEL":
				SoundManager.PlayCappedSFX ("StarMall_Spa&Leisure_Tap_Select", "Main_StarMall");
				viewRewards (StarMallRewardEnum.travel);
				break;
			case "menu_TOUR":
				SoundManager.PlayCappedSFX ("StarMall_Spa&Leisure_Tap_Select", "Main_StarMall");
				viewRewards (StarMallRewardEnum.tour);
				break;
			case "menu_OTHERS":
				SoundManager.PlayCappedSFX ("StarMall_Spa&Leisure_Tap_Select", "Main_StarMall");
				viewRewards (StarMallRewardEnum.other);
				break;
			default:
				break;
		}
	}

	

	/// <summary>
	/// Close is disabled while the request runs. The callback picks the grid under the category's
	/// menu path, clears it, and adds one pListItem per reward followed by four coming-soon
	/// placeholders.
	/// </summary>
	public void viewRewards(StarMallRewardEnum e)
	{
		if (noItemObject.active) {
			noItemObject.SetActive(false);
		}
		Button_Close.GetComponent<UIButton> ().isEnabled = false;
		DBManager.Instance.GetStarMallListReward ((data) => {
			Button_Close.GetComponent<UIButton> ().isEnabled = true;
			switch(e)
			{
				case StarMallRewardEnum.all:
					grid = gameObject.FindChildGameObject ("02.View Rewards/contents/menu_All/contents/List/Grid").transform;
					break;
				case StarMallRewardEnum.casino:
					grid = gameObject.FindChildGameObject ("02.View Rewards/contents/menu_CASINO/contents/List/Grid").transform;
					break;
				case StarMallRewardEnum.room:
					grid = gameObject.FindChildGameObject ("02.View Rewards/contents/menu_ROOMS/contents/List/Grid").transform;
					break;
				case StarMallRewardEnum.shopping:
					grid = gameObject.FindChildGameObject ("02.View Rewards/contents/menu_SHOPPING/contents/List/Grid").transform;
					break;
				case StarMallRewardEnum.food:
					grid = gameObject.FindChildGameObject ("02.View Rewards/contents/menu_FOOD&BEVERAGE/contents/List/Grid").transform;
					break;
				case StarMallRewardEnum.travel:
					grid = gameObject.FindChildGameObject ("02.View Rewards/contents/menu_TRAVEL/contents/List/Grid").transform;
					break;
				case StarMallRewardEnum.tour:
					grid = gameObject.FindChildGameObject ("02.View Rewards/contents/menu_TOUR/contents/List/Grid").transform;
					break;
				case StarMallRewardEnum.other:
					grid = gameObject.FindChildGameObject ("02.View Rewards/contents/menu_OTHERS/contents/List/Grid").transform;
					break;
			}


			// Clears the rows of a previous load of the same category before rebuilding.
			if (grid.childCount > 0) {
				NGUITools.DestroyChildren(grid); 
			}


			
			StarMallListItem[] reward_list = null;
			// The reward count is compared with grid.childCount as read after the clearing call.
			// When they match, e.g. 0 rewards and a grid reporting 0 children, five placeholders
			// are added and no rows are built. With 3 rewards and 0 children it builds 3 rows plus
			// 4 placeholders, 7 children in all.
			if ( (data.Length) != grid.childCount ) {
				
				reward_list = data;
				
			}else{

				for (int i = 0; i < 5; i++) {
					var comingsoon = (GameObject)Instantiate (Resources.Load ("Starmall/ITEM_comingsoon"));
					comingsoon.name = "reward_commingSoon";
					comingsoon.transform.parent = grid;
					comingsoon.transform.localScale = Vector3.one;
					grid.gameObject.GetComponent<UIGrid> ().AddChild(comingsoon.transform);
				}

				return;
			}
			
			int index = 0;
			foreach (var info in reward_list) {
				// Each row is a copy of pListItem named reward_item plus its position, starting at
				// reward_item0.
				var listItem = GameObject.Instantiate (pListItem) as GameObject;
				listItem.name = "reward_item" + index.ToString();
				listItem.transform.parent = grid;
				listItem.transform.localScale = Vector3.one;
				grid.gameObject.GetComponent<UIGrid> ().AddChild(listItem.transform);

				// Image downloads run as coroutines on this component, and Unity stops them if the
				// object is deactivated before they finish.
				StartCoroutine(loadTexture(listItem.FindChildGameObject("Item_img").GetComponent<UITexture>(), info.representation_image));
				listItem.FindChildGameObject ("Label_UsePlace").GetComponent<UILabel> ().text = info.used_place;
				listItem.FindChildGameObject ("Label_itemName").GetComponent<UILabel> ().text = info.voucher_name;
				listItem.FindChildGameObject ("Label_price").GetComponent<UILabel> ().text = info.starmall_price;
				
				// Flags are matched against the literal string checked and tested in order:
				// featured, popular, then sold out. Only sold out disables the button, so a row
				// flagged both featured and sold out stays clickable with the featured badge.
				if (info.featured == "checked")
				{
					listItem.GetComponent<StarMallItem>().icon_featured.SetActive(true);
					listItem.GetComponent<UIButton>().isEnabled =true;
				}
				else if (info.popular == "checked")
				{
					listItem.GetComponent<StarMallItem>().icon_popuplar.SetActive(true);
					listItem.GetComponent<UIButton>().isEnabled = true;
				}
				else if (info.soldout == "checked")
				{
					listItem.GetComponent<StarMallItem>().icon_soldout.SetActive(true);
					listItem.GetComponent<UIButton>().isEnabled =false;
				}
				else
				{
					listItem.GetComponent<StarMallItem>().icon_featured.SetActive(false);
					listItem.GetComponent<StarMallItem>().icon_soldout.SetActive(false);
					listItem.GetComponent<StarMallItem>().icon_soldout.SetActive(false);
					listItem.GetComponent<UIButton>().isEnabled = true;
				}
				
				// Binds item_select by method name; parameter 0 is the row data and parameter 1
				// reads the row's gameObject property, so each row passes itself on click.
				EventDelegate OnClickStarMallItem = new EventDelegate(this, "item_select");
				OnClickStarMallItem.parameters[0] = new EventDelegate.Parameter(info);
				OnClickStarMallItem.parameters[1] = new EventDelegate.Parameter(listItem, "gameObject");
				listItem.GetComponent<UIButton>().onClick.Add(OnClickStarMallItem);
				index++;
			}

			for (int i = 0; i < 4; i++) {
				var comingsoon = (GameObject)Instantiate (Resources.Load ("Starmall/ITEM_comingsoon"));
				comingsoon.name = "reward_commingSoon";
				comingsoon.transform.parent = grid;
				comingsoon.transform.localScale = Vector3.one;
				grid.gameObject.GetComponent<UIGrid> ().AddChild(comingsoon.transform);
			}

		},(int)e);

	}

	
	/// <summary>
	/// Hides the list and enters step2 with Next disabled until check_toggle sees the checkbox
	/// ticked.
	/// </summary>
	public void step1tostep2()
	{
		grid.gameObject.SetActive (false);
		popupDetail_step1.SetActive (false);
		popupDetail_step2.SetActive(true);
		
		popupDetail_step2.FindChildGameObject ("Button_next").GetComponent<UIButton>().isEnabled = false;
	}

	/// <summary>
	/// Saved so step2tostep3 can untick the checkbox; check_toggle must have run at least once
	/// before step2tostep3, or this is null.
	/// </summary>
	UIToggle chk_toggle;
	public void check_toggle(){
		chk_toggle = UIToggle.current;
		if (UIToggle.current.value) {


			
			popupDetail_step2.FindChildGameObject ("Button_next").GetComponent<UIButton>().isEnabled = true;
		} else {
			popupDetail_step2.FindChildGameObject ("Button_next").GetComponent<UIButton>().isEnabled = false;
		}

	}

	public void step2tostep1()
	{
		popupDetail_step2.SetActive (false);
		popupDetail_step1.SetActive(true);
	}

	public void step3tostep2()
	{
		popupDetail_step3.SetActive (false);
		popupDetail_step2.SetActive(true);
	}

	/// <summary>
	/// Copies the price from the popup header onto the confirm button and unticks the step2
	/// checkbox, so a return to step2 shows it unticked.
	/// </summary>
	public void step2tostep3()
	{
		popupDetail_step2.SetActive (false);
		popupDetail_step3.SetActive(true);
		popupDetail_step3.FindChildGameObject("Button_Confirm/Label_gold").GetComponent<UILabel>().text = popupDetail.FindChildGameObject("itemInfo/Label_price").GetComponent<UILabel>().text;
		chk_toggle.value = false;
	}

	/// <summary>
	/// Re-enables a confirm button still disabled by an unanswered purchase and resets the tabs to
	/// View Rewards with the wallet and event contents hidden.
	/// </summary>
	void OnDisable(){

		if (confirm_button != null) {
			confirm_button.isEnabled = true;
		}
		MyWallet.GetComponent<UIToggle> ().value = false;
		MyWallet.FindChildGameObject ("contents").SetActive(false);
		ViewReward.GetComponent<UIToggle> ().value = true;
		ViewReward.FindChildGameObject ("contents").SetActive(true);
		StarmallEvent.GetComponent<UIToggle>().value = false;
		StarmallEvent.FindChildGameObject("contents").SetActive(false);
	}

	/// <summary>
	/// Set on each step3tostep4 click; re-enabled by the purchase callback, ErrorPopUpRecieved or
	/// OnDisable.
	/// </summary>
	UIButton confirm_button;
	/// <summary>
	/// Checks the form in order: first name, last name, email, confirm email, both emails equal,
	/// email format. The first failure sends its message to CommPop and stops. Only when every
	/// check passes is the button disabled, so further taps do nothing until it is re-enabled. The
	/// purchase then uses the confirm email, which equals the typed email at that point.
	/// </summary>
	public void step3tostep4()
	{
		confirm_button = UIButton.current;
		if (string.IsNullOrEmpty (popupDetail_step3.FindChildGameObject ("Input_firstName").GetComponent<UIInput> ().value)) {
			CommPop.SendMessage("ShowErrorPopupWithMessage", "PLEASE INPUT FIRST NAME");
			BriredorDebug.Log("Please Input first name");
			return;
		}
		if (string.IsNullOrEmpty (popupDetail_step3.FindChildGameObject ("Input_lastName").GetComponent<UIInput> ().value)) {
			
			CommPop.SendMessage("ShowErrorPopupWithMessage", "PLEASE INPUT LAST NAME");
			BriredorDebug.Log ("Please Input last name");
			return;
		}

		if (string.IsNullOrEmpty (popupDetail_step3.FindChildGameObject ("Input_Email").GetComponent<UIInput> ().value)) {
			
			CommPop.SendMessage("ShowErrorPopupWithMessage", "PLEASE CHECK YOUR EMAIL ADDRESS.");
			BriredorDebug.Log ("Please Input e-mail");
			return;
		}


		if (string.IsNullOrEmpty (popupDetail_step3.FindChildGameObject ("Input_ConfirmEmail").GetComponent<UIInput> ().value)) {
			
			CommPop.SendMessage("ShowErrorPopupWithMessage", "PLEASE INPUT CONFIRM EMAIL");
			BriredorDebug.Log ("Please Input confirm email");
			return;
		}


		if (popupDetail_step3.FindChildGameObject ("Input_Email").GetComponent<UIInput> ().value !=  popupDetail_step3.FindChildGameObject ("Input_ConfirmEmail").GetComponent<UIInput> ().value) {
			
			CommPop.SendMessage("ShowErrorPopupWithMessage", "CHECK EMAIL ADDRESS");
			BriredorDebug.Log ("check email address");
			return;
		}

		var email = popupDetail_step3.FindChildGameObject ("Input_Email").GetComponent<UIInput> ().value;
		if (!IsValidEmail(email)) {
			CommPop.SendMessage("ShowErrorPopupWithMessage", "CHECK EMAIL ADDRESS");
			BriredorDebug.Log ("invalid email address");
			return;
		}
		UIButton.current.isEnabled = false;
		
		selectedVoucher.first_name =  popupDetail_step3.FindChildGameObject ("Input_firstName").GetComponent<UIInput> ().value;
		selectedVoucher.last_name  =  popupDetail_step3.FindChildGameObject ("Input_lastName").GetComponent<UIInput> ().value;
		selectedVoucher.user_email =  popupDetail_step3.FindChildGameObject ("Input_ConfirmEmail").GetComponent<UIInput> ().value;
		// On success, sends the purchase tracking event, moves from step3 to step4 with the serial
		// code and end date, re-enables confirm, and pushes the remaining points to this label and
		// the top bar.
		DBManager.Instance.BuyVoucher((VoucherBuyResult data) => {



			Dictionary<string,string> jsonDict = new Dictionary<string, string>();
			jsonDict.Add(AppsFlyerEventCode.starmall_reward_purchase_id,data.voucher_id);
			jsonDict.Add(AppsFlyerEventCode.starmall_reward_purchase_value,data.starmall_price);
			AppsFlyerScript.SendTrackingRichEvent(AppsFlyerEventCode.starmall_reward_purchase,jsonDict);

			popupDetail_step3.SetActive (false);
			popupDetail_step4.SetActive (true);
			confirm_button.isEnabled =true;
			popupDetail_step4.FindChildGameObject ("Redemption code/Label_Redemption code").GetComponent<UILabel> ().text = data.serial_code;
			popupDetail_step4.FindChildGameObject ("Redeem this reward by/Label_date").GetComponent<UILabel> ().text = data.use_end_date;
			// N0 formats with group separators and no decimals, e.g. 12500 becomes 12,500 in a
			// culture using commas.
			starPointLabel.text = data.remain_point.ToString ("N0");
			CommonManager.Instance.m_TopView.SetStarPoint (data.remain_point,GameInfoManager.Instance.UserInfo.mileage,GameInfoManager.Instance.UserInfo.max_mileage);
		},selectedVoucher.voucher_id, selectedVoucher.first_name, selectedVoucher.last_name, selectedVoucher.user_email, selectedVoucher.price);
		
	}


	/// <summary>
	/// Re-enables the confirm button disabled in step3tostep4; confirm_button is set only once
	/// step3tostep4 has run.
	/// </summary>
	public void ErrorPopUpRecieved()
	{
		confirm_button.isEnabled =true;
	}

	
	/// <summary>
	/// Local part: letters, digits, underscore, hyphen and dot. Domain: a bracket followed by three
	/// dot-separated groups of 1 to 3 digits, or one or more word-and-hyphen labels each ending in
	/// a dot. It ends in two or more letters or 1 to 3 digits, with an optional closing bracket. A
	/// domain without a dot fails.
	/// </summary>
	bool IsValidEmail(string strIn)
	{
		// Return true if strIn is in valid e-mail format.
		return System.Text.RegularExpressions.Regex.IsMatch(strIn,
		                                                    @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,}|[0-9]{1,3})(\]?)$");
	}
	
	/// <summary>
	/// Closes the detail popup and flips the tab toggles; unlike GoToViewRewards it loads no list
	/// itself.
	/// </summary>
	public void viewMyWallet()
	{
		HideDetailPopup ();
		ViewReward.GetComponent<UIToggle> ().value = false;
		MyWallet.GetComponent<UIToggle> ().value = true;
	}


	/// <summary>
	/// Returns the popup to step1 for its next opening and shows the list grid again.
	/// </summary>
	public void stepcancel()
	{
		popupDetail_step1.SetActive (true);
		popupDetail_step2.SetActive (false);
		popupDetail_step3.SetActive (false);
		popupDetail.SetActive (false);
		grid.gameObject.SetActive (true);
	}


	public void ShowDetailPopup()
	{
		grid.gameObject.SetActive (false);
		popupDetail.SetActive (true);
	}

	/// <summary>
	/// Closes the popup with every step page off; item_select turns step1 back on the next time a
	/// reward is opened.
	/// </summary>
	public void HideDetailPopup()
	{
		grid.gameObject.SetActive (true);
		popupDetail.SetActive (false);
		popupDetail_step1.SetActive (false);
		popupDetail_step2.SetActive (false);
		popupDetail_step3.SetActive (false);
		popupDetail_step4.SetActive (false);
	}

	public void ShowWalletDetailPopup()
	{
		grid.gameObject.SetActive (false);
		walletPopupDetail.SetActive (true);
		
	}
	
	/// <summary>
	/// Also turns off both unused pages, so the next wallet_item_select starts from a clean state.
	/// </summary>
	public void HideWalletDetailPopup()
	{
		grid.gameObject.SetActive (true);
		walletPopupDetail.SetActive (false);
		walletPopupDetail.FindChildGameObject("Unused_step1").SetActive (false);
		walletPopupDetail.FindChildGameObject("Unused_step2").SetActive (false);
	}
	
	
	/// <summary>
	/// Bound by myWallet only to rows neither used nor refunded. The wallet popup header is filled
	/// from the clicked row. Status "1" shows Unused_step1 with code, date, redeem and condition
	/// text and records the voucher for cacelReward. Any other status shows the Used page with code
	/// and date only and leaves selectedVoucher unchanged.
	/// </summary>
	public void wallet_item_select(StarMallListItem list, GameObject go)

	{
		
		SelectedListItemInfo = list;
		SelectedListItem = go;
		
		DBManager.Instance.GetStarMallWalletDetail((data)=>{




			ShowWalletDetailPopup();
			walletPopupDetail.FindChildGameObject ("Unused_step1").SetActive (true);
			walletPopupDetail.FindChildGameObject("itemInfo/Item_img").GetComponent<UITexture>().mainTexture = SelectedListItem.FindChildGameObject ("Item_img").GetComponent<UITexture>().mainTexture ;
			walletPopupDetail.FindChildGameObject("itemInfo/Label_UsePlace").GetComponent<UILabel>().text = SelectedListItem.FindChildGameObject("Label_UsePlace").GetComponent<UILabel>().text;
			walletPopupDetail.FindChildGameObject("itemInfo/Label_UsePlace_big").GetComponent<UILabel>().text = SelectedListItem.FindChildGameObject("Label_UsePlace").GetComponent<UILabel>().text;
			walletPopupDetail.FindChildGameObject("itemInfo/Label_itemName").GetComponent<UILabel>().text = SelectedListItem.FindChildGameObject("Label_itemName").GetComponent<UILabel>().text;
			walletPopupDetail.FindChildGameObject("itemInfo/Label_itemName_big").GetComponent<UILabel>().text = SelectedListItem.FindChildGameObject("Label_itemName").GetComponent<UILabel>().text;
			walletPopupDetail.FindChildGameObject("itemInfo/Label_price").GetComponent<UILabel>().text = SelectedListItem.FindChildGameObject("Label_price").GetComponent<UILabel>().text;
			if(data.status == "1")
			{
				walletPopupDetail.FindChildGameObject("Unused_step1").SetActive (true);
				walletPopupDetail.FindChildGameObject("Used").SetActive (false);
				walletPopupDetail.FindChildGameObject("Unused_step1/Redemption code/Label_Redemption code").GetComponent<UILabel>().text = data.serial_code;
				walletPopupDetail.FindChildGameObject("Unused_step1/Redeem this reward by/Label_date").GetComponent<UILabel>().text = data.use_end_date;
				walletPopupDetail.FindChildGameObject("Unused_step1/Contents01/ScrollView/grid/Label").GetComponent<UILabel>().text = data.voucher_redeem;
				walletPopupDetail.FindChildGameObject("Unused_step1/Contents02/ScrollView/grid/Label").GetComponent<UILabel>().text = data.voucher_condition;

				selectedVoucher.voucher_id =  data.voucher_id;
				selectedVoucher.price = data.starmall_price;
			}
			else
			{
				walletPopupDetail.FindChildGameObject("Unused_step1").SetActive (false);
				walletPopupDetail.FindChildGameObject("Used").SetActive (true);
				walletPopupDetail.FindChildGameObject("Used/Redemption code/Label_Redemption code").GetComponent<UILabel>().text = data.serial_code;
				walletPopupDetail.FindChildGameObject("Used/Redeem this reward by/Label_date").GetComponent<UILabel>().text = data.use_end_date;
			}
		}
		 , SelectedListItemInfo.voucher_id, SelectedListItemInfo.index);
		
		
	}
	
	/// <summary>
	/// Same pattern as viewRewardToggleListener; all three wallet buttons play one sound, and
	/// unknown names do nothing.
	/// </summary>
	public void myWalletToggleListener(GameObject go)
	{
		if (!UIToggle.current.value) {
			return;
		}
		
		switch (go.name) {
			
		case "menu_PURCHASED":
			SoundManager.PlayCappedSFX("Wallet_View_Button", "Main_Wallet");
			myWallet(StarMallWalletEnum.purchased);
			break;
		case "menu_EXPIRED":
			SoundManager.PlayCappedSFX("Wallet_View_Button", "Main_Wallet");
			myWallet(StarMallWalletEnum.expired);
			break;
		case "menu_REFUNDED":
			SoundManager.PlayCappedSFX("Wallet_View_Button", "Main_Wallet");
			myWallet(StarMallWalletEnum.refunded);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Close is re-enabled after the rows are built, not before as in viewRewards, and the grid is
	/// cleared through UIGrid.GetChildList. noItemObject shows exactly when the server returns no
	/// vouchers.
	/// </summary>
	public void myWallet(StarMallWalletEnum e)
	{
		
		
		Button_Close.GetComponent<UIButton> ().isEnabled = false;
		DBManager.Instance.GetStarMallListWallet ((innerData) => {
			
			StarMallListItem[] innerList = null;
			switch (e) {
				
			case StarMallWalletEnum.purchased:
				
				grid = gameObject.FindChildGameObject ("03.My Wallet/contents/menu_PURCHASED/contents/List/Grid").transform;
				break;
			case StarMallWalletEnum.expired:
				
				grid = gameObject.FindChildGameObject ("03.My Wallet/contents/menu_EXPIRED/contents/List/Grid").transform;
				break;
			case StarMallWalletEnum.refunded:
				
				grid = gameObject.FindChildGameObject ("03.My Wallet/contents/menu_REFUNDED/contents/List/Grid").transform;
				break;
				
			}
			if(innerData.Length > 0)
			{
				noItemObject.SetActive(false);
			}
			else
			{
				noItemObject.SetActive(true);
			}
			innerList = innerData;
			
			
			List<Transform> children = new List<Transform> ();
			UIGrid gridComponenet = grid.GetComponent<UIGrid> ();
			children = gridComponenet.GetChildList ();
			
			foreach (Transform st in children) {
				
				NGUITools.Destroy (st.gameObject);
			}
			
			int w_index = 0;
			foreach(var info in innerList){
				
				var list_item = GameObject.Instantiate (pListItem) as GameObject;
				list_item.transform.parent = grid;
				list_item.transform.localScale = Vector3.one;
				// Rows are named wallet_item plus their position, starting at wallet_item0.
				list_item.name = "wallet_item" + w_index.ToString ();
					
				grid.gameObject.GetComponent<UIGrid> ().AddChild (list_item.transform);
				StartCoroutine(loadTexture(list_item.FindChildGameObject("Item_img").GetComponent<UITexture>(), info.representation_image));
				list_item.FindChildGameObject ("Label_UsePlace").GetComponent<UILabel> ().text = info.used_place;
				list_item.FindChildGameObject ("Label_itemName").GetComponent<UILabel> ().text = info.voucher_name;
				list_item.FindChildGameObject ("Label_price").GetComponent<UILabel> ().text = info.starmall_price;


					
					// Used rows get the used badge and no click handler; refunded rows get their
					// badge and an enabled button but no handler. Only rows that are neither get
					// wallet_item_select, so only they can open the detail and cancel flow.
					if (info.used == "checked")
					{
						list_item.GetComponent<StarMallItem>().icon_used.SetActive(true);
					}
					
					else if (info.refunded == "checked")
					{
					list_item.GetComponent<StarMallItem>().icon_refunded.SetActive(true);
						list_item.GetComponent<UIButton>().isEnabled = true;
					}
					else
					{
						list_item.GetComponent<StarMallItem>().icon_used.SetActive(false);
					list_item.GetComponent<StarMallItem>().icon_refunded.SetActive(false);
						list_item.GetComponent<UIButton>().isEnabled = true;
						
						
						
						// Bound by method name as in viewRewards, with the row data and the row
						// itself as arguments.
						EventDelegate OnClickStarMallItem = new EventDelegate(this, "wallet_item_select");
						OnClickStarMallItem.parameters[0] = new EventDelegate.Parameter(info);
						OnClickStarMallItem.parameters[1] = new EventDelegate.Parameter(list_item, "GameObject");
						list_item.GetComponent<UIButton>().onClick.Add(OnClickStarMallItem);
					}
				w_index++;
				}
				Button_Close.GetComponent<UIButton> ().isEnabled = true;
		},(int)e);
	}
			
			
			
			//method cancel reward
	
	public void goToCancelReward()
	{
		// Swaps the unused detail page for the cancel page, where cacelReward reads the reason
		// from Input_CS.
		walletPopupDetail.FindChildGameObject ("Unused_step1").SetActive (false);
		walletPopupDetail.FindChildGameObject ("Unused_step2").SetActive (true);
		
	}
	
	/// <summary>
	/// Restores the unused page, then closes the wallet popup entirely.
	/// </summary>
	public void keepReward()
	{
		walletPopupDetail.FindChildGameObject ("Unused_step1").SetActive (true);
		walletPopupDetail.FindChildGameObject ("Unused_step2").SetActive (false);
		HideWalletDetailPopup ();
	}
	
	/// <summary>
	/// A nonempty reason is required. The Facebook event logs selectedVoucher's id and price, while
	/// the request and tracking event use SelectedListItemInfo. Both describe the same row after
	/// wallet_item_select with status "1". Close stays disabled until the request answers.
	/// </summary>
	public void cacelReward()
	{
		var reason = walletPopupDetail.FindChildGameObject ("Unused_step2/Input_CS").GetComponent<UIInput> ().value;
		if (string.IsNullOrEmpty (reason)) {
			CommPop.SendMessage("ShowErrorPopupWithMessage", "PLEASE STATE WHY YOU ARE CANCELLING.");
			BriredorDebug.Log ("please Input cancel reason");
			return;
		}
		Dictionary<string,object> jsonDict = new Dictionary<string, object>();
		jsonDict.Add(FBAppEventCode.starmall_wallet_reward_cancel_id,selectedVoucher.voucher_id);
		jsonDict.Add(FBAppEventCode.starmall_wallet_reward_cancel_value,selectedVoucher.price);
		Facebook.Unity.FB.LogAppEvent(FBAppEventCode.starmall_wallet_reward_cancel,null,jsonDict);

		Button_Close.GetComponent<UIButton> ().isEnabled = false;
		DBManager.Instance.CancelReward ((data) => {

			Dictionary<string,string> jsonDictApp = new Dictionary<string, string>();
			jsonDictApp.Add(AppsFlyerEventCode.starmall_wallet_reward_cancel_id,SelectedListItemInfo.voucher_id);
			jsonDictApp.Add(AppsFlyerEventCode.starmall_wallet_reward_cancel_value,data.starmall_price);
			AppsFlyerScript.SendTrackingRichEvent(AppsFlyerEventCode.starmall_wallet_reward_cancel,jsonDictApp);

			// After a successful cancel the popup closes, the purchased list reloads so the
			// cancelled voucher's new state shows, and a confirmation message appears.
			HideWalletDetailPopup();
			myWallet(StarMallWalletEnum.purchased);
			CommonManager.Instance.m_PopupView.ShowErrorPopupWithMessage ("REFUND INFORMATION HAS BEEN RECEIVED.");
			Button_Close.GetComponent<UIButton> ().isEnabled = true;
		},SelectedListItemInfo.voucher_id,SelectedListItemInfo.index, reason,SelectedListItemInfo.starmall_price);
	}
	
	IEnumerator loadTexture(UITexture t, string url)
	{
		url = url.Replace ("192.168.0.121", "203.0.113.16");
		BriredorDebug.Log ("url :: " + url);
		WWW www = new WWW (url);
		yield return www;
		
		t.mainTexture = www.texture;
	
	}
}
