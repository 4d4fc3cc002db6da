/*
 * Tracks a cross-promotion bonus: a fixed amount for each listed game the device has installed,
 * collectable once per 24 hours. Refresh and RefreshSlowly ask InstalledAppsPlugin to update,
 * recount installed packages into static totals and raise refreshRatio so subscribed UI can
 * redraw. OpportuneRefresh leads to RefreshSlowly; it runs on resume, on the
 * OnInstalledAppsResponded notification and from UI. CanCollect compares the player's saved
 * last-collect time with collectInterval, and setting it false stamps the current time and saves.
 * AwardPlayer then credits the last counted totalBonus.
 */
using UnityEngine;
using System;
using pririto.plugins;

public class MoreGamesBonusManager : MonoBehaviour
{
	private const string old_can_show_key = "CanShowBonusBonus";
	/// <summary>
	/// 24 * 3600 = 86400 seconds between collections.
	/// </summary>
	public const double collectInterval = 24 * 3600;

    public delegate void RefreshBonusRatio();
    /// <summary>
    /// Raised after every recount, including when no packages are listed; because the event is
    /// static, subscribers remove their handlers when they are destroyed.
    /// </summary>
    public static event RefreshBonusRatio refreshRatio;
    public static int amountPerInstall = 25;
    private static int totalBonus = new int();
    private static int totalPossible = new int();
    private static int gamesInstalled = new int();
    private static int gamesPossible = new int();

    public static bool hasCollectLoginBonus = false;

    private static MoreGamesBonusManager mInstance = null;
    private bool increaseBonusClicked;

    public static string BonusRatioString
    {
        get { return "$" + totalBonus + " / $" + totalPossible; }
    }

    public static string GamesInstalledRatio
    {
        get { return gamesInstalled.ToString() + " / " + gamesPossible.ToString(); }
    }

    public static bool AllInstalled
    {
        get
        {
            // Guards the integer division below; with no listed games, nothing counts as all
            // installed.
            if (gamesPossible == 0)
            {
                return false;
            }
            // Integer division: 3 / 4 gives 0, so false; 4 / 4 gives 1, so true.
            return ((gamesInstalled / gamesPossible) >= 1);
        }
    }

    public static int TotalBonus
    {
        get { return totalBonus; }
    }

	public static bool CanShowMoreGames
	{
		get 
		{
			if (FeatureLocker.IsFeatureUnlocked("BONUS BONUS", 5) == false)
			{
				return false;
			}
			return true;
		}
	}

	public static bool CanCollect
	{
		get
		{
			if (CanShowMoreGames == false)
			{
				return false;
			}

			// Removes a leftover PlayerPrefs key before every read or write of the collect state.
			DeleteOldKey();
			double SecondsSinceCollect = (DateTime.UtcNow - App.Player.Properties.last_more_games_bonus).TotalSeconds;

			// Strictly greater: a collect exactly 86400 seconds after the last one is still
			// refused.
			if (SecondsSinceCollect > collectInterval)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		set
		{
			DeleteOldKey();
			// Only false has an effect: it records now as the last collect and saves the player
			// state; assigning true changes nothing.
			if (value == false)
			{
				App.Player.Properties.last_more_games_bonus = DateTime.UtcNow;
				App.Player.SaveState();
			}
		}
	}

	public static int GetTotalBonus()
	{
		return totalBonus;
	}
	private static void DeleteOldKey()
	{
		if (PlayerPrefs.HasKey(old_can_show_key))
		{
			PlayerPrefs.DeleteKey(old_can_show_key);
		}
	}

    public static MoreGamesBonusManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Stays null when no instance is in the scene, and the lookup is repeated on each
                // access until one is found.
                mInstance = FindObjectOfType(typeof (MoreGamesBonusManager)) as MoreGamesBonusManager;
            }

            return mInstance;
        }
    }

	void Start () {
		if (GameOfTheWeek.Instance == null)
        {

			Debug.Log("MoreGamesBonusManager: Cannot create a GameOfTheWeek monosiglenton self-created");
        }
        NotificationCenter.DefaultCenter.AddObserver(this, "OnInstalledAppsResponded");
	}

    public void OpportuneRefresh()
    {
        // Stops any coroutines on this component, then recounts right away through DelayedRefresh.
        StopAllCoroutines();

        DelayedRefresh();
    }

    private void DelayedRefresh()
    {
        RefreshSlowly();
    }

    private void OnApplicationPause(bool pauseState)
    {
        if (pauseState == false) {
            OpportuneRefresh();
		}
    }

	public void Refresh(string messageFromNative = "")
	{
        if (messageFromNative != string.Empty)
        {
            Debug.Log("NETWORKBONUSMANAGER REFRESH FROM NATIVE!");
        }

        // Example: four listed packages with three installed and amountPerInstall 25 give
        // totalPossible 100, totalBonus 75, "$75 / $100" and "3 / 4".
        RefreshPackages();
        gamesInstalled = 0;
        totalBonus = 0;

        totalPossible = InstalledAppsPlugin.PackagesToCheck.Length * amountPerInstall;
        gamesPossible = InstalledAppsPlugin.PackagesToCheck.Length;

        if (InstalledAppsPlugin.PackagesToCheck.Length <= 0) // No package to refresh
        {
            if (refreshRatio != null)
            {
                refreshRatio();
            }
            return;
        }

        for (int i = 0; i < InstalledAppsPlugin.PackagesToCheck.Length; i++)
        {
            bool thegameinstalled = InstalledAppsPlugin.PackagesToCheck[i].isInstalled;

            if (thegameinstalled)
            {
                gamesInstalled += 1;
                totalBonus += amountPerInstall;
            }
        }
        if (refreshRatio != null)
        {
            refreshRatio();
        }
    }

	public void RefreshSlowly(string messageFromNative = "")
	{
		RefreshPackages();
		gamesInstalled = 0;
		totalBonus = 0;

		totalPossible = InstalledAppsPlugin.PackagesToCheck.Length * amountPerInstall;
		gamesPossible = InstalledAppsPlugin.PackagesToCheck.Length;

        if (InstalledAppsPlugin.PackagesToCheck.Length <= 0) // No package to refresh
        {
            if (refreshRatio != null)
            {
                refreshRatio();
            }
            return;
        }
		for (int i = 0; i < InstalledAppsPlugin.PackagesToCheck.Length; i++)
		{
			bool thegameinstalled = InstalledAppsPlugin.PackagesToCheck[i].isInstalled;
			
			if (thegameinstalled)
			{
				gamesInstalled += 1;
				totalBonus += amountPerInstall;
			}
		}
		if (refreshRatio != null)
		{
			refreshRatio();
		}
	}

    public void RefreshPackages()
    {
        InstalledAppsPlugin.UpdateInstalledApps();
    }


	public static void AwardPlayer()
	{	
		Debug.Log("Awarding player " + totalBonus + " credits for "+gamesInstalled+" installations.");

        // The amount credited is whatever the latest recount stored in totalBonus.
        App.Player.AddCredits(totalBonus);
        NotificationCenter.DefaultCenter.PostNotification(null, "UpdatePlayerStats");
    }

	public void ShowNetworkBonus()
	{
		if (CanCollect) {
		}
	}

    //Invoke by Promo Button or NetworkBonus PopUp
    public void ShowNetworkBonusPrompt()
    {
		if (CanShowMoreGames)
		{
			ConnectionlessPopupManager.EnableWindow<MoreGamesPopup>(0, true);
		}
    }


    public void GoIncreaseBonus(bool fromBonusPopup = true)
    {
        if (fromBonusPopup)
        {
            increaseBonusClicked = true;
        }
        // Sends OnClick to the object tagged MoreGamesButton, which opens the more-games popup;
        // increaseBonusClicked is later read by ReturnToLobby.
        GameObject moreGamesButton = GameObject.FindGameObjectWithTag("MoreGamesButton");
        if(moreGamesButton != null)
        {
            moreGamesButton.SendMessage("OnClick");
        }
    }

    void OnInstalledAppsResponded()
    {
        OpportuneRefresh();
    }

    public void ReturnToLobby()
    {
        if (increaseBonusClicked)
        {
            ShowNetworkBonus();
            increaseBonusClicked = false;
        }
    }
}
