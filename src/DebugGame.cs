/*
 * Rebuilds a full-screen immediate-mode testing panel on every OnGUI call, split into two scroll
 * columns: the left holds buttons that change player, VIP, bonus, blackjack and ad state, and the
 * right shows backend launchers and read-only diagnostics. Most player edits go through
 * App.Player, call SaveState, then post NotificationCenter messages such as UpdatePlayerStats so
 * other UI can refresh. Closing and the FPS buttons use Unity messages: OnDoubleClick is sent
 * upwards and ShowFPS or HideFPS goes to the parent, which DebugGameTriggerBox can handle. Reset
 * Player only raises the flag on debugCP, and that popup does the reset in its own OnGUI pass.
 */
using UnityEngine;
using System;

#pragma warning disable 0414

public class DebugGame : MonoBehaviour
{
    /// <summary>
    /// Each offset is passed into BeginScrollView and reassigned from its return value, which keeps
    /// each column's scroll between frames; scrollPosition drives the left column and
    /// scrollPosition2 the right.
    /// </summary>
    public Vector2 scrollPosition;
    public Vector2 scrollPosition2;
    public Vector2 scrollPosition3;

    /// <summary>
    /// Found once in Start. The language box in OnGUI dereferences it, so a Localization must be in
    /// the scene when Start runs, or drawing that box throws.
    /// </summary>
    private Localization localization;
    
    public GameObject betChoice;

    /// <summary>
    /// Each object listed here gets an on/off button at the bottom of the left column. Entries must
    /// be non-null, because the loop reads activeSelf and name.
    /// </summary>
    public GameObject[] togglables;
    public GUISkin guiSkin;
    /// <summary>
    /// Reset Player only sets this popup's active flag; the popup draws itself and performs the
    /// reset.
    /// </summary>
    public DebugConfirmPopup debugCP;

	public string longString = "This is a long-ish string";
	
    /// <summary>
    /// Replaced with the current screen size at the start of every OnGUI call, so the layout
    /// follows rotation or resizing.
    /// </summary>
    private Vector2 windowSize;

	/// <summary>
	/// Used both in the '+N Credits' button label and as the amount added, so changing it in the
	/// inspector changes both.
	/// </summary>
	public int creditsAddAmount = 1000000;

	public void Start()
	{
		localization = FindObjectOfType(typeof(Localization)) as Localization;
	}

    public void Update()
    {
        
    }

	public static string LastReelResults = string.Empty;

    /// <summary>
    /// Runs for every GUI event, so the whole panel is rebuilt each frame. The Begin and End calls
    /// must stay paired and in the same order on every pass, because GUILayout matches the Layout
    /// pass against the Repaint pass.
    /// </summary>
    public void OnGUI()
    {
        windowSize = new Vector2(Screen.width, Screen.height);

        // These writes change the assigned skin itself, so any other GUI that uses this skin also
        // gets 25-point text. Setting the horizontal scrollbar height to the vertical scrollbar
        // width makes both bars the same thickness.
        guiSkin.button.fontSize = 25; 
        guiSkin.label.fontSize = 25;
        guiSkin.horizontalScrollbar.fixedHeight = guiSkin.verticalScrollbar.fixedWidth;
        guiSkin.horizontalScrollbarThumb.fixedHeight = guiSkin.verticalScrollbarThumb.fixedWidth;
        
        GUI.skin = guiSkin;

        GUILayout.BeginArea(new Rect(0.0f, 0.0f, windowSize.x, windowSize.y));

        GUILayout.BeginHorizontal(GUILayout.Width(windowSize.x / 3));
            if (GUILayout.Button("X", GUILayout.Width(88), GUILayout.Height(88)))
            {
                // SendMessageUpwards reaches OnDoubleClick on this object and its ancestors. If
                // DebugGameTriggerBox sits there, it flips its flag and hides debugObject, which
                // closes the panel.
                SendMessageUpwards("OnDoubleClick");
            }
			GUILayout.Box("Blackjack", GUILayout.Width(windowSize.x / 3), GUILayout.Height(33));
        GUILayout.EndHorizontal();
        
        GUILayout.BeginHorizontal();

        // Each column is windowSize.x / 2.1 wide, so the two together take about 95% of the width;
        // on a 1920-pixel screen each is about 914 pixels. The left column is 104 pixels shorter
        // than the screen and the right one 64 pixels shorter, which leaves room for the top row
        // with its 88-pixel X button.
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(windowSize.x / 2.1f), GUILayout.Height(windowSize.y - 104.0f));

            GUILayout.Label("__ Player Stats _____");

            GUILayout.BeginHorizontal();
				if (GUILayout.Button("+" + creditsAddAmount + " Credits", GUILayout.Height(88))) {
					App.Player.AddCredits(creditsAddAmount);
                    NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
                }
                if (GUILayout.Button("-" + 500 + " Credits", GUILayout.Height(88))) {
                    App.Player.AddCredits(-500);
                    NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
                }
                if (GUILayout.Button("Out of Credits", GUILayout.Height(88)))
                {
                    // Adding the negative of the balance brings credits to zero through the same
                    // AddCredits path as other changes, e.g. 7,500 + (-7,500) = 0.
                    App.Player.AddCredits(-App.Player.credits);
                    NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
                }
                if (GUILayout.Button("Reset Player", GUILayout.Height(88)))
                {
                    debugCP.active = true;
                }
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal();
                if (GUILayout.Button("Add Level", GUILayout.Height(88)))
                {
                    App.Player.level++;
                    App.Player.SaveState();
                    NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
                }
                if (GUILayout.Button("Reduce Level", GUILayout.Height(88)))
                {
                    // The level never goes below 0: at 0 it stays 0, and at 5 it becomes 4.
                    App.Player.level = (App.Player.level == 0) ? 0 : App.Player.level - 1;
                    App.Player.SaveState();
                    NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
                }
                if (GUILayout.Button("Add XP", GUILayout.Height(88)))
                {
                    // Each click adds a tenth of Economy.xpNeeded as a decimal; with xpNeeded at
                    // 2,000 that is 200 XP, so ten clicks add the full amount. UpdateExpBar is
                    // posted as well as UpdatePlayerStats so the bar redraws too.
                    App.Player.experience += (decimal)Economy.xpNeeded * .1m;
                    App.Player.SaveState();
                    NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
                    NotificationCenter.DefaultCenter.PostNotification(this, "UpdateExpBar");
                }
		
                if (GUILayout.Button("Reset Collect Bonus", GUILayout.Height(88)))
                {
					// DateTime.Today is local midnight, so this sets the last claim to 20:00 local
					// time yesterday, whatever the current time of day.
					App.Player.last_daily_credits = DateTime.Today.AddHours(-4);
                    App.Player.SaveState();
                    CloseWindow();
                }
				if (GUILayout.Button("Increase & Reset Collect Bonus", GUILayout.Height(88)))
				{
					// Each click sets hackedBonusCollect and raises hackedBonusAmount by 100 on
					// GeneralBonusCollectWindow, so three clicks raise it by 300. The claim time
					// moves back in the same way as Reset Collect Bonus.
					GeneralBonusCollectWindow.hackedBonusCollect = true;
					GeneralBonusCollectWindow.hackedBonusAmount += 100;
					App.Player.last_daily_credits = DateTime.Today.AddHours(-4);
				}
				if (GUILayout.Button("Reset More Games Bonus", GUILayout.Height(88)))
				{
					Debug.LogWarning("CS:: RESET MORE GAMES");
					App.Player.Properties.ResetLastMoreGames();
					App.Player.SaveState();
				}
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal();

				if (GUILayout.Button("Reset VIP Level", GUILayout.Height(88)))
	            {		
                    App.Player.VipPonts = 0;
					App.Player.SaveState();
					StoreController.UpdateStore();
	            }
	            if (GUILayout.Button("Increase VIP Level", GUILayout.Height(88)))
	            {   
					// Clicks do nothing once GetVIPLevel(-1) reaches GetMaxVIPLevel. Below that,
					// the value of GetTotalPointsToEarnThisLevel(-1) is added, truncated to int by
					// the cast.
					if (VipHandler.Instance.GetVIPLevel(-1) < VipHandler.Instance.GetMaxVIPLevel())
					{
						App.Player.VipPonts += VipHandler.Instance.GetTotalPointsToEarnThisLevel(-1);
		                NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerVIPBar");
		                NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
					}
	            }
				if (GUILayout.Button("Decrease VIP Level", GUILayout.Height(88)))
	            {
	                // The level must be above 1 so that the index level - 2 is never negative. At
	                // level 3 the points are set to GetRequiredPointsByIndex(1), which replaces
	                // the balance rather than subtracting from it.
	                if (VipHandler.Instance.GetVIPLevel(-1) > 1)
					{
						App.Player.VipPonts = VipHandler.Instance.GetRequiredPointsByIndex(VipHandler.Instance.GetVIPLevel(-1) - 2);
						NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerVIPBar");
	                    NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
					}
                }
            GUILayout.EndHorizontal();

            GUILayout.Label("__ Cheats _______");

            GUILayout.BeginHorizontal();
                if (GUILayout.Button("Allow Force Blackjack", GUILayout.Height(88)))
                {
					// Guarded because Blackjack.Instance may be null. allowForceWin runs on every
					// click, and debugAllowWins flips between true and false.
					if (Blackjack.Instance != null)
					{
						Blackjack.Instance.allowForceWin();
					
						if (Blackjack.Instance.debugAllowWins)
						{
							Blackjack.Instance.debugAllowWins = false;
						}
						else
						{
							Blackjack.Instance.debugAllowWins = true;
						}
					}
                }
				// The Button call is evaluated before Blackjack.Instance, so the button is drawn
				// every frame and a click only acts when an instance exists. The reward callback
				// is set to ApplyBonus before the video popup opens at depth 128 and ads are
				// forced.
				if (GUILayout.Button("Force Incentive Popup", GUILayout.Height(88)) && Blackjack.Instance)
				{
					AdsWrapper.RewardedVideosCallback = Blackjack.Instance.ApplyBonus;
					ConnectionlessPopupManager.EnableWindow<WatchVideosPopupStandalone>(priority:128);
					AdsWrapper.ForceAdsToShow();
					CloseWindow();
				}
				if (GUILayout.Button("Reset Daily Goals", GUILayout.Height(88)))
				{
					DailyGoalsManager.Instance.QAHACKResetDailyGoals();
					CloseWindow();
				}
				if (GUILayout.Button("Complete Daily Goals", GUILayout.Height(88)))
				{
					DailyGoalsManager.Instance.QAHACKCompleteAllGoals();
				}
                if (GUILayout.Button("Show Recommend Friend", GUILayout.Height(88)))
                {
                    // EnableWindow returns the RatingsFlow window, and the forced prompt is opened
                    // on it straight away.
                    RatingsFlow flow = ConnectionlessPopupManager.EnableWindow<RatingsFlow>(priority: 128);
                    flow.ForceOpenPromptInviter();
                }
                if (GUILayout.Button("Show Rating", GUILayout.Height(88)))
                {
                    RatingsFlow flow = ConnectionlessPopupManager.EnableWindow<RatingsFlow>(priority: 128);
                    flow.ForceOpenPromptRating();
                }
                // This button is drawn only while a Blackjack instance exists. Its label reads the
                // current state each frame, and a click sets the opposite state.
                if (Blackjack.Instance != null)
                {
                    if (GUILayout.Button((Blackjack.Instance.IsBlackJackHackEnabled()) ? "Turn easy blackjack Off" : "Turn easy blackjack On", GUILayout.Height(88)))
                    {
                        Blackjack.Instance.setBlackJackHackEnabled(!Blackjack.Instance.IsBlackJackHackEnabled());
                    }
                }
                // Toggle returns the new value on every pass, so assigning it back writes
                // ScratchCardHandler.toggleIter directly.
                ScratchCardHandler.toggleIter = GUILayout.Toggle(ScratchCardHandler.toggleIter, "Toggle Scratcher Iteration", GUILayout.Height(44));
                if (GUILayout.Button("Make Purchaser", GUILayout.Height(88)))
                {
                    App.Player.TotalPurchase = 90;
                    App.Player.SaveState();
                }
                if (GUILayout.Button("Reset Purchaser", GUILayout.Height(88)))
                {
                    App.Player.TotalPurchase = 0;
					App.Player.no_ads = 0;
                    App.Player.SaveState();
                }
           GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
				if (GUILayout.Button("Show VIP Recognition Friday", GUILayout.Height(88)))
				{
					// The Monolith instance is read first, and a null result is only logged. The
					// lookup for a VipRecognitionFriday still runs, and nothing happens if none is
					// found.
					if (MonoSingletonInstantiateFromResources<Monolith>.Instance == null)
						Debug.LogError("Error with monolith");
				
					var window = FindObjectOfType<VipRecognitionFriday>();
					
					if (window != null)
					{
						window.DebugHackShowFridayAward();
					}
				}
		        if (GUILayout.Button("Push All Notifications", GUILayout.Height(88)))
		        {
					ScheduleNotificationManager.QueueAllNotifications();
		        }
		        if (GUILayout.Button("Next LTO", GUILayout.Height(88)))
		        {
                    // Enable and then reset cycle
                    ConnectionlessPopupManager.EnableWindow<LimitedTimePackage>(priority: 128).CycleLTO();
                }
			GUILayout.EndHorizontal();
            
            GUILayout.BeginHorizontal();
				// Each of these three buttons reads its state when drawn, so the label names the
				// action a click will take: the restore call while the override is on, and the
				// force call otherwise.
				if (GUILayout.Button(AdsWrapper.AdsHacked() ? "Restore ads logic" : "Force ads to show", GUILayout.Height(88)))
				{
                    if (AdsWrapper.AdsHacked())
                    {
                        AdsWrapper.RestoreAdsLogic();
                    }
                    else
                    {
						AdsWrapper.ForceAdsToShow();						
                    }
				}
                if (GUILayout.Button(AdsWrapper.ChartboostForced() ? "Restore Chartboost logic" : "Force Chartboost ads", GUILayout.Height(88)))
                {
                    if (AdsWrapper.ChartboostForced())
                    {
                        AdsWrapper.RestoreChartboostLogic();
                    }
                    else
                    {
                        AdsWrapper.ForceChartboostOnly();
                    }
                }
                if (GUILayout.Button(AdsWrapper.ApplovinForced() ? "Restore Applovin logic" : "Force Applovin ads", GUILayout.Height(88)))
                {
                    if (AdsWrapper.ApplovinForced())
                    {
                        AdsWrapper.RestoreApplovinLogic();
                    }
                    else
                    {
                        AdsWrapper.ForceApplovinOnly();
                    }
                }
            GUILayout.EndHorizontal();
            
            GUILayout.BeginHorizontal();
                // GetClientVersion is called on every GUI pass to build the label; the click
                // itself only calls UpdatePrompt.DebugResetPlayerStatsVersion.
                string prevVersion = DeviceIdPlugin.GetClientVersion();
                if (GUILayout.Button("Reset VersionCode to " + prevVersion, GUILayout.Height(88)))
                {
                    UpdatePrompt.DebugResetPlayerStatsVersion();
                }
            GUILayout.EndHorizontal();
            
            GUILayout.BeginHorizontal();
                GUILayout.Box("Frames Per Second : ");
                if (GUILayout.Button("Show", GUILayout.Height(88)))
                {
                    // transform.parent must exist, and SendMessage reaches only the components on
                    // that parent object. By default Unity logs an error if no component there has
                    // ShowFPS or HideFPS.
                    transform.parent.SendMessage("ShowFPS");
                }
                if (GUILayout.Button("Hide", GUILayout.Height(88)))
                {
                    transform.parent.SendMessage("HideFPS");
                }
            GUILayout.EndHorizontal();
			
            GUILayout.Label("Toggle:");
            for (var i = 0; i < togglables.Length; i++)
            {
                // The label shows the current activeSelf state, and a click sets the opposite
                // state through NGUITools.SetActive.
                if (togglables[i].activeSelf)
                {
                    if (GUILayout.Button(togglables[i].name + ": on", GUILayout.Height(88)))
                    {
                        NGUITools.SetActive(togglables[i], false);
                    }
                }
                else
                {
                    if (GUILayout.Button(togglables[i].name + ": off", GUILayout.Height(88)))
                    {
                        NGUITools.SetActive(togglables[i], true); 
                    }
                }
            }

        GUILayout.EndScrollView();
        
        scrollPosition2 = GUILayout.BeginScrollView(scrollPosition2, GUILayout.Width(windowSize.x / 2.1f), GUILayout.Height(windowSize.y - 64.0f));

            GUILayout.Label("_________________");

            GUILayout.BeginHorizontal();
                // Reuses an existing DebugBackend anywhere in the scene; otherwise one is added to
                // this object. Either way activate is set, and the panel stays open.
                if (GUILayout.Button("Debug Backend (" + App.Config.gameName + "App)", GUILayout.Height(48)))
                {
                    DebugBackend backend = FindObjectOfType(typeof(DebugBackend)) as DebugBackend;
                    if (backend == null)
                    {
                        backend = gameObject.AddComponent<DebugBackend>();
                    }
                    if (backend != null) 
                    {
                        backend.activate = true;
                    }
                }
                if (GUILayout.Button("Debug Events", GUILayout.Height(48)))
                {
					// A missing AuditTracker is put on a new GameObject of its own rather than on
					// this one, and the panel then closes.
					AuditTracker backend = FindObjectOfType(typeof(AuditTracker)) as AuditTracker;
                    if (backend == null)
                    {
                        GameObject go = new GameObject();
                        go.AddComponent<AuditTracker>();
                        backend = go.GetComponent<AuditTracker>();
                    }
                    if (backend != null)
                    {
						backend.activate = true;	
                    }
                    CloseWindow();
                }
            GUILayout.EndHorizontal();

            GUILayout.Label("_________________");

			// These boxes read live values on every pass, so they change as the buttons in the
			// left column are used.
			GUILayout.Box("Player..credits: " + App.Player.credits.ToString() + "\nPlayer..exp: " + App.Player.experience.ToString()
			              + "\nPlayer is purchaser: " + AdsWrapper.IsPurchaser()
				         	+ "\n'Video rewards count: " + AdsWrapper.videoRewardsCount
                     + "\nAds Wrapper  is init: " + AdsWrapper.initialized);
			GUILayout.Box("Active windows: " + AbstractWindowsManager.Instance.DebugGetActiveWindowsCount()
				+ "\nQueued Windows: " + AbstractWindowsManager.Instance.DebugGetQueuedWindowsCount()
				+ "\n" + AbstractWindowsManager.Instance.DebugGetCurrentWindowName()
				+ "\n" + AbstractWindowsManager.Instance.DebugGetQueuedWindowsList()
				+ "\n");			
            // Cycles through the quality levels and wraps around: with six levels, level 5 gives
            // 6, which is above the last index 5, so it goes back to 0.
            if (GUILayout.Button("Quality: " + QualitySettings.names[QualitySettings.GetQualityLevel()]))
            {
                int qualityLevel = QualitySettings.GetQualityLevel() + 1;
                if (qualityLevel > QualitySettings.names.Length - 1)
                {
                    qualityLevel = 0;
                }
                QualitySettings.SetQualityLevel(qualityLevel);
            }

            // Passing false reads the managed heap size without forcing a collection. The '#,###'
            // format groups digits, so 12345678 shows as 12,345,678 in an English culture, and 0
            // shows as an empty string.
            GUILayout.Box("GC.GetTotalMemory(): " + GC.GetTotalMemory(false).ToString("#,###"));

            GUILayout.Box("System Language : " + Application.systemLanguage.ToString()
                + "\n System CultureInfo : " + System.Globalization.CultureInfo.CurrentCulture.Name + " / " + System.Globalization.CultureInfo.CurrentCulture.Parent.Name
                + "\n System CurrentUICulture : " + System.Globalization.CultureInfo.CurrentUICulture.Name
                + "\n PlayerPrefs i18n: " + PlayerPrefs.GetString("i18n")
                + "\n Localization: " + localization.currentLanguage
                + "\n   \n");

			string dummyVariable = "True";

			// ADS SPECIFIC INFO
            GUILayout.Box("####### ADS INFO ####### "
			 + "\n AdsWrapper.initialized: " 				+ AdsWrapper.initialized
			 	+ "\n AdsWrapper.gamesPlayed (no-win spins): " 	+ AdsWrapper.gamesPlayed
			 	+ "\n AdsWrapper.gamesToShowInterstitials: " 	+ AdsWrapper.GamesToShowInterstitials
			 	+ "\n AdsWrapper.InterstitialAdsEnabled(): " 	+ AdsWrapper.InterstitialAdsEnabled()
			 + " ... "
			 	+ "\n ~~~~~ AdsWrapper.IsPurchaser(): " 		+ AdsWrapper.IsPurchaser()
				+ "\n ~~~~~ Purchased Remove Ads: " 			+ (PlayerPrefs.GetInt("player_no_ads", 3) > 1)
				+ "\n ~~~~~ AdsWrapper.specificGameLogic(): " 	+ dummyVariable);
			
            GUILayout.Box("%%%%%%% VIDEOS INFO %%%%%%% "
			 + "\n AdsWrapper.VideoRewardsAvailable(): " 	+ AdsWrapper.VideoRewardsAvailable()
			 + " ... "
			 	+ "\n ***** Application.isEditor: " + Application.isEditor
				+ "\n ***** AdsWrapper.IsPurchaser(): " 		+ AdsWrapper.IsPurchaser()
				+ "\n ***** AdsWrapper.videoRewardsCount: " 	+ AdsWrapper.videoRewardsCount
					
				+ "\n SponsorPayPlugin.OffersAvailable: " + SponsorPayPlugin.OffersAvailable);
			
			// FindObjectsOfTypeAll returns every loaded UIFont, including ones not on an active
			// scene object, and the list is rebuilt on each GUI pass; dynamic fonts get a
			// '(*DYNAMIC)' tag.
			var fonts = Resources.FindObjectsOfTypeAll(typeof(UIFont));
			string fontsList = "UIFonts (" + fonts.Length + ")\n";
			foreach(UIFont font in fonts)
			{
				fontsList += font.name + " " + (font.isDynamic ? "(*DYNAMIC)" : string.Empty) + "\n";
			}
            GUILayout.Box("UIFonts:\n " + fontsList);

        GUILayout.EndScrollView();

        GUILayout.EndHorizontal();

        GUILayout.EndArea();
    }

    /// <summary>
    /// Sends the same OnDoubleClick message as the X button, so closing goes through whatever
    /// handler sits on this object or its ancestors.
    /// </summary>
    public void CloseWindow()
    {
        SendMessageUpwards("OnDoubleClick");
    }
}
