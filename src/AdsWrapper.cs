using System;
using UnityEngine;

/// <summary>
/// The game's ads over the ad networks that AdsComponent starts. An interstitial (and the prestitial
/// at start and on resume) is for a player who has not bought the removal of ads
/// (InterstitialAdsEnabled), has never paid (IsPurchaser) and whom the game's own rule allows
/// (CanShowAds: specificGameLogic, which TrackingComponent sets); the in-game one comes once every
/// GamesToShowInterstitials games. A rewarded video would pay, through RewardedVideosCallback, once
/// the network reported it watched. The debug panels can force the ads and pick one network.
/// Chartboost's plugin is AdsComponent's own and gives no ad here, so AppLovin is the network asked;
/// neither has an ad on this platform, so nothing is shown and play goes on.
/// </summary>
public static class AdsWrapper
{
	public static bool initialized = false;
	public static int gamesPlayed = 0;
	public static int videoRewardsCount = 0;
	public static int GamesToShowInterstitials = 10;
	public static Func<bool> specificGameLogic;
	public static Action RewardedVideosCallback;

	private static bool adsForced = false;
	private static bool videoAdsForced = false;
	private static bool chartboostForced = false;
	private static bool applovinForced = false;

	public static void Init()
	{
		initialized = true;
		AppLovinWrapper.LoadAds();
	}

	/// <summary>
	/// After each server update: the networks load the next ads.
	/// </summary>
	public static void Update()
	{
		if (initialized)
		{
			AppLovinWrapper.LoadAds();
		}
	}

	public static bool IsPurchaser()
	{
		return App.Player != null && App.Player.TotalPurchase > 0;
	}

	public static bool InterstitialAdsEnabled()
	{
		return adsForced || !RemoveAdsPurchasedHandler.PurchasedRemoveAds;
	}

	public static bool InterstitialOOCEnabled()
	{
		return InterstitialAdsEnabled() && (adsForced || !IsPurchaser());
	}

	public static bool CanShowAds()
	{
		return specificGameLogic == null || specificGameLogic();
	}

	public static void ShowPrestitial()
	{
		if (CanShowInterstitial())
		{
			ShowAd();
		}
	}

	public static void ShowInterstitial(InterstitialContext context)
	{
		if (CanShowInterstitial() && (context != InterstitialContext.OOCFLOW || InterstitialOOCEnabled()))
		{
			ShowAd();
		}
	}

	/// <summary>
	/// Counts a game; once GamesToShowInterstitials have been played, an interstitial is shown if a
	/// network has one, and the count starts again.
	/// </summary>
	public static void ShowIngameInterstitial()
	{
		gamesPlayed++;
		if ((adsForced || gamesPlayed >= GamesToShowInterstitials) && CanShowInterstitial() && ShowAd())
		{
			gamesPlayed = 0;
		}
	}

	public static bool VideoRewardsAvailable()
	{
		return initialized && !chartboostForced && (videoAdsForced || AppLovinWrapper.HasRewardedVideo());
	}

	public static void ShowVideoRewards()
	{
		if (VideoRewardsAvailable())
		{
			AppLovinWrapper.ShowRewardedVideo();
		}
	}

	public static void ForceAdsToShow()
	{
		adsForced = true;
	}

	public static void ForceVideoAdsToShow()
	{
		videoAdsForced = true;
	}

	public static bool AdsHacked()
	{
		return adsForced || videoAdsForced;
	}

	public static void RestoreAdsLogic()
	{
		adsForced = false;
		videoAdsForced = false;
	}

	public static void ForceChartboostOnly()
	{
		chartboostForced = true;
		applovinForced = false;
	}

	public static bool ChartboostForced()
	{
		return chartboostForced;
	}

	public static void RestoreChartboostLogic()
	{
		chartboostForced = false;
	}

	public static void ForceApplovinOnly()
	{
		applovinForced = true;
		chartboostForced = false;
	}

	public static bool ApplovinForced()
	{
		return applovinForced;
	}

	public static void RestoreApplovinLogic()
	{
		applovinForced = false;
	}

	private static bool CanShowInterstitial()
	{
		return initialized && (adsForced || (InterstitialAdsEnabled() && !IsPurchaser() && CanShowAds()));
	}

	private static bool ShowAd()
	{
		if (chartboostForced || !AppLovinWrapper.HasInterstitial())
		{
			Debug.Log("AdsWrapper: no interstitial available");
			return false;
		}
		AppLovinWrapper.ShowInterstitial();
		return true;
	}
}
