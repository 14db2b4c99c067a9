// Stand-in for the Unity engine's WWW and WWWForm doing real HTTP: a POST when there is form data,
// done in the background and polled by the frame loop (isDone), so that a coroutine waits for it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<string> fields = new List<string>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
		}

		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}

	public static class Caching
	{
		public static bool ready = true;
	}

	public class AssetBundle : Object
	{
		internal byte[] bytes;

		/// <summary>
		/// Gives no assets in this stub, unlike Unity, which returns every asset in the bundle.
		/// </summary>
		public Object[] LoadAllAssets() { return new Object[0]; }

		public void Unload(bool unloadAllLoadedObjects) { bytes = null; }
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false });
		readonly Task task;

		public string error;
		public byte[] bytes = new byte[0];
		public Dictionary<string, string> responseHeaders = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, new Dictionary<string, string>()) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			if (!url.Contains("://")) url = "http://" + url;
			var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
			if (postData != null) request.Content = new ByteArrayContent(postData);
			foreach (var header in headers)
				if (header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
				{
					if (request.Content != null) request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
				else request.Headers.TryAddWithoutValidation(header.Key, header.Value);
			task = Send(request);
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(request))
				{
					responseHeaders["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
					foreach (var header in response.Headers.Concat(response.Content.Headers))
						responseHeaders[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
					bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		/// <summary>
		/// The version is ignored and nothing is cached: each call downloads again, unlike Unity,
		/// which reuses a cached bundle of that version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public bool isDone { get { return task.IsCompleted; } }

		/// <summary>
		/// Only 0 or 1 here, unlike Unity, which reports fractional download progress.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }

		public AssetBundle assetBundle { get { return error == null ? new AssetBundle { bytes = bytes } : null; } }

		public override bool keepWaiting { get { return !isDone; } }

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get
			{
				bool png = bytes.Length > 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
				if (!png) return new Texture2D(8, 8);
				return new Texture2D(bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19], bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23]);
			}
		}

		public void Dispose() { }
	}
}
