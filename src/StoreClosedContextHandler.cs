/*
 * On OnStoreClose, if the store was opened from the out-of-credits context and the player is not a
 * purchaser, opens the watch-videos popup in its out-of-credits context.
 */
using UnityEngine;

public class StoreClosedContextHandler : MonoSingleton<StoreClosedContextHandler>
{
	void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnStoreClose");
	}

    public StoreOpenedContext Context;

    void OnLevelWasLoaded()
    {
        // Registers again after each level load, as well as in Awake.
        NotificationCenter.DefaultCenter.AddObserver(this, "OnStoreClose");
    }

    void OnStoreClose()
    {
        Debug.LogWarning("CS:: StoreClosedContextManager.OnStoreClose() ~~ Context:" + Context.ToString());
        if (Context == StoreOpenedContext.OUT_OF_CREDITS)
        {
            if (!AdsWrapper.IsPurchaser())
            {
                EarnMoreWindow.SetContext(EarnMoreWindow.Context.OutOfCredits);
                ConnectionlessPopupManager.EnableWindow<WatchVideosPopupStandalone>(128);
            }
        }

        // Reset on every close so a later close does not reuse an old context.
        this.Context = StoreOpenedContext.NONE;
    }
}
