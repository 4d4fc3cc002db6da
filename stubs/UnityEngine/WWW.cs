// Part of the plain stand-in for the Unity engine: WWW, real HTTP through HttpClient on a background task;
// game code only sees its state change (isDone, text, bytes, error). Asset bundles can't be read here.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		// the requests not yet answered
		internal static int inFlight;
		readonly string requestUrl;
		readonly bool wantsBundle;
		volatile bool finished;
		// an answer is seen from the frame after the request, never in the frame that made it
		readonly int madeAt = Time.frameCount;
		byte[] data = new byte[0];
		string failure;
		Dictionary<string, string> headers = new Dictionary<string, string>();
		Texture2D tex;

		public WWW(string url) : this(url, null, null, false) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, false) { }

		WWW(string url, byte[] postData, Dictionary<string, string> requestHeaders, bool bundle)
		{
			requestUrl = url;
			wantsBundle = bundle;
			System.Threading.Interlocked.Increment(ref inFlight);
			Task.Run(() => Fetch(postData, requestHeaders));
		}

		/// <summary>
		/// The version is ignored and nothing is cached, unlike Unity, which reuses a cached bundle
		/// of that version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, null, null, true); }

		async Task Fetch(byte[] postData, Dictionary<string, string> requestHeaders)
		{
			try
			{
				using (HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, requestUrl))
				{
					if (postData != null)
					{
						req.Content = new ByteArrayContent(postData);
						req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					}
					if (requestHeaders != null)
						foreach (KeyValuePair<string, string> h in requestHeaders)
							if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
							{
								req.Content.Headers.Remove(h.Key);
								req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
							}
					using (HttpResponseMessage res = await client.SendAsync(req).ConfigureAwait(false))
					{
						byte[] body = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						Dictionary<string, string> h = new Dictionary<string, string>();
						h["STATUS"] = "HTTP/1.1 " + (int)res.StatusCode + " " + res.ReasonPhrase;
						foreach (KeyValuePair<string, IEnumerable<string>> p in res.Headers) h[p.Key.ToUpperInvariant()] = string.Join(", ", p.Value);
						foreach (KeyValuePair<string, IEnumerable<string>> p in res.Content.Headers) h[p.Key.ToUpperInvariant()] = string.Join(", ", p.Value);
						headers = h;
						data = body;
						if (!res.IsSuccessStatusCode) failure = (int)res.StatusCode + " " + res.ReasonPhrase;
						else if (wantsBundle) failure = "The asset bundle '" + requestUrl + "' can't be loaded (no asset bundles in this player).";
					}
				}
			}
			catch (Exception e) { failure = e.Message; }
			finished = true;
			System.Threading.Interlocked.Decrement(ref inFlight);
		}

		public bool isDone { get { return finished && Time.frameCount > madeAt; } }
		public string error { get { return finished ? failure : null; } }
		public byte[] bytes { get { return finished ? data : new byte[0]; } }
		public string text { get { return finished ? Encoding.UTF8.GetString(data) : ""; } }
		/// <summary>
		/// Always null, unlike Unity, which returns the downloaded asset bundle.
		/// </summary>
		public AssetBundle assetBundle { get { return null; } }
		public Texture2D texture
		{
			get
			{
				// Made once and kept, unlike Unity, which allocates a new Texture2D on each read.
				if (tex == null) { tex = new Texture2D(2, 2); tex.LoadImage(bytes); }
				return tex;
			}
		}
		/// <summary>
		/// Does nothing, unlike Unity, where disposing aborts a running request.
		/// </summary>
		public void Dispose() { }
	}
}
