/*
 * Drives a slider from asset bundle download events and tells a listener when loading finishes.
 * Awake subscribes to the gauge and complete events, and OnDestroy removes both subscriptions.
 * Show resets the slider to zero and activates the bar. On completion the bar raises
 * LoadCompleteListener with its order and game type, but only while it is active, and then hides
 * itself.
 */
using UnityEngine;

public class SelectButtonLoadingBar : MonoBehaviour 
{
	public delegate void AssetBundleLoadingComplete(int order, GameSelectButton.Type type);
	public event AssetBundleLoadingComplete LoadCompleteListener;
	
	private UISlider sliderLoading;
	private bool isLoadingComplete = false;

	public int orderNum = 0;
	public GameSelectButton.Type gameType;
	
	void Awake() 
	{
		sliderLoading = gameObject.GetComponent<UISlider>();

		EventManager.RegisterListener(EventManager.EVENTTYPE.AssetBundleDownloadGauge, OnAssetBundleLoadingEvent);
		EventManager.RegisterListener(EventManager.EVENTTYPE.AssetBundleDownloadComplete, OnAssetBundleLoadingEvent);
	}
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}

	void OnDestroy()
	{
		EventManager.UnregisterListener(EventManager.EVENTTYPE.AssetBundleDownloadGauge, OnAssetBundleLoadingEvent);
		EventManager.UnregisterListener(EventManager.EVENTTYPE.AssetBundleDownloadComplete, OnAssetBundleLoadingEvent);
	}

	public void Show()
	{
		sliderLoading = gameObject.GetComponent<UISlider>();
		sliderLoading.value = 0;
		gameObject.SetActive (true);
	}

	void OnAssetBundleLoadingEvent(EventManager.EVENTTYPE eventType, params object[] param)
	{
		// Events are not filtered by orderNum or gameType, so every subscribed bar moves with the
		// same gauge and reacts to the same completion.
		switch (eventType)
		{
		case EventManager.EVENTTYPE.AssetBundleDownloadGauge :
			if(sliderLoading)
			{
				// The first parameter must be a boxed float; for example, 0.5f sets the slider to
				// half. A double or int there makes the cast throw.
				float value = (float)param[0];
				sliderLoading.value = value;
				BriredorDebug.Log("OnAssetBundleLoadingEvent : " + value);
			}

			break;
		case EventManager.EVENTTYPE.AssetBundleDownloadComplete :
		{
			BriredorDebug.Log("## AssetBundleDownloadComplete");
			isLoadingComplete = true;
			if (LoadCompleteListener != null)
			{
				if (gameObject.activeSelf) 
				{
					LoadCompleteListener (orderNum, gameType);
				}
			}
			// The bar hides on every complete event, even with no listener set, so a later
			// completion finds it inactive and does not report again.
			gameObject.SetActive (false);
			break;
		}
		}
	}
}
