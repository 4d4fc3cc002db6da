/*
 * Promotes one other game to non-paying players past an early level and pays them credits once it
 * is installed. Start subscribes to two notifications, and init runs only after both have set
 * their flag. init reads the first promo entry and keeps its state in App.Player.networkPromo
 * under the package name. That state is either INSTALLED or the UTC time the popup was last shown,
 * which limits the popup to once a day. After a popup, OnApplicationPause checks the install again
 * when the app resumes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using pririto.plugins;
using pririto.net;
using Com.EpixCode.Util.Events;
using Com.EpixCode.Util.Events.EpixEvents;


public class GameOfTheWeek : MonoSingletonSelfGenerating<GameOfTheWeek>
{
	/// <summary>
	/// Target price passed to the store lookup; the reward is the credit amount of the nearest
	/// credits package, not this number.
	/// </summary>
	private const float TARGET_PRICE_REWARD = 1.99f;
	private const float LEVEL_LOCKED = 6f;

	private string promoPackageName;
	private decimal installedReward;

	/// <summary>
	/// Set only once a popup has been shown, so the resume check runs only after the player was
	/// sent toward the store.
	/// </summary>
	private bool checkInstallation;

	private bool onDataInitialized;
    private bool onInstalledAppInitialized;

	private static string INSTALLED = "INSTALLED";

    void Start ()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnInstalledAppsResponded");	
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");	
	}

	void OnDataReady()
	{
		onDataInitialized = true;
		
		if(onDataInitialized && onInstalledAppInitialized)
		{
			init(InstalledAppsPlugin.NetworkPromos);				
		}
	}

    void OnInstalledAppsResponded()
    {
        // The flag is set only for a non-empty promo list, so an empty response never triggers
        // init.
        if(InstalledAppsPlugin.NetworkPromos != null && InstalledAppsPlugin.NetworkPromos.Count > 0)
        {
            onInstalledAppInitialized = true;
            
            if(onDataInitialized && onInstalledAppInitialized)
            {
                init(InstalledAppsPlugin.NetworkPromos);				
            }
        }
    }
	
	public void init(List<object> networkPromos)
	{
		// This guard repeats the caller's check because init is public and can be called directly.
		if(networkPromos == null || networkPromos.Count <=0)
		{
			return;
		}

        //We don't want to target brand new players.
        if(App.Player.level < LEVEL_LOCKED)
        {
            return;
        }

		//We don't want to target payers
		if(App.Player.TotalPurchase > 0)
        {
            return;
        }

		// Only the first promo is used, and it must be a dictionary with package_name, name, asset
		// and message keys.
		Dictionary<string,object> o = (Dictionary<string,object>) networkPromos[0];

		this.promoPackageName = o["package_name"].ToString().Trim();

		string appName = o["name"].ToString();
		string assetName = o["asset"].ToString();
		string message = o["message"].ToString();

		string appPackage = App.Config.Key("packageName");

		// Skips a promo that points at this app's own package.
		if(promoPackageName==appPackage)
		{
			return; //dont show this game of the week, its lobby app!
		}

		bool installed = InstalledAppsPlugin.IsInstalled(promoPackageName);
		bool networkPromoContains = false;

		if(App.Player.networkPromo != null)
		{
			networkPromoContains = App.Player.networkPromo.ContainsKey(promoPackageName);
		}
		else {
			Debug.LogError("App.Player.networkPromo was null when trying to do GameOfTheWeek");
			return;
		}

		// Worked out before the branches so the popup and the later reward show the same amount.
		installedReward = getInstalledReward(TARGET_PRICE_REWARD);

		//Show the window if network promo data isn't set
		if(!networkPromoContains )
		{
			if(installed)
			{
				// A game that is already installed on first sight is marked INSTALLED with no
				// reward, so only installs made after the promo pay out.
				App.Player.networkPromo.Add(promoPackageName, INSTALLED);
			}
			else
			{
				// The stored UTC time starts the one-day cooldown checked in the else branch.
				App.Player.networkPromo.Add(promoPackageName, DateTime.UtcNow.ToString());

				GameOfTheWeekWindow window = ConnectionlessPopupManager.EnableWindow<GameOfTheWeekWindow>( ConnectionlessPopupList.GAMEOFTHEWEEK, true);
				window.init(appName, assetName, promoPackageName, installedReward);
				checkInstallation = true;
			}
	
			App.Player.SaveState();
		}
		else {
			string value = App.Player.networkPromo[promoPackageName];

			// Once an entry is INSTALLED, nothing else happens and no save is made.
			if(value != INSTALLED)
			{
				if(installed)
				{
					App.Player.networkPromo[promoPackageName] = INSTALLED;
					// The entry is flipped to INSTALLED before the payout, so the reward is
					// granted only once.
					addInsatalledReward(installedReward);
				}
				else
				{
					DateTime time;
					// If the text does not parse, time stays DateTime.MinValue, so the span is
					// huge and the popup shows again.
					DateTime.TryParse(value, out time);
					TimeSpan span = DateTime.UtcNow - time;

					// Example: last shown 20 hours ago gives 0.83 days and no popup; 26 hours ago
					// gives 1.08 days and the popup shows again.
					if(span.TotalDays >= 1)
					{
						App.Player.networkPromo[promoPackageName] = DateTime.UtcNow.ToString();

						GameOfTheWeekWindow window = ConnectionlessPopupManager.EnableWindow<GameOfTheWeekWindow>( ConnectionlessPopupList.GAMEOFTHEWEEK, true);
						window.init(appName, assetName, promoPackageName, installedReward);
						checkInstallation = true;
					}
				}

				App.Player.SaveState();

			}
		}
	}

	private decimal getInstalledReward(float targetPrice)
	{
		// Asks the store for at most one credits package close to the target price and returns its
		// Credits, or 0 when none comes back.
		List<PurchaseModel> list = StoreController.GetNearestPackagesToPrice(Consumable.credits, targetPrice, 1);

		if(list.Count > 0)
		{
			PurchaseModel p = list[0];
			return p.Credits;
		}

		return 0;	
	}

	public void OnApplicationPause(bool pauseStatus)
	{
		// A pauseStatus of false means the app is resuming, for example coming back from the store
		// page opened by the window.
		if(checkInstallation && !pauseStatus)
		{
			if(promoPackageName == null)
			{
				return;
			}

			bool installed = InstalledAppsPlugin.IsInstalled(promoPackageName);
			string value = App.Player.networkPromo[promoPackageName];

			if(installed)
			{
				// Skipping entries that are already INSTALLED stops a second payout if init
				// already granted this reward.
				if((value != null) && (value != INSTALLED))
				{
					App.Player.networkPromo[promoPackageName] = INSTALLED;
					addInsatalledReward(installedReward);
				}
			}
		}
	}

	private void addInsatalledReward(decimal installedReward)
	{
		// Clamps to int.MaxValue before the cast so a large decimal cannot overflow; for example,
		// 5000m becomes 5000.
		int credits = (int) Math.Min(installedReward, int.MaxValue);

		List<ConsumableAmountPair> rewards = new List<ConsumableAmountPair>();
		// The pair only feeds the receipt display; the credits are added directly by AddCredits.
		ConsumableAmountPair pair = new ConsumableAmountPair (Consumable.credits, credits, 1, ReceiptType.AWARD);
		rewards.Add(pair);
		App.Player.AddCredits(credits);
		App.Player.SaveState();

		StoreViewUI.GetInstance().ShowReceipts(rewards);
	}
}
