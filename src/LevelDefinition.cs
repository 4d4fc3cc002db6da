/*
 * A ScriptableObject holding one slot machine's configuration: lobby visibility, machine type,
 * gameplay options, scheduling, download and version limits, and colors. SetupTimeDate must run
 * before IsAvailableRightNow can be relied on. It parses the release and expiration strings into
 * the hidden DateTime fields and flags, and may clear enabled. IsAvailableRightNow then checks
 * enabled, player level, release and expiry, client version and the placeholder flag.
 * SendNotification schedules a one-time local notification for a future release.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelDefinition : ScriptableObject
{
	#region Special Settings Section
	
	public string levelName = string.Empty;
    /// <summary>
    /// NonSerialized, so enabled is not stored in the asset and starts true; SetupTimeDate may
    /// change it at runtime.
    /// </summary>
    [NonSerialized]
    public bool enabled = true;
	public bool showInLobby = true;
	
	public string backgroundSetName = string.Empty;
	public string loadScreenSetName = string.Empty;
		
	[Header("Machine Type")]	
	public SlotMachine.MachineType machineType = SlotMachine.MachineType.ReelsOne;
	public float price = 1f;
	public int unlockLevel = 50;

    public bool hasPowerSpins;
	public bool progressiveJackPot;
	
	public ReelsManager.SpinStyle spinStyle = ReelsManager.SpinStyle.Staggered;
	public LevelManager.MiniGame miniGame = LevelManager.MiniGame.Stairway;
	
	[Header("Content Settings")]
	public string releaseDate = string.Empty;
	[HideInInspector]
	public bool isTimedRelease;
	[HideInInspector]
	public DateTime releaseDateTime;
	
	[HideInInspector]
	public bool isLimitedTime;
	public string expirationDate;
	[HideInInspector]
	public DateTime expirationDateTime;
	
	public bool downloadOnly = false;
	
	public int bundleVersion = 1;
	public int minimumClientVersion = 0;

	[HideInInspector]
	public bool isPlaceHolder = false;
	
	public bool mustSendNotification = false;
	
	public int jackpotSeed = 1234567;
	
	public GameColorTheme.TextColorSetting spinButtonTextSettings;
	
	[Header("Color & Theme")]
	public Color reelsBG = new Color(0.5f, 0.5f, 0.5f, 1f);
	[Tooltip("Background sprite to use behind each reel")]
	public ReelColumnBGOptions reelColumnBG = ReelColumnBGOptions.None;
	
	public Color background = new Color(0.1f, 0.35f, 1f, 1f);
	public Color buttons = new Color(0.03f, 1f, 0.57f, 1f);
	
	public Color machineLevelColor = new Color(0.078f, 0.75f, 0.99f, 1f);
	public Color spinButtonColor = new Color(1f, 0.04f, 0.04f);
	
	public MachineSoundSet soundSet;
		
	#endregion
	
	#region Property

	public bool IsAvailableRightNow
	{
		get 
		{
			if (!enabled)
				return false;
			
			if (App.Player.level < unlockLevel)		
				return false;
							
			// The level is unavailable before the release time and after the expiry time; a
			// difference of exactly zero counts as released and not yet expired.
			if (isTimedRelease)
				if ((DateTime.UtcNow - releaseDateTime).TotalSeconds < 0)			
					return false;			
			
			if (isLimitedTime)
				if ((DateTime.UtcNow - expirationDateTime).TotalSeconds > 0)
					return false;
			
			if (!isVersionOK)
				return false;
			
			if (isPlaceHolder)
				return false;
			
			return true;
		}
	}	
	
	public bool isVersionOK
	{
		get
		{
			//ignore all in editor
			if (Application.isEditor)
				return true;

			// Split('.')[1] takes the second dot-separated field, so a version string like x.15.y
			// yields 15 for the comparison.
			int curVersion = int.Parse(DeviceIdPlugin.GetClientVersion().Split('.')[1]);

			if (curVersion < minimumClientVersion)
            {
                Debug.Log ("Not showing machine, client version (" + curVersion + ") is too low (machine's minimum version is " + minimumClientVersion + ")");
				return false;            
            }

            return true;
		}	
	}
	
	#endregion
	
	#region Methods
	
    public void SetupTimeDate()
    {
        if (!string.IsNullOrEmpty(releaseDate))
        {
            DateTime result;
            if (DateTime.TryParse(releaseDate, out result))
            {
				isTimedRelease = true;
                releaseDateTime = result;

				TimeSpan differenceInTime = releaseDateTime - DateTime.Now;
                // Releases 21 or more whole days away are hidden; 20 days and 23 hours gives Days
                // 20, so the level stays enabled.
                if (differenceInTime.Days >= 21)
                {
                    enabled = false;
                    Debug.Log(levelName + " has a scheduled release date of " + releaseDateTime.ToString() + " hiding because its more than 21 days away (" + differenceInTime.Days + " days) (Today's date: " + DateTime.Now + ")");
                }
                else
                {
                    enabled = true;
                }
                // Every successfully parsed release date marks the level for a notification,
                // whether the date is past or future.
                mustSendNotification = true;
            }
            else
            {
                Debug.LogError(levelName + " could not parse release date: " + releaseDate);
            }
        }

        if (!string.IsNullOrEmpty(expirationDate))
        {
            DateTime result;
            if (DateTime.TryParse(expirationDate, out result))
            {
                isLimitedTime = true;
                expirationDateTime = result;
                Debug.Log(levelName + " has a scheduled expiration date of " + expirationDateTime.ToString());
            }
            else
            {
                Debug.LogError(levelName + " could not parse expiration date: " + expirationDate);
            }
        }
    }
	
	public void SendNotification()
	{
		// Only future releases get a notification, and the per-level PlayerPrefs key below makes
		// it one-time across runs.
		if (releaseDateTime <= DateTime.Now)
			return;

		//avoid setting a notification if one already exists
		if (PlayerPrefs.HasKey("mac_re_pn_" + levelName))
        {
			return;
        }

		//store level name in PlayerPrefs so we have a way to view/cancel All current notifications 
		PlayerPrefs.SetInt("mac_re_pn_" + levelName, 1);
		PlayerPrefs.Save();

		// Fires at 9:00 local time on the release day, converted to UTC; a release at 15:30
		// notifies at 9:00 that morning.
		var _toKeepCurrentTime = new DateTime(releaseDateTime.Year, releaseDateTime.Month, releaseDateTime.Day, 9, 0 , 0 , DateTimeKind.Local);
        pririto.plugins.LocalNotificationsPlugin.PostNotification( pririto.plugins.NotificationType.NEW_MACHINE, _toKeepCurrentTime.ToUniversalTime(), pririto.plugins.NotificationInterval.NO_INTERVAL, "NEW Slot Machine released! Give it a Spin!", null, null);
	}			

	public enum ReelColumnBGOptions
	{
		None,
		box_tint_n_glow,
		box_tan_n_glow
    }
	#endregion
}
