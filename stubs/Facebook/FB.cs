// Stands in for the Facebook SDK for Unity (FB, FBResult, the Facebook namespace): the player stays
// signed out. Init answers ready, Login answers cancelled, Graph API calls answer an error and app
// requests answer cancelled, each on the next frame as the SDK answers asynchronously.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();

	public delegate void FacebookDelegate(FBResult result);

	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}

	// runs the SDK's answers on the frame loop
	internal class FBAnswers : MonoBehaviour
	{
		static FBAnswers instance;
		readonly Queue<Action> pending = new Queue<Action>();

		public static void Later(Action answer)
		{
			if (instance == null)
			{
				GameObject holder = new GameObject("FacebookSDK");
				DontDestroyOnLoad(holder);
				instance = holder.AddComponent<FBAnswers>();
			}
			instance.pending.Enqueue(answer);
		}

		void Update()
		{
			for (int count = pending.Count; count > 0; count--)
				pending.Dequeue()();
		}
	}
}

public class FBResult
{
	public string Text { get; private set; }
	public string Error { get; private set; }

	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}
}

public static class FB
{
	public static string AppId { get; private set; }
	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get { return false; } }
	public static string UserId { get { return ""; } }

	public static void Init(Facebook.InitDelegate onInitComplete, string appId)
	{
		AppId = appId;
		Facebook.FBAnswers.Later(() =>
		{
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete();
		});
	}

	public static void Login(string scope, Facebook.FacebookDelegate callback)
	{
		Answer(callback, new FBResult("{\"is_logged_in\":false,\"user_id\":\"\",\"cancelled\":true}"));
	}

	public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback)
	{
		Answer(callback, new FBResult("", "Not signed in: the stand-in has no user to ask about."));
	}

	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients, string data, string title, Facebook.FacebookDelegate callback)
	{
		Answer(callback, new FBResult("{\"cancelled\":true}"));
	}

	static void Answer(Facebook.FacebookDelegate callback, FBResult result)
	{
		if (callback != null)
			Facebook.FBAnswers.Later(() => callback(result));
	}
}
