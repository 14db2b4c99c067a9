/*
 * Loading screen that persists across scenes. Awake keeps its object through scene loads and makes
 * it the static instance. Each Show method activates the root and starts one kind of loading on
 * the root's LobbyLoading.
 */
using UnityEngine;

public class LoadingUIController : MonoBehaviour
{
	public static LoadingUIController Instance;

	public GameObject LoadingUIRoot;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>
	/// Activates the root before returning its LobbyLoading, so the root must carry that component.
	/// </summary>
	LobbyLoading ShowLoadingUI()
	{
		LoadingUIRoot.SetActive(true);
		return LoadingUIRoot.GetComponent<LobbyLoading>();
	}

	public void ShowGameLoadingUI(string sceneName, bool isAdditive)
	{
		ShowLoadingUI().GameLoadStart(sceneName, isAdditive);
	}

	public void ShowSlotSelectLoadingUI()
	{
		ShowLoadingUI().SlotSelectLoadingStart();
	}

	public void ShowTableLoadingUI()
	{
		ShowLoadingUI().LobbyLoadingStart();
	}

	public void ShowBlackjackTableLoadingUI()
	{
		ShowLoadingUI().BlackJackLoadingStart();
	}

	public void HideTableLoadingUI()
	{
		LoadingUIRoot.SetActive(false);
	}
}
