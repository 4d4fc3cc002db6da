/*
 * Central registry of level-gated features. It tracks the player's level from "OnDataReady" and
 * "OnLevelUp" notifications and broadcasts static events to every FeatureCreeper. On a level-up it
 * also queues unlock pop-ups through AbstractWindowsManager and refreshes the FeatureTimeLine. A
 * launch request from a pop-up is stored in the static featureToLaunch and passed straight to a
 * matching registered creeper. If none is registered, a creeper whose Start runs later still finds
 * the pending name and launches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FeatureLocker : MonoBehaviour
{
    private static FeatureLocker mInstance;

    #region Public & Private members
    public delegate void CheckFeatures(bool init);
    public static event CheckFeatures CheckFeatureCreepers;
    /// <summary>
    /// The static name outlives this instance, so a creeper created later can pick up a launch that
    /// is still pending; it is cleared by FeatureCreeper.LaunchFeature.
    /// </summary>
    public static string featureToLaunch = string.Empty;
    public delegate void LaunchFeatures(string name);
    public static event LaunchFeatures LaunchFeatureCreepers;
    // Unlock levels of the CLUBS feature's stages.
    public enum ClubFeature { CLUB_JOINED = 8 }

    public List<LockedFeature> featureList = new List<LockedFeature>();

    public bool continuousTimeLine;
    public FeatureTimeLine featureTimeLine;

    public GameObject featurePopUpPrefab;
    private Transform rootNode;

    #endregion

    private int playerLevel;

    private bool justLaunchedFeature;

    /// <summary>
    /// Holds only creepers whose feature has launch options. FeatureCreeper adds and removes
    /// itself, and FindLaunchFeature searches this list.
    /// </summary>
    private List<FeatureCreeper> registeredLaunchCreeps = new List<FeatureCreeper>();

    /// <summary>
    /// Singleton instance.
    /// </summary>
    public static FeatureLocker Instance
    {
        get
        {
            // If there's no instance, time to find one
            if (mInstance == null)
            {
                // FindObjectOfType runs only while no instance is cached, so the scene search
                // happens once unless the cached object is destroyed.
                mInstance = (FeatureLocker)FindObjectOfType(typeof(FeatureLocker));

                // If this isn't found and in a not a build, bawk a warning
                if (mInstance == null && Application.isEditor)
                {
                    Debug.LogWarning("[FEATURE LOCKER] FeatureLocker object is not in the scene and something is trying to access it. If this message shows up before playing the game then it is most likely caused by a FeatureCreeper in the scene looking for the FeatureLocker");
                }
            }

            return mInstance;
        }
    }

    /// <summary>
    /// Falls back to defaultUnlockLevel when the name is not in the list, and returns false when no
    /// FeatureLocker exists. For example, with an unknown name, a default of 10 and a player at
    /// level 12, the result is true.
    /// </summary>
    public static bool IsFeatureUnlocked(string featureName, int defaultUnlockLevel)
    {
        int unlockLevel = defaultUnlockLevel;
        if (Instance != null)
        {
            LockedFeature lockedFeature = Instance.GetFeatureFromName(featureName);
            if (lockedFeature != null)
            {
                unlockLevel = lockedFeature.unlockLevel;
            }
        }
        else
        {
            return false;
        }
        return (Instance.PlayerLevel >= unlockLevel);
    }

    public bool JustLaunchedFeature
    {
        get
        {
            return this.justLaunchedFeature;
        }
    }

    public int PlayerLevel
    {
        get
        {
            return this.playerLevel;
        }
    }

    public List<FeatureCreeper> RegisteredLaunchCreeps
    {
        get
        {
            return registeredLaunchCreeps;
        }
        set
        {
            registeredLaunchCreeps = value;
        }
    }

    private void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelUp");
    }

    void Start()
    {

    }

    /// <summary>
    /// Passing true makes each creeper re-read its LockedFeature before checking the lock. The
    /// launch broadcast with the current featureToLaunch then fires any launch queued before the
    /// data arrived.
    /// </summary>
    private void OnDataReady()
    {
        this.playerLevel = App.Player.level;

        if (FeatureLocker.CheckFeatureCreepers != null)
        {
            FeatureLocker.CheckFeatureCreepers(true);
        }
        if (FeatureLocker.LaunchFeatureCreepers != null)
        {
            FeatureLocker.LaunchFeatureCreepers(FeatureLocker.featureToLaunch);
        }

    }


    /// <summary>
    /// The level is updated before the broadcast, so each creeper and the pop-up check compare
    /// against the new level. False skips the creeper setup, because the unlock levels are already
    /// loaded.
    /// </summary>
    private void OnLevelUp()
    {
        this.playerLevel = App.Player.level;

        if (FeatureLocker.CheckFeatureCreepers != null)
        {
            FeatureLocker.CheckFeatureCreepers(false);
        }

        CheckForPopUps();

        if (featureTimeLine != null)
        {
            featureTimeLine.SetUpTimeLine();
        }

    }


    /// <summary>
    /// Returns the first entry whose name matches exactly, or null when there is none.
    /// </summary>
    public LockedFeature GetFeatureFromName(string featureName)
    {
        LockedFeature lockedFeature = null;
        for (int i = 0; i < featureList.Count; i++)
        {
            if (featureList[i].featureName == featureName)
            {
                lockedFeature = featureList[i];
                break;
            }
        }
        return lockedFeature;
    }

    public bool HasFeature(string feature)
    {
        bool hasFeature = false;
        foreach (LockedFeature featureItem in featureList)
        {
            if (featureItem.featureName == feature)
            {
                hasFeature = true;
            }
        }
        return hasFeature;
    }

    /// <summary>
    /// Only features unlocking at exactly the new level get a pop-up, so a jump from level 5 to 7
    /// skips those at level 6. Each pop-up is created inactive, placed at z -600 under the pop-up
    /// manager and queued. Launchable features are queued with priority index +3 and the others
    /// with +2.
    /// </summary>
    private void CheckForPopUps()
    {
        int lastLevelPopUpAwarded = 0;
        if (rootNode == null)
        {
            rootNode = MonoSingleton<ConnectionlessPopupManager>.Instance.transform;
        }

        for (int i = 0; i < featureList.Count; i++)
        {
            LockedFeature featureItem = featureList[i];
            if (featureItem.unlockLevel == playerLevel && featureItem.displaysPopUp)
            {
                GameObject popUp = NGUITools.AddChild(rootNode.gameObject, featurePopUpPrefab);
                NGUITools.SetActive(popUp, false);
                popUp.transform.localPosition = new Vector3(0, 0, -600);
                FeaturePopUp fp = popUp.GetComponent<FeaturePopUp>();
                fp.SetUp(featureItem.featureName, featureItem.GetLocalizedFeatureName, featureItem.spriteName, featureItem.spriteAtlas, featureItem.launchOptions, featureItem.showWarning, featureItem.GetLocalizedInfoFromKey);
                if (featureItem.launchOptions) {
                    AbstractWindowsManager.Instance.AddToQueue(popUp, OtherWindowsManager.WindowAttributes.DefaultPriorityIndex+3);
                } else {
                    AbstractWindowsManager.Instance.AddToQueue(popUp, OtherWindowsManager.WindowAttributes.DefaultPriorityIndex+2);
                }
            }

            if (featureItem.displaysPopUp && featureItem.unlockLevel > lastLevelPopUpAwarded)
            {
                lastLevelPopUpAwarded = featureItem.unlockLevel;
            }

        }

    }


    /// <summary>
    /// The name is stored before the lookup, so if no registered creeper matches now, a creeper
    /// that starts later still launches it.
    /// </summary>
    public void LaunchingFeature(string launchName)
    {
        FeatureLocker.featureToLaunch = launchName;
        this.justLaunchedFeature = true;
        if (registeredLaunchCreeps.Count > 0)
        {
            FeatureCreeper creeper = FindLaunchFeature(launchName);
            if (creeper != null)
            {
                creeper.LaunchFeature(launchName);
            }
        }
    }

    private FeatureCreeper FindLaunchFeature(string launchName)
    {
        FeatureCreeper creeper = null;
        if (registeredLaunchCreeps.Count > 0)
        {
            for (int i = 0; i < registeredLaunchCreeps.Count; i++)
            {
                if (registeredLaunchCreeps[i].featureName == launchName)
                {
                    creeper = registeredLaunchCreeps[i];
                    break;
                }
            }
        }

        return creeper;
    }

    /// <summary>
    /// Returns a new list, sorted ascending by unlock level, of timeline features the player has
    /// not reached. For example, at level 5 with features at 10, 7 and 3, the result is [7, 10].
    /// </summary>
    public List<LockedFeature> TimelineFeatures
    {
        get
        {
            List<LockedFeature> timeLineFeatures = new List<LockedFeature>();

            for (int i = 0; i < featureList.Count; i++)
            {
                if (featureList[i].unlockLevel > playerLevel && featureList[i].onTimeLine)
                {
                    timeLineFeatures.Add(featureList[i]);
                }
            }

            if (timeLineFeatures != null)
            {
                timeLineFeatures.Sort(
                   delegate(LockedFeature x, LockedFeature y)
                   {
                       return x.unlockLevel.CompareTo(y.unlockLevel);
                   }
                 );
            }

            return timeLineFeatures;
        }
    }

    public static bool PlayerIsPurchaser
    {
        get
        {
            return (App.Player.TotalPurchase > 0.0f);
        }
    }

    [System.Serializable]
    public class LockedFeature
    {
        public UIAtlas spriteAtlas;
        //name/type of LockedFeature
        public string featureName = string.Empty;
        //should this pop up when unlocked
        public bool displaysPopUp;
        //sprite to use for the icon
        public string spriteName = string.Empty;
        //level LockedFeature is unlocked at
        public int unlockLevel;

        public bool launchOptions;

        public bool showWarning;

        public enum InfoKey
        {
            NONE,
            COUPONS,
            DAILYGOALS,
            HAPPYHOUR,
            LEADERBOARDS,
            SCRAPBOOKS,
			TOURNAMENTS,
			CLUBS
        }
        public InfoKey localizeInfoKey;

        public bool onTimeLine;

        private string couponsInfo;
        private string dailyGoalsInfo;
        private string happyHourInfo;
        private string leaderboardInfo;
        private string scapbookInfo;
        private string tournamentInfo;
		private string clubInfo;
        private bool isLocalized = false;

        /// <summary>
        /// Only TOURNAMENTS and CLUBS produce a localized name; every other key returns an empty
        /// string.
        /// </summary>
        public string GetLocalizedFeatureName
        {
            get
            {
                string featureName = string.Empty;
                switch (localizeInfoKey)
                {
                    case InfoKey.TOURNAMENTS:
                        featureName = Localization.Localize("tournaments_upper");
                        break;
					case InfoKey.CLUBS:
						featureName = Localization.Localize("CLUBS");
						break;
                }
                return featureName;
            }
        }

        /// <summary>
        /// All info strings are localized once, on first access, and cached; NONE, or any key
        /// without a case, returns an empty string.
        /// </summary>
        public string GetLocalizedInfoFromKey
        {
            get
            {
                if (!isLocalized)
                {
                    Initialize();
                }
                string info = string.Empty;
                switch (localizeInfoKey)
                {
                    case InfoKey.COUPONS:
                        info = couponsInfo;
                        break;
                    case InfoKey.DAILYGOALS:
                        info = dailyGoalsInfo;
                        break;
                    case InfoKey.HAPPYHOUR:
                        info = happyHourInfo;
                        break;
                    case InfoKey.LEADERBOARDS:
                        info = leaderboardInfo;
                        break;
                    case InfoKey.SCRAPBOOKS:
                        info = scapbookInfo;
                        break;
                    case InfoKey.TOURNAMENTS:
                        info = tournamentInfo;
                        break;
					case InfoKey.CLUBS:
						info = clubInfo;
						break;
                }
                return info;
            }
        }

        void Initialize()
        {
            couponsInfo = Localization.Localize("feature_coupons");
            dailyGoalsInfo = Localization.Localize("feature_daily_goals");
            happyHourInfo = Localization.Localize("feature_happy_hour");
            leaderboardInfo = Localization.Localize("feature_leaderboards");
            scapbookInfo = Localization.Localize("feature_scrapbooks");
            tournamentInfo = Localization.Localize("feature_tournaments");
			clubInfo = Localization.Localize("feature_locker_clubs");
            isLocalized = true;
        }
    }
}
