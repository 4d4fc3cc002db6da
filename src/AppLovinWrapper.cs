using UnityEngine;

/// <summary>
/// The AppLovin ad network: Init starts it with the object that its callbacks go to. The network is
/// not reached on this platform, so it never has an interstitial or a rewarded video ready, and
/// nothing is shown.
/// </summary>
public class AppLovinWrapper
{
	public static bool initialized = false;
	public static string receiverGameObject;

	public static void Init(string receiverGameObject)
	{
		AppLovinWrapper.receiverGameObject = receiverGameObject;
		initialized = true;
	}

	/// <summary>
	/// Asks the network to load the next interstitial and rewarded video.
	/// </summary>
	public static void LoadAds()
	{
		Debug.Log("AppLovinWrapper: the network is not reached, no ad loaded");
	}

	public static bool HasInterstitial()
	{
		return false;
	}

	public static bool HasRewardedVideo()
	{
		return false;
	}

	public static void ShowInterstitial()
	{
		Debug.Log("AppLovinWrapper: no interstitial to show");
	}

	public static void ShowRewardedVideo()
	{
		Debug.Log("AppLovinWrapper: no rewarded video to show");
	}
}
