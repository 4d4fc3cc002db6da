using UnityEngine;

/// <summary>
/// Reads the link that opened the app, at start and on each return to it, and records it. Links
/// reach the app through the Android intent; elsewhere there are none.
/// </summary>
public class DeeplinkComponent : AppComponent
{
	private string lastLink;

	public DeeplinkComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName)
	{
		componentName = "DeeplinkComponent";
	}

	public override void onStartApp()
	{
		CheckDeeplink();
	}

	public override void onApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus)
		{
			CheckDeeplink();
		}
	}

	private void CheckDeeplink()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject intent = activity.Call<AndroidJavaObject>("getIntent");
		string link = intent.Call<string>("getDataString");
		if (!string.IsNullOrEmpty(link) && link != lastLink)
		{
			lastLink = link;
			Log("opened by " + link);
			App.Tracker.track("Deeplink", "url", link);
		}
	}
}
