/*
 * Builds the lobby's common UI tree in code. Node walks a slash-separated path and creates any
 * missing children, and Add puts a component on the node it ends at. Build wires the popup, top
 * and under views into a new CommonManager and then switches the root on. Banner finds its parent
 * through CommonManager's top view, so Build has to run before it.
 */
using UnityEngine;

/// The lobby's top bar, bottom bar and popup hub as the first scene holds them (the objects and the
/// inspector fields their components read); their Start asks the status that fills them. The default run
/// adds the rolling banner.
public static class LobbyScene
{
	/// <summary>
	/// Reuses any existing child with the same name and creates only the missing ones. Because of
	/// this, BuyCoins/Label_coin and BuyCoins/BigSale end up under a single BuyCoins object. The
	/// active flag applies only to the last node; any intermediate nodes created here stay active
	/// by default.
	/// </summary>
	static GameObject Node(GameObject root, string path, bool active = true)
	{
		Transform t = root.transform;
		foreach (string part in path.Split('/'))
		{
			Transform child = t.Find(part);
			if (child == null)
			{
				child = new GameObject(part).transform;
				child.SetParent(t, false);
			}
			t = child;
		}
		t.gameObject.SetActive(active);
		return t.gameObject;
	}

	static T Add<T>(GameObject root, string path, bool active = true) where T : Component
	{
		return Node(root, path, active).AddComponent<T>();
	}

	/// <summary>
	/// The clock and its label are on the same object, and ClockSystem's clockText points to that
	/// label.
	/// </summary>
	static void Clock(GameObject root, string path)
	{
		Add<ClockSystem>(root, path).clockText = Add<UILabel>(root, path);
	}

	public static void Build()
	{
		var ui = new GameObject("UI Root (2D)");
		// The root is kept inactive while components are added and fields set, so Unity holds back
		// their Awake and Start until every reference assigned below is already in place.
		ui.SetActive(false);
		GameObject anchor = Node(ui, "Camera/Anchor");

		GameObject popups = Node(anchor, "Comm_Popup");
		popups.AddComponent<CashStoreScripts>();
		CommonPopupView popupView = popups.AddComponent<CommonPopupView>();
		popups.AddComponent<CommonPopupManager>();
		popups.AddComponent<DynamicPopup>();
		popupView.RateUs = Node(popups, "RateUs", false);
		// btnLeveupShare is non-public, so it is set through reflection with the Instance and
		// NonPublic flags.
		typeof(CommonPopupView).GetField("btnLeveupShare", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(popupView, Add<UIButton>(popups, "LevelUp/Button_share"));
		// BuyCoins starts inactive. The clock added right after still goes under it, because Node
		// finds the existing BuyCoins child instead of making a new one.
		popupView.coinShop = Node(popups, "BuyCoins", false).AddComponent<BuyCoinsView>();
		Clock(popups, "BuyCoins/Label_endTime");

		GameObject top = Node(anchor, "Comm_Top");
		CommonTopView topView = top.AddComponent<CommonTopView>();
		topView.coin = Add<UILabel>(top, "BuyCoins/Label_coin");
		topView.BuyCoinsBigSale = Add<Animator>(top, "BuyCoins/BigSale");
		topView.levelText = Add<UILabel>(top, "Level/Label_level");
		topView.expBar = Add<UISlider>(top, "Level/ExpBar");
		topView.BackButton = Add<UIButton>(top, "BackButton").gameObject;
		// The increase object starts hidden, and its label child is created under it just below.
		topView.increase = Node(top, "increase", false);
		Add<UILabel>(top, "increase/Label");
		topView.starPointObject = Node(top, "StarPoint");
		// The star point gauge slider is a child of the StarPoint object that
		// topView.starPointObject refers to, and it is handed to Slot_StarPointInfo on that same
		// object.
		topView.starPointObject.AddComponent<Slot_StarPointInfo>().m_StarPointGauge = Add<UISlider>(top, "StarPoint/Gauge");
		topView.starPoint = Add<UILabel>(top, "StarPoint/Label_starPoint");
		topView.BuyCoinsHotDeal = Node(top, "BuyCoinsHotDeal");
		topView.BuyCoinsHotDealAni = topView.BuyCoinsHotDeal.AddComponent<Animator>();
		topView.BuyCoinHotDealCountTen = Add<Animation>(top, "BuyCoinsHotDeal/CountTen");
		Clock(top, "BuyCoinsHotDeal/Label_DealTime");
		Add<UILabel>(top, "BuyCoinsHotDeal/Label_Deal");

		GameObject under = Node(anchor, "Comm_Under");
		CommonUnderView underView = under.AddComponent<CommonUnderView>();
		underView.bonusTimer = Add<UILabel>(under, "BonusTime/Label_bonusTime");
		// The collect button and the mail balloon start inactive; the views decide later when to
		// show them.
		underView.bonusTimeButton = Node(under, "BonusTime/Button_collect", false);
		underView.newMailCntBalloon = Node(under, "MailBalloon", false);
		Add<UILabel>(under, "MailBalloon/Label");
		Add<UIButton>(under, "ButtonDailyStamp");
		Node(under, "ButtonDailyStamp/Disable", false);
		Node(under, "ButtonDailyStamp/Active");

		// CommonManager sits outside the UI root and is given its three views before the root is
		// activated.
		var manager = new GameObject("CommonManager").AddComponent<CommonManager>();
		manager.m_TopView = topView;
		manager.m_UnderView = underView;
		manager.m_PopupView = popupView;
		ui.SetActive(true);
	}

	/// The lobby's rolling banner under the same anchor: the loading image, a texture for each of the five
	/// locations and the button whose touch calls link; its Start asks the server for the banners.
	public static RollingBanner Banner()
	{
		// Attaches to the anchor, the top view's parent, so CommonManager.Instance and its top
		// view must already exist.
		GameObject go = Node(CommonManager.Instance.m_TopView.transform.parent.gameObject, "RollingBanner", false);
		RollingBanner banner = go.AddComponent<RollingBanner>();
		banner.Loading_Img = Node(go, "Loading_Img");
		banner.bannerUItex = new GameObject[5];
		// Banner1 to Banner5 fill indices 0 to 4, and each starts inactive.
		for (int i = 0; i < 5; i++) banner.bannerUItex[i] = Add<UITexture>(go, "Banner" + (i + 1), false).gameObject;
		// A click on the banner object calls RollingBanner's link method by name through NGUI's
		// EventDelegate.
		go.AddComponent<UIButton>().onClick.Add(new EventDelegate(banner, "link"));
		go.SetActive(true);
		return banner;
	}
}
