/*
 * Downloads an image from a URL in a coroutine. The callback gets the texture and the caller's
 * index only when the request reports no error.
 */
using System;
using System.Collections;
using UnityEngine;

public class FBProfileDownLoader : GameObjectSingleton<FBProfileDownLoader>
{
	public void GetFBProfile(Action<FBProfileInfo> callback, string url, int index = 0)
	{
		StartCoroutine(DownLoad(callback, url, index));
	}

	IEnumerator DownLoad(Action<FBProfileInfo> callback, string url, int index)
	{
		WWW www = new WWW(url);
		yield return www;

		if (string.IsNullOrEmpty(www.error))
		{
			callback(new FBProfileInfo(www.texture, index));
		}
	}
}
