/*
 * Downloads a named asset bundle or loads it from cache, keeps only the most recently loaded
 * bundle in memory, and switches to the scene matching the bundle name. ChacheOrDownload starts
 * the coroutine. While the request runs, its progress goes to the stage loading bar and the lobby
 * loading bar when either exists, and to the download-gauge event.
 */
using UnityEngine;
using System.Collections;

public class BriredorCommonAssetDownloader : MonoBehaviour {

    void Awake()
    {
        
        Instance = this;
    }
    public static BriredorCommonAssetDownloader Instance = null;

	public string bundleURL;
	public int version;

	private static AssetBundle loadedBundle = null;

	public void ChacheOrDownload (string URL) {
		BriredorDebug.Log("Input URL is "+ URL);

		StartCoroutine (DownloadorChache (URL));
	}

	public IEnumerator DownloadorChache(string URL)
	{
		BriredorDebug.Log ("##$*($#*($_#($_*($)(*$$* Enter DownLoadOrCache Enumerator!!!!!!!!!!!");

		// LoadFromCacheOrDownload needs the cache system ready, so this waits frame by frame until
		// it is.
		while (!Caching.ready)
			yield return null;
		
		// The name is appended directly to bundleURL, so bundleURL must end with its own
		// separator; a name of blackjack requests bundleURL followed by blackjack.unity3d.
		string TotalURL = bundleURL+URL+".unity3d";

		BriredorDebug.Log("0949230493049320430TotalURL = "+bundleURL+URL+".unity3d");

		// The cache entry is keyed by URL and version, so raising version forces a fresh download.
		using(WWW www = WWW.LoadFromCacheOrDownload(TotalURL, version))
		{
			while(!www.isDone)
			{
                if (null != Slot_StageLoading.Instance)
                {
                    Slot_StageLoading.Instance.m_LoadingBar.value = www.progress;
                }
                
                if (null != LoadingUIController.Instance)
                {
                    LoadingUIController.Instance.LoadingUIRoot.GetComponent<LobbyLoading>().ProgressBar.value = www.progress;    
                }
                EventManager.InvokeEvent(EventManager.EVENTTYPE.AssetBundleDownloadGauge, www.progress);

                yield return null;
			}

			yield return www;

			// A failure is logged and the coroutine stops without reading the bundle.
			if(www.error != null)
			{
				// Issue
                BriredorDebug.Log("Download Fail : "+ www.error);
				yield break;
			}

			// Unload(false) releases the earlier bundle while keeping objects already loaded from
			// it, so this static field holds at most one bundle.
			if (loadedBundle != null)
			{
				loadedBundle.Unload (false);
				loadedBundle = null;
			}

			AssetBundle bundle = www.assetBundle;
			loadedBundle = bundle;

			bundle.LoadAllAssets ();
			EventManager.InvokeEvent(EventManager.EVENTTYPE.AssetBundleDownloadComplete);

			// Only the names baccarat and blackjack change scene; any other bundle is loaded and
			// reported complete, but the current scene stays.
			if (URL == "baccarat")
				Application.LoadLevel ("Table");
			else{
				if (URL == "blackjack")
                    Application.LoadLevel("BlackjackTable");
            }
		}
		
	}
}
