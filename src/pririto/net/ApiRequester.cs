using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using MiniJSON;

namespace pririto.net
{
	/// <summary>
	/// Talks JSON to the game's server: each request posts a JSON object to an endpoint under the
	/// server's URL and hands the answer, parsed, to its callback with the endpoint (null when the
	/// server could not be reached or did not answer). Reachable says whether the last request got
	/// through. LogServer decides whether the traffic goes to the log.
	/// </summary>
	public class ApiRequester
	{
		private string serverUrl;
		private bool logTraffic;
		private bool reachable = true;

		public ApiRequester(string serverUrl, bool logTraffic)
		{
			this.serverUrl = serverUrl;
			this.logTraffic = logTraffic;
		}

		public bool Reachable()
		{
			return reachable;
		}

		public void DoPost(string endpoint, Dictionary<string, object> data, Action<string, Dictionary<string, object>> callback)
		{
			ServerHandler.Instance.StartCoroutine(Request(endpoint, data, callback, null));
		}

		/// <summary>
		/// An update, posted with "_method" PUT as the server expects. onFailure runs when the server
		/// could not be reached (before the callback gets null). The client shows no loading dialog
		/// and tries once, whatever showLoading and retry say.
		/// </summary>
		public void DoPut(string endpoint, Dictionary<string, object> data, Action<string, Dictionary<string, object>> callback, Action onFailure, bool showLoading, bool retry)
		{
			if (!data.ContainsKey("_method"))
			{
				data.Add("_method", "PUT");
			}
			ServerHandler.Instance.StartCoroutine(Request(endpoint, data, callback, onFailure));
		}

		private IEnumerator Request(string endpoint, Dictionary<string, object> data, Action<string, Dictionary<string, object>> callback, Action onFailure)
		{
			string body = Json.Serialize(data);
			Dictionary<string, string> headers = new Dictionary<string, string>();
			headers.Add("Content-Type", "application/json");
			if (logTraffic)
			{
				Debug.Log("Server >> " + endpoint + " " + body);
			}

			WWW www = new WWW(serverUrl + endpoint, Encoding.UTF8.GetBytes(body), headers);
			while (!www.isDone)
			{
				yield return null;
			}

			Dictionary<string, object> response = null;
			reachable = string.IsNullOrEmpty(www.error);
			if (reachable)
			{
				response = Json.Deserialize(www.text) as Dictionary<string, object>;
				if (logTraffic)
				{
					Debug.Log("Server << " + endpoint + " " + www.text);
				}
			}
			else
			{
				Debug.LogWarning("Server << " + endpoint + " failed: " + www.error);
				if (onFailure != null)
				{
					onFailure();
				}
			}
			if (callback != null)
			{
				callback(endpoint, response);
			}
		}
	}
}
