/*
 * Handles the no-ads purchase. It persists the flag in PlayerPrefs and on the player, requests a
 * server flush, raises a static event for listeners and shows a notice. Static helpers read the
 * stored flag and decide whether interstitial ads apply. OnDataReady only sets a one-time
 * initialized flag.
 */
using System;
using UnityEngine;

public class RemoveAdsPurchasedHandler : SpecialPurchaseHandler
{
    public static event EventHandler RemoveAdsPurchased;

    /// <summary>
    /// Same key that HandlePurchase writes as a literal.
    /// </summary>
    private static string noAdsKey = "player_no_ads";

    private bool initialized;

    public override string PackageId
    {
        get
        {
            return App.Config.Key("noAdsUpgrade");
        }
    }

    public static bool PurchasedRemoveAds
    {
        get
        {
            // True only when the stored value is above 1; the setter stores 2 or 0, so a stored 1
            // still reads as false.
            return !(PlayerPrefs.GetInt(noAdsKey, 0) <= 1);
        }
        set
        {
            PlayerPrefs.SetInt(noAdsKey, value ? 2 : 0);
        }
    }

    public static bool PlayerSeesAds
    {
        // Returns false when storage is missing or the ADS feature is locked; otherwise the ads
        // wrapper setting decides.
        get
        {
            if (App.Storage == null)
            {
                return false;
            }

            if (!FeatureLocker.IsFeatureUnlocked("ADS", 9))
            {
                return false;
            }

            return AdsWrapper.InterstitialAdsEnabled();
        }
    }

    public override void HandlePurchase(string id)
    {
        Debug.Log("PURCHASED NO ADS");
        // Storing 2 makes PurchasedRemoveAds read true.
        PlayerPrefs.SetInt("player_no_ads", 2);
        PlayerPrefs.Save();
        App.Player.no_ads = 2;
        App.Player.MaxItemPurchased = "removeads1";
        // Asks the server handler to flush player data so the new no_ads value is sent.
        ServerHandler.Instance.RequestDataFlush(false);
        RaiseRemoveAdsPurchased();

        StoreController.GetInstance().ShowNotification("no_longer_ads", PromptType.OK, true);
    }

    public override bool CanHandlePurchase(string id)
    {
        return id == PackageId;
    }

    private void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
    }

    private void OnDataReady()
    {
        Initialize();
    }

    private void Initialize()
    {
        if (initialized)
            return;
        
        initialized = true;
    }

    private void RaiseRemoveAdsPurchased()
    {
        // Copying the event to a local means the null check and the call use the same delegate
        // list.
        EventHandler purchasedHandler = RemoveAdsPurchased;

        if (purchasedHandler != null)
        {
            purchasedHandler(this, EventArgs.Empty);
        }
    }
}
