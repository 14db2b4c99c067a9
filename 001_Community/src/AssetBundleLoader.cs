using System.Collections;

/// <summary>
/// The game's bundle download, handed on to the common asset downloader of the scene.
/// </summary>
public class AssetBundleLoader : GameObjectSingleton<AssetBundleLoader>
{
	public IEnumerator GameAssetBundleDownload(string name)
	{
		return BriredorCommonAssetDownloader.Instance.DownloadorChache(name);
	}
}
