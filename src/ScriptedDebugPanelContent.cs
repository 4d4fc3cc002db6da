/*
 * Builds a developer cheat and debug panel at runtime and applies each cheat to shared game state.
 * generate() lays out colored collapsible sections of tables, labels, buttons and checkboxes
 * through the inherited ScriptedUI helpers. It wires each control's click or state-change event to
 * a handler in this class. Most handlers change shared singletons such as App.Player,
 * SlotsEngine.Instance, VipHandler, AdsWrapper or the DateTimeCheat component, then save and post
 * "UpdatePlayerStats" through NotificationCenter. This object observes that notification from
 * Awake until OnDestroy so its own labels refresh. Label, button and HUD fields stay null until
 * generate() runs, so generate() must be called before the handlers that read them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Generation helpers such as GenerateCollapsibleSection and GenerateScriptedFloatingHud are called
/// unqualified and are not declared here, so they come from the ScriptedUI base.
/// </summary>
public class ScriptedDebugPanelContent : ScriptedUI
{
	/// <summary>
	/// playerCredits, playerLevel and playerVipLevel are assigned in generate and rewritten by
	/// UpdatePlayerStats, whose null check is on these three labels.
	/// </summary>
	ScriptedLabel playerCredits;
	ScriptedLabel playerCoins;
	ScriptedLabel playerLevel;
	ScriptedLabel playerVipLevel;
    ScriptedLabel lastLoad;
    ScriptedLabel rngBoostedSpins;
    ScriptedLabel earlySessionSpins;
    ScriptedLabel bonusWheelBoosted;
    ScriptedLabel engagementSpins;
    ScriptedLabel incentiveDay;
    ScriptedLabel forceBigWin;
    ScriptedLabel forceWheelJackpot;
    ScriptedLabel forceTenXFreeSpin;
    ScriptedLabel giveSixtyFTUXSpins;
    ScriptedLabel currentDate;
    ScriptedLabel timeScaleValue;
    ScriptedLabel githubLog;

    /// <summary>
    /// Day-offset buttons are kept as fields so that the shared AddDays handler can tell which
    /// button was clicked by comparing references. The two Quiet buttons pass false as AddDays'
    /// second argument.
    /// </summary>
    GameObject minus21days;
    GameObject plus21days;
    GameObject minus14days;
    GameObject plus14days;
    GameObject minus1days;
    GameObject plus1days;
    GameObject minus1daysQuiet;
    GameObject plus1daysQuiet;

    /// <summary>
    /// The six speed buttons share TimeScaleSliderChange, which also identifies the clicked button
    /// by reference equality against these fields.
    /// </summary>
    GameObject timePlusQuarter;
    GameObject timePlusHalf;
    GameObject timePluseThreeQuarter;
    GameObject timeOne;
    GameObject timePlusOneAndHalf;
    GameObject timePlusTwo;

	/// <summary>
	/// Holds one button per reel, added in reel order by generate, so reelButtons[i] supplies the
	/// symbol for reel i in SetFixedResults.
	/// </summary>
	List<GameObject> reelButtons = new List<GameObject>();

	//===========HARD-CODED COLORS. whatever.
	Color section_lightBlue = new Color(To(37f), To(210f), To(210f));
	Color section_lightGreen = new Color(To(74f), To(218f), To(46f));
	Color section_lightYellow = new Color(To(243f), To(246f), To(69f));
	Color section_orange = new Color(To(255f), To(174f), To(0f));
	Color section_lightPurple = new Color(To(125f), To(0f), To(255f));
	Color section_pink = new Color(To(209f), To(0f), To(255f));
    Color section_red = new Color(To(214f), To(0f), To(0f));
    Color section_white = Color.white;
    Color section_blue = new Color(To(47f), To(129f), To(255f));
    Color section_green = new Color(To(25f), To(124f), To(0f));

	Color button_lightYellow = new Color(To(243f), To(246f), To(69f));
	Color button_orange = new Color(To(255f), To(174f), To(0f));
	Color button_lightPurple = new Color(To(125f), To(0f), To(255f));
    Color button_pink = new Color(To(251f), To(184f), To(255f));
	Color button_blue = new Color(To(47f), To(129f), To(255f));

    /// <summary>
    /// Toggled together with levelSelector in ShowLevelSelector.
    /// </summary>
    public Camera levelCamera;
    //level selector info

    public Transform levelSelector;
    public Transform languageSelector;
    public UILabel SeasonalSaleStatusLabel;

    public Transform OtherDebugsParent;
    public UIPanel debugFPSPanel;
    public UIPanel debugMemoryPanel;

    /// <summary>
    /// Optional panels; each click handler checks for null and logs an error instead of opening a
    /// missing panel.
    /// </summary>
    public DebugInfoPanel debugInfoPanel;
    public DebugSlotsEngine debugSlotsEngine;
    public DebugLastHit debugLastHit;
    public DebugQueuedWindows debugQueuedWindowsPanel;

    /// <summary>
    /// Created in generate and null before it; trackersInfoDynamicHUD is shared by the four plugin
    /// info buttons, each of which clears and refills it.
    /// </summary>
    private ScriptedFloatingHud playerInfoDynamicHUD;
    private ScriptedFloatingHud trackersInfoDynamicHUD;
    private ScriptedFloatingHud vipFridayDynamicHUD;

    /// <summary>
    /// Shown by the ExitApp countdown, with exitingAppLabel updated once a second.
    /// </summary>
    [SerializeField]
    private GameObject exitingAppWindow;
    [SerializeField]
    private UILabel exitingAppLabel;

	/// <summary>
	/// Maps a 0–255 byte-style channel to Unity's 0–1 float scale, e.g. To(128f) = 128/255 ≈ 0.502.
	/// </summary>
	public static float To (float _255)
	{
		return _255 / 255f;
	}

    /// <summary>
    /// Subscribes before the first refresh. The immediate UpdatePlayerStats call normally returns
    /// early, because the labels are created later in generate.
    /// </summary>
    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "UpdatePlayerStats");
        UpdatePlayerStats();
    }

    /// <summary>
    /// Removes the observer registration that Awake added, so that notifications are no longer
    /// routed to this component after it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        NotificationCenter.DefaultCenter.RemoveObserver(this, "UpdatePlayerStats");
    }

    /// <summary>
    /// Called directly, from Awake and through the "UpdatePlayerStats" notification. It therefore
    /// has to tolerate running before generate, and it returns early while any of the three labels
    /// is still null. Values are read live from App.Player and VipHandler on each call.
    /// </summary>
    public void UpdatePlayerStats( )
    {
        if (playerCredits == null || playerLevel == null || playerVipLevel == null)
            return;
        playerCredits.Label.text = App.Player.credits.ToString();
        playerLevel.Label.text = App.Player.level.ToString();
        playerVipLevel.Label.text = VipHandler.Instance.GetVIPLevel().ToString();
    }

	/// <summary>
	/// Builds the whole panel and stores the controls that later handlers depend on. Each call
	/// appends another set of buttons to reelButtons, and SetFixedResults reads only the first
	/// numberOfReels entries.
	/// </summary>
	public void generate ()
	{
		//hovers
		ScriptedCollapsibleSection trackersSection = GenerateCollapsibleSection (section_lightBlue, "Plugin Tracker");;
		ScriptedTable hoverTable = trackersSection.GenerateTable (2, UITable.Direction.Down, 20, 20);
		UIEventListener.Get (hoverTable.GenerateButton ("Github Log", button_pink)).onClick += OnClickGithubInfoPanel;
		UIEventListener.Get (hoverTable.GenerateButton ("Trackers", button_pink)).onClick += OnClickTrackersInfoPanel;
		ScriptedTable hoverTableTwo = trackersSection.GenerateTable (2, UITable.Direction.Down, 20, 20);
		UIEventListener.Get (hoverTableTwo.GenerateButton ("Ads & Videos", button_pink)).onClick += OnClickAdNetworksInfoPanel;
		UIEventListener.Get (hoverTableTwo.GenerateButton ("Purchases", button_pink)).onClick += OnClickPurchaseBridgeInfoPanel;

		// A single tracker HUD is reused by the plugin info buttons, so opening one replaces
		// whatever another one showed.
		trackersInfoDynamicHUD = GenerateScriptedFloatingHud("Tracker HUD", OtherDebugsParent);

		//collapsibles
        playerInfoDynamicHUD = GenerateScriptedFloatingHud("Random HUD", OtherDebugsParent);
        playerInfoDynamicHUD.AddInfo("PLAYER INFO", string.Empty, true);
        playerInfoDynamicHUD.AddInfo("last load", "\n");
        playerInfoDynamicHUD.AddInfo("in FTUX");
        playerInfoDynamicHUD.AddInfo("RNG boosted spins");
        playerInfoDynamicHUD.AddInfo("early session spins");
        playerInfoDynamicHUD.AddInfo("next bonus wheel boosted", "\n");
        playerInfoDynamicHUD.AddInfo("engagement spins");
        playerInfoDynamicHUD.AddInfo("engagement incentive day");
        playerInfoDynamicHUD.AddInfo(" force big win");
        playerInfoDynamicHUD.AddInfo(" force wheel jackpot");
        playerInfoDynamicHUD.AddInfo(" force 10x freespin");
        playerInfoDynamicHUD.AddInfo(" give 60 RNG spins", "\n");
        playerInfoDynamicHUD.AddInfo("lucky day");
        playerInfoDynamicHUD.AddInfo("lucky day chances");
        playerInfoDynamicHUD.AddInfo("lucky day purchase made", "\n");
        playerInfoDynamicHUD.AddInfo("device id");
        playerInfoDynamicHUD.AddInfo("last/curr app ver");

        // Created empty here and only made visible by ShowVipDebug.
        vipFridayDynamicHUD = GenerateScriptedFloatingHud("VIP HUD", OtherDebugsParent);

        ScriptedCollapsibleSection GenSection 	 			= GenerateCollapsibleSection (section_lightGreen, "General");;
		ScriptedTable GenSectionTable 			 			= GenSection.GenerateTable (2, UITable.Direction.Down, 20, 20);
        UIEventListener.Get (GenSectionTable.GenerateButton ("Machines", button_orange)).onClick += ShowLevelSelector;
        UIEventListener.Get (GenSectionTable.GenerateButton ("Languages", button_orange)).onClick += ShowLanguageSelector;

		ScriptedCollapsibleSection PlayerSection 			= GenerateCollapsibleSection (section_lightYellow, "Player");;
		ScriptedTable PlayerSectionTable 		 			= PlayerSection.GenerateTable (2, UITable.Direction.Down, 10, 20);
		PlayerSectionTable.GenerateLabel ("Level: ");
		// The placeholder text is replaced by the real level when UpdatePlayerStats runs at the
		// end of generate.
		playerLevel 										= PlayerSectionTable.GenerateLabel ("no Level info!");

        ScriptedTable PlayerSectionTableTwo                 = PlayerSection.GenerateTable(3, UITable.Direction.Down, 10, 20);
        // Level down and up are clamped differently: down stops at level 1, up has no limit in
        // this class.
        UIEventListener.Get(PlayerSectionTableTwo.GenerateButton("    -   ", button_blue)).onClick += OnLevelDownButtonClicked;
        UIEventListener.Get(PlayerSection.GenerateButton("Reset Player", button_blue)).onClick += OnResetPlayerButtonClicked;
        UIEventListener.Get(PlayerSectionTableTwo.GenerateButton("   +   ", button_blue)).onClick += OnLevelUpButtonClicked;

        ScriptedTable PlayerSectionTablethree 				= PlayerSection.GenerateTable (2, UITable.Direction.Down, 10, 20);
		PlayerSectionTablethree.GenerateLabel ( "Credits:");
		// Keeps a reference to the value label, not the caption, so UpdatePlayerStats can rewrite
		// it.
		playerCredits										= PlayerSectionTablethree.GenerateLabel ("no Credits info!");

		ScriptedTable PlayerSectionTableFour 				= PlayerSection.GenerateTable (2, UITable.Direction.Down, 10, 20);
		UIEventListener.Get (PlayerSectionTableFour.GenerateButton ("Reset", button_blue)).onClick += ResetCreditsButtonClicked;
        UIEventListener.Get (PlayerSectionTableFour.GenerateButton ("2X", button_blue)).onClick    += DoubleCreditsButtonClicked;

		ScriptedCollapsibleSection MainMenuSection 		 	= GenerateCollapsibleSection (section_orange, "Main Menu/Lobby");;

		ScriptedTable MainMenuSectionTable 		 			= MainMenuSection.GenerateTable (2, UITable.Direction.Down, 10, 10);
        MainMenuSection.GenerateLabel("Daily Goal");
        ScriptedTable MainMenuSectionTableOne 			    = MainMenuSection.GenerateTable(3, UITable.Direction.Down, 10, 10);
        UIEventListener.Get(MainMenuSectionTableOne.GenerateButton("Reset", button_lightPurple)).onClick += OnResetDailyGoalButtonClicked;
        UIEventListener.Get(MainMenuSectionTableOne.GenerateButton("Random", button_lightPurple)).onClick += OnRandomDailyGoalButtonClicked;
        UIEventListener.Get(MainMenuSectionTableOne.GenerateButton("Finish", button_lightPurple)).onClick += OnFinishDailyGoalButtonClicked;

        MainMenuSection.GenerateSpace (10, 10);
        ScriptedTable MainMenuSectionTableTwo               = MainMenuSection.GenerateTable(1, UITable.Direction.Down, 10, 10);
        MainMenuSectionTableTwo.GenerateLabel("Force Notifications", 550);
        UIEventListener.Get(MainMenuSectionTableTwo.GenerateButton("Set", button_lightPurple)).onClick += ForceNotifications;

		// The bool cast gates the Blackjack cheats on Blackjack.Instance being present, so this
		// section appears only if a game exists when generate runs.
		if ((bool) Blackjack.Instance) {//only show if we're in a game
            ScriptedCollapsibleSection blackjackCheats = GenerateCollapsibleSection(section_red, "Blackjack Cheats");
            ScriptedTable blackjackCheatsTOP = blackjackCheats.GenerateTable(1, UITable.Direction.Down, 10, 10);
            UIEventListener.Get(blackjackCheatsTOP.GenerateButton("Trigger Incentive Ad", button_lightPurple)).onClick += TriggerIncentiveAdClicked;
		    UIEventListener.Get (blackjackCheatsTOP.GenerateButton ("Toggle Force Blackjack", button_lightPurple)).onClick += ForceBlackjackClicked;
		}

		ScriptedCollapsibleSection dismemberedBastardChildrenOfCheats = GenerateCollapsibleSection(section_blue, "Slots Lite Cheats");
        ScriptedTable blackjackCheatsTOPSub 				= dismemberedBastardChildrenOfCheats.GenerateTable (2, UITable.Direction.Down, 10, 10);
		ScriptedCheckbox checkbox 							= blackjackCheatsTOPSub.GenerateCheckbox (false, true);
        // Checkbox handlers receive the new state as a bool and copy it straight into an engine
        // flag.
        checkbox.Checkbox.onStateChange += ToggleForceFreeSpinsButtonClicked;
		checkbox.gameObject.SetActive (true);
		blackjackCheatsTOPSub.GenerateLabel ("Force Free Spins", 300);//lines hard longer
        ScriptedTable hoverTableThree = dismemberedBastardChildrenOfCheats.GenerateTable(2, UITable.Direction.Down, 10, 10);
        ScriptedCheckbox checkboxForceLine = hoverTableThree.GenerateCheckbox(false, true);
        checkboxForceLine.Checkbox.onStateChange += ToggleForceLineButtonClicked;
        checkboxForceLine.gameObject.SetActive(true);
        hoverTableThree.GenerateLabel("Force Fixed Line", 300);//lines hard longer

        dismemberedBastardChildrenOfCheats.GenerateSpace (20, 20);
		// One grid cell per reel. SlotsEngine.Instance.machine must therefore exist when generate
		// runs, and its numberOfReels at that moment fixes how many reel buttons are made.
		ScriptedGrid capCheatsGridHelper 					= dismemberedBastardChildrenOfCheats.GenerateGrid (UIGrid.Arrangement.Horizontal, UIGrid.Center.Horizontal, SlotsEngine.Instance.machine.numberOfReels, 100, 100);
		for (int i=0; i<SlotsEngine.Instance.machine.numberOfReels; i++) {
			// Every reel button starts labeled "07". If that text is not among the machine's
			// symbols, the first click in OnSetToNextSymbol finds index -1 and moves to index 0.
			reelButtons.Add (capCheatsGridHelper.GenerateButton ("07", Color.gray, 80, 80));
			UIEventListener.Get (reelButtons[reelButtons.Count-1].gameObject).onClick += OnSetToNextSymbol;
		}


		ScriptedCollapsibleSection otherCheats 				= GenerateCollapsibleSection (section_lightPurple, "Other Cheats");;

        UIEventListener.Get(otherCheats.GenerateButton("Reset Bonus Collect", button_lightPurple)).onClick += ResetBonusCollect;

        UIEventListener.Get(otherCheats.GenerateButton("Reset More Games Bonus", button_lightYellow)).onClick += ResetMoreGamesClick;
        UIEventListener.Get (otherCheats.GenerateButton ("Refresh Complimentary VIP Perk", button_lightYellow)).onClick += RefreshVipPerk;
        otherCheats.GenerateSpace( 10, 40 );
        ScriptedTable hoverTableFour = otherCheats.GenerateTable(2, UITable.Direction.Down, 10, 10);
        ScriptedCheckbox checkboxJackpot = hoverTableFour.GenerateCheckbox(false, true);
        checkboxJackpot.Checkbox.onStateChange += ToggleJackpotWheelButtonClicked;
        checkboxJackpot.gameObject.SetActive(true);
        hoverTableFour.GenerateLabel("Force Jackpot Wheel", 300);//lines hard longer
        otherCheats.GenerateSpace(10, 40);
        //vip friday hacks
        otherCheats.GenerateLabel("--- VIP Friday Hacks ---", 600);
        // The same ShowVipDebug handler is also bound from the Debug HUDs section below.
        UIEventListener.Get(otherCheats.GenerateButton("VIP HUD", Color.green)).onClick += ShowVipDebug;
        UIEventListener.Get(otherCheats.GenerateButton("Send VIP Friday Award", button_lightYellow)).onClick += ShowVIPRecognitionFriday;
        UIEventListener.Get(otherCheats.GenerateButton("RESET FRIDAYS", button_blue)).onClick += ResetVIPRecognitionFriday;
        otherCheats.GenerateLabel("(^ allows refresh-on-minimize ^)", 600);
        otherCheats.GenerateLabel("(^       date hacks to work        ^)", 600);
        otherCheats.GenerateLabel("(^  but will make BonusWheel  ^)", 600);
        otherCheats.GenerateLabel("(^        not work properly ;(        ^)", 600);
        otherCheats.GenerateLabel("--- End VIP Friday Hacks ---", 600);
        otherCheats.GenerateSpace(10, 40);

        ScriptedGrid doubleUpGrid = otherCheats.GenerateGrid(UIGrid.Arrangement.Horizontal, UIGrid.Center.Both, 2, 220, 100);
        doubleUpGrid.GenerateLabel("Force Win Double Up", 350);
        ScriptedCheckbox doubleUpCheckbox = doubleUpGrid.GenerateCheckbox(false, true);
		otherCheats.GenerateSpace (100, 90);


		ScriptedCollapsibleSection debugStuff = GenerateCollapsibleSection (section_pink, "Debug HUDs");//sshhhhh

		UIEventListener.Get (debugStuff.GenerateButton ("Debug Info Panel", Color.grey)).onClick += OnClickDebugInfoPanel;
		UIEventListener.Get (debugStuff.GenerateButton ("Player Info HUD", Color.yellow)).onClick += OnClickRandomHud;
		UIEventListener.Get (debugStuff.GenerateButton ("See Queued Windows", Color.grey)).onClick += OnClickDebugQueuedWindows;
		UIEventListener.Get (debugStuff.GenerateButton ("VIP HUD", Color.green)).onClick += ShowVipDebug;
		UIEventListener.Get (debugStuff.GenerateButton ("Slots Engine", Color.grey)).onClick += OnClickDebugSlotsEngine;
		UIEventListener.Get (debugStuff.GenerateButton ("Last Hit Window", Color.grey)).onClick += OnClickDebugLastHit;
        UIEventListener.Get(debugStuff.GenerateButton("Debug Backend", Color.grey)).onClick += this.DebugBackend;
        UIEventListener.Get(debugStuff.GenerateButton("Debug events", Color.grey)).onClick += DebugEvents;
		UIEventListener.Get (debugStuff.GenerateButton ("Frame Rate: SHOW", Color.grey)).onClick += OnToggleFPS;
		UIEventListener.Get (debugStuff.GenerateButton ("Memory Use: SHOW", Color.grey)).onClick += OnToggleMemoryUse;

		ScriptedCollapsibleSection economyStuff = GenerateCollapsibleSection(section_red,"Economy");
		UIEventListener.Get (economyStuff.GenerateButton ("Increment Bet", Color.red)).onClick += OnIncrementBet;
		UIEventListener.Get (economyStuff.GenerateButton ("Decrement Bet", Color.red)).onClick += OnDecrementBet;
		UIEventListener.Get (economyStuff.GenerateButton ("Clear Sample Data", Color.white)).onClick += OnResetSamplingClick;
		// All four sampler buttons share OnSamplerButtonClick, which picks the sample count from
		// the clicked GameObject's name. The size text must therefore appear in the name the
		// button is given.
		UIEventListener.Get (economyStuff.GenerateButton ("Sample 1k Plays", Color.red)).onClick += OnSamplerButtonClick;
		UIEventListener.Get (economyStuff.GenerateButton ("Sample 10k Plays", Color.red)).onClick += OnSamplerButtonClick;
		UIEventListener.Get (economyStuff.GenerateButton ("Sample 100k Plays", Color.red)).onClick += OnSamplerButtonClick;
		UIEventListener.Get (economyStuff.GenerateButton ("Sample 1M Plays", Color.red)).onClick += OnSamplerButtonClick;

		ScriptedCollapsibleSection storeSection 			= GenerateCollapsibleSection (section_white, "Store");;
		
		ScriptedTable storeSectionTable 		 			= storeSection.GenerateTable (2, UITable.Direction.Down, 10, 10);
		storeSectionTable.GenerateLabel 				 	("Vip Level : ", 300);
		// Starts with placeholder text; UpdatePlayerStats overwrites it with VipHandler's current
		// VIP level.
		playerVipLevel									 	= storeSectionTable.GenerateLabel ("25", 300);

		ScriptedTable storeSectionTable2 		 			= storeSection.GenerateTable (3, UITable.Direction.Down, 10, 10);
		UIEventListener.Get(storeSectionTable2.GenerateButton (" - ", Color.red)).onClick += DeductVipLevel;
		UIEventListener.Get(storeSectionTable2.GenerateButton("RESET", Color.red)).onClick += OnResetVipLevelButtonClicked;
		UIEventListener.Get(storeSectionTable2.GenerateButton (" + ", Color.red)).onClick += AddVipLevel;

		ScriptedTable storeSectionTable3 		 			= storeSection.GenerateTable (2, UITable.Direction.Down, 10, 10);
		storeSectionTable3.GenerateLabel 					("Scratcher Iteration Cheat: ", 300);
		// The scratcher toggle writes a static field on ScratchCardHandler, so its effect is not
		// tied to this panel instance.
		ScriptedCheckbox cardIterationToggle 		    	= storeSectionTable3.GenerateCheckbox(false, true);
		cardIterationToggle.Checkbox.onStateChange   		+= ToggleScratcherIteration;

		ScriptedTable storeSectionTable4 		 			= storeSection.GenerateTable (1, UITable.Direction.Down, 10, 10);
		UIEventListener.Get(storeSectionTable4.GenerateButton("Next LTO", Color.red)).onClick 	+= NextLTOButtonClicked;

		ScriptedTable storeSectionTable5 		 			= storeSection.GenerateTable (1, UITable.Direction.Down, 10, 10);
		UIEventListener.Get(storeSectionTable5.GenerateButton("Reset Purchases", Color.red)).onClick += ResetPurchasesButtonClicked;
		UIEventListener.Get(storeSection.GenerateButton("Remove Ads: PURCHASE!", Color.red)).onClick += PurchaseNoAds;

		ScriptedCollapsibleSection timeDate 				= GenerateCollapsibleSection (section_blue, "Date & Time");;
		
		ScriptedTable timeDateTable 		 				= timeDate.GenerateTable (2, UITable.Direction.Down, 10, 10);
		timeDateTable.GenerateLabel ("Simulated Date:", 300);
		// Shows the simulated date at build time; AddDays and OnResetDays refresh it after each
		// change.
		currentDate										 	= timeDateTable.GenerateLabel (DateTimeCheat.GetSimulatedDate(), 300);
		
		ScriptedTable timeDateTable2 		 				= timeDate.GenerateTable (3, UITable.Direction.Down, 10, 10);
		// All eight day buttons route to AddDays, which maps the sender reference to a day offset.
		minus21days 										= timeDateTable2.GenerateButton("-21", Color.blue);
		UIEventListener.Get(minus21days).onClick			+= AddDays;

		timeDateTable2.GenerateSpace (200, 10);
		
		plus21days 										 	= timeDateTable2.GenerateButton("+21", Color.blue);
		UIEventListener.Get(plus21days).onClick				+= AddDays;

		minus14days 										= timeDateTable2.GenerateButton("-14", Color.blue);
		UIEventListener.Get(minus14days).onClick			+= AddDays;

		timeDateTable2.GenerateSpace (200, 10);
		
		plus14days 											= timeDateTable2.GenerateButton("+14", Color.blue);
		UIEventListener.Get(plus14days).onClick				+= AddDays;

		ScriptedTable timeDateTable3 		 				= timeDate.GenerateTable (3, UITable.Direction.Down, 10, 10);
		minus1days 											= timeDateTable3.GenerateButton("-1", Color.blue);
		UIEventListener.Get(minus1days).onClick				+= AddDays;

		UIEventListener.Get(timeDateTable3.GenerateButton("RESET", Color.red)).onClick 			+=  OnResetDays;
		
		plus1days 											= timeDateTable3.GenerateButton("+1", Color.blue);
		UIEventListener.Get(plus1days).onClick				+= AddDays;

		timeDate.GenerateLabel ("(Minimize)",200);

		ScriptedTable timeDateTable3Minimize 		 		= timeDate.GenerateTable (3, UITable.Direction.Down, 10, 10);
		// The second -1/+1 pair is the variant that passes false to DateTimeCheat.AddDays.
		minus1daysQuiet 									= timeDateTable3Minimize.GenerateButton("-1", Color.blue);
		UIEventListener.Get(minus1daysQuiet).onClick		+= AddDays;
		
		UIEventListener.Get(timeDateTable3Minimize.GenerateButton("RESET", Color.red)).onClick 	+=  OnResetDays;
		
		plus1daysQuiet 										= timeDateTable3Minimize.GenerateButton("+1", Color.blue);
		UIEventListener.Get(plus1daysQuiet).onClick			+= AddDays;

		// Reaches the same three-second countdown and quit as the end of a player reset, without
		// changing any data.
		UIEventListener.Get(timeDate.GenerateButton("RESTART GAME", Color.red)).onClick 			+= doExitApp;

		ScriptedTable timeScaleTable 		 				= timeDate.GenerateTable (2, UITable.Direction.Down, 10, 10);
		timeScaleTable.GenerateLabel("TimeScale ", 300);
		// Shows the current Time.timeScale as text; TimeScaleSliderChange keeps it in step with
		// the chosen speed.
		timeScaleValue 										= timeScaleTable.GenerateLabel("1.00 ", 200);


		ScriptedTable timeScaleSliderTable 		 			= timeDate.GenerateTable (6, UITable.Direction.Down, 10, 10);
		timePlusQuarter 									= timeScaleSliderTable.GenerateButton(".25", new Color(0.25f, 0.25f, 1), 80, 80);
		timePlusHalf 										= timeScaleSliderTable.GenerateButton(".5", new Color(0.5f, 0.5f, 0.9f), 80, 80);
		timePluseThreeQuarter 								= timeScaleSliderTable.GenerateButton(".75", new Color(0.75f, 0.75f, 0.85f), 80, 80);
		timeOne 											= timeScaleSliderTable.GenerateButton("1", new Color(0.8f, 0.8f, 0.8f), 80, 80);
		timePlusOneAndHalf 									= timeScaleSliderTable.GenerateButton("1.5", Color.red, 80, 80);
		timePlusTwo 										= timeScaleSliderTable.GenerateButton("2", new Color(1, 0.35f, 0), 80, 80);
		// Speed buttons are bound after all six are created, and all share one handler.
		UIEventListener.Get(timePlusQuarter).onClick		+= TimeScaleSliderChange;
		UIEventListener.Get(timePlusHalf).onClick			+= TimeScaleSliderChange;
		UIEventListener.Get(timePluseThreeQuarter).onClick	+= TimeScaleSliderChange;
		UIEventListener.Get(timeOne).onClick				+= TimeScaleSliderChange;
		UIEventListener.Get(timePlusOneAndHalf).onClick		+= TimeScaleSliderChange;
		UIEventListener.Get(timePlusTwo).onClick			+= TimeScaleSliderChange;



		
		ScriptedCollapsibleSection AdsSection 				= GenerateCollapsibleSection (section_green, "Ads");;
		ScriptedTable AdsSectionTable 		 				= AdsSection.GenerateTable (2, UITable.Direction.Down, 20, 20);
		UIEventListener.Get(AdsSectionTable.GenerateButton ("Force Ads", button_lightYellow)).onClick += ForceAdsToShow;
		UIEventListener.Get(AdsSectionTable.GenerateButton("Video Ads", button_lightYellow)).onClick += ForceVideoAdsToShow;
		ScriptedTable AdsSectionTable2 		 				= AdsSection.GenerateTable (2, UITable.Direction.Down, 20, 20);
		UIEventListener.Get(AdsSectionTable2.GenerateButton ("Chartboost", button_lightYellow)).onClick += ForceChartboostAdsToShow;
		UIEventListener.Get(AdsSectionTable2.GenerateButton ("Apploving", button_lightYellow)).onClick += ForceApplovinAdsToShow;

		// Runs after the labels exist, so this call, unlike the one in Awake, replaces the
		// placeholder texts.
		UpdatePlayerStats();

	}

    /// <summary>
    /// Both toggles read levelSelector's state before the second line flips it. The camera is
    /// therefore set to the opposite of the selector's old state and ends up matching the
    /// selector's new state; swapping the two lines would desync them. The tweak panel is then
    /// hidden.
    /// </summary>
    public void ShowLevelSelector(GameObject sender)
    {
        NGUITools.SetActive(levelCamera.gameObject, !levelSelector.gameObject.activeInHierarchy);
        NGUITools.SetActive(levelSelector.gameObject, !levelSelector.gameObject.activeInHierarchy);
        ScriptedDebugPanel.Instance.ShowDebugTweakPanel(false);
    }

    /// <summary>
    /// Flips the language selector's visibility and hides the tweak panel.
    /// </summary>
    private void ShowLanguageSelector(GameObject sender)
    {
        NGUITools.SetActive(languageSelector.gameObject, !languageSelector.gameObject.activeInHierarchy );
        ScriptedDebugPanel.Instance.ShowDebugTweakPanel(false);
    }

	private void onDestroyThisPanel (GameObject sender)
	{
	}

	/// <summary>
	/// Wipes every PlayerPrefs key, then writes starting values back into App.Player before one
	/// SaveState. Credits are set through a delta: with 5000 credits and initialCredits 1000,
	/// AddCredits(-5000 + 1000) leaves 1000. last_daily_credits is set 86400 seconds, one day,
	/// before now.
	/// </summary>
	void OnResetPlayerButtonClicked (GameObject sender) 
	{
        PlayerPrefs.DeleteAll ();
        App.Player.level = 1;
        Economy.setLevel(1);
        App.Player.experience = 0;
        App.Player.AddCredits(-App.Player.credits + Economy.initialCredits);
        App.Player.Properties.keys = Economy.initialKeys;
        App.Player.Properties.coins = Economy.initialCoins;
        App.Player.last_daily_credits = System.DateTime.UtcNow.AddSeconds(-86400);
        App.Player.no_ads = 1;
        App.Player.Properties.profile_name = "Player";
        App.Player.Properties.profile_avatar_id = 0;
        App.Player.TotalPurchase = 0;
        App.Player.isNew = true;
        PlayerPrefs.SetInt("GLOWDAUB", 0);

        // Saves only after all fields are reset, so the stored state reflects the full reset.
        App.Player.SaveState();
        NotificationCenter.DefaultCenter.PostNotification (this, "UpdatePlayerStats");

        // The data flush request is sent only on devices for which AllowedDevices.CompanyDevice()
        // returns true.
        if (AllowedDevices.CompanyDevice())
        {
            ServerHandler.Instance.RequestDataFlush();

        }
        // Unity's SendMessage calls ResetWindowPosition on the components of this GameObject, and
        // by default logs an error if none has that method.
        SendMessage("ResetWindowPosition");
        //app quit
        StartCoroutine(ExitApp());
	}

    private void doExitApp(GameObject sender)
    {
        StartCoroutine(ExitApp());
    }

    /// <summary>
    /// Counts down 3, 2, 1, 0 with one-second waits, then quits. WaitForSeconds uses scaled time,
    /// so at Time.timeScale 0.25 the countdown lasts about 12 real seconds. Application.Quit has no
    /// effect in the Unity editor.
    /// </summary>
    IEnumerator ExitApp()
    {
        NGUITools.SetActive (exitingAppWindow.gameObject, true);
        exitingAppLabel.text = "Exiting App in... 3";
        yield return new WaitForSeconds (1);
        exitingAppLabel.text = "Exiting App in... 2";
        yield return new WaitForSeconds (1);
        exitingAppLabel.text = "Exiting App in... 1";
        yield return new WaitForSeconds (1);
        exitingAppLabel.text = "Exiting App in... 0";
        Application.Quit ();
    }

	/// <summary>
	/// Zeroes total purchases, saves, then posts both the VIP bar and the stats notifications so
	/// dependent displays redraw.
	/// </summary>
	void OnResetVipLevelButtonClicked(GameObject sender){
		App.Player.TotalPurchase = 0;
		App.Player.SaveState();
		NotificationCenter.DefaultCenter.PostNotification (this, "UpdatePlayerVIPBar");
		NotificationCenter.DefaultCenter.PostNotification (this, "UpdatePlayerStats");
	}

	void NextLTOButtonClicked(GameObject sender){
	}

	/// <summary>
	/// Clears TotalPurchase and no_ads and saves without posting any notification, so open displays
	/// are not told about the change.
	/// </summary>
	void ResetPurchasesButtonClicked(GameObject sender){
		App.Player.TotalPurchase = 0;
		App.Player.no_ads = 0;
		App.Player.SaveState();
	}

	/// <summary>
	/// Returns without change at level 1 or below, so level never goes under 1 from this button.
	/// Economy.setLevel is kept in step after saving.
	/// </summary>
	void OnLevelDownButtonClicked(GameObject sender)
	{
		if (App.Player.level <= 1) 
			return;

		App.Player.level--;
		App.Player.SaveState();
		Economy.setLevel(App.Player.level);
        UpdatePlayerStats();
		NotificationCenter.DefaultCenter.PostNotification (this, "UpdatePlayerStats");
	}

	/// <summary>
	/// No upper bound; each click adds one level and resyncs Economy.
	/// </summary>
	void OnLevelUpButtonClicked(GameObject sender)
	{
		App.Player.level += 1;
		App.Player.SaveState();
		Economy.setLevel(App.Player.level);
        UpdatePlayerStats();
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
    }

    /// <summary>
    /// AddCredits takes a delta, so adding the negated balance brings credits to 0, e.g. -750 for a
    /// balance of 750.
    /// </summary>
    void ResetCreditsButtonClicked(GameObject sender)
    {
        App.Player.AddCredits(-App.Player.credits);
        App.Player.SaveState();
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
    }

    /// <summary>
    /// A positive balance is doubled by adding itself, e.g. 250 becomes 500. A zero or negative
    /// balance gets 100 added, e.g. 0 becomes 100 and -50 becomes 50.
    /// </summary>
    void DoubleCreditsButtonClicked(GameObject sender)
    {
        if (App.Player.credits > 0)
            App.Player.AddCredits(App.Player.credits);
        else
            App.Player.AddCredits(100);

        App.Player.SaveState();
        NotificationCenter.DefaultCenter.PostNotification (this, "UpdatePlayerStats");
    }

    /// <summary>
    /// Zeroes keys on Player.Properties and saves Properties rather than the whole player state.
    /// </summary>
    void ResetKeysButtonClicked(GameObject sender)
    {
        App.Player.Properties.keys = 0;
        App.Player.Properties.Save();
        NotificationCenter.DefaultCenter.PostNotification (this, "UpdatePlayerStats");
    }

    /// <summary>
    /// Doubles a positive key count, e.g. 30 becomes 60; zero or negative becomes exactly 100.
    /// </summary>
    void DoubleKeysButtonClicked(GameObject sender)
    {
        if (App.Player.Properties.keys > 0)
        {
            App.Player.Properties.keys *= 2;
        }
        else
        {
            App.Player.Properties.keys = 100;
        }

        App.Player.Properties.Save();
        NotificationCenter.DefaultCenter.PostNotification (this, "UpdatePlayerStats");
    }

    /// <summary>
    /// Empties the Eggs collection and saves Properties.
    /// </summary>
    void ResetEggsButtonClicked(GameObject sender)
    {
        App.Player.Properties.Eggs.Clear();
        App.Player.Properties.Save();
        NotificationCenter.DefaultCenter.PostNotification (this, "UpdatePlayerStats");
    }

    void AddEggButtonClicked(GameObject sender)
    {
        if (App.Player.Properties.keys > 0)
        {
            App.Player.Properties.keys *= 2;
        }
        else
        {
            App.Player.Properties.keys = 100;
        }

        App.Player.Properties.Save();
        NotificationCenter.DefaultCenter.PostNotification (this, "UpdatePlayerStats");
    }

    /// <summary>
    /// Each daily goal cheat first changes goal state through DailyGoalsManager, then clears the
    /// window queue so that the daily goals window opens immediately instead of waiting behind
    /// queued windows.
    /// </summary>
    private void OnResetDailyGoalButtonClicked(GameObject sender)
    {
        DailyGoalsManager.Instance.QAHACKResetDailyGoals();
        AbstractWindowsManager.Instance.ClearQueueAndDisableCurrentWindow();
        ConnectionlessPopupManager.EnableWindow<DailyGoalsWindow>(131);
    }

    private void OnRandomDailyGoalButtonClicked(GameObject sender)
    {
        DailyGoalsManager.Instance.QAHACKResetRandomDailyGoals();
        AbstractWindowsManager.Instance.ClearQueueAndDisableCurrentWindow();
        ConnectionlessPopupManager.EnableWindow<DailyGoalsWindow>(131);
    }

    private void OnFinishDailyGoalButtonClicked(GameObject sender)
    {
        DailyGoalsManager.Instance.QAHACKCompleteAllGoals();
        AbstractWindowsManager.Instance.ClearQueueAndDisableCurrentWindow();
        ConnectionlessPopupManager.EnableWindow<DailyGoalsWindow>(131);
    }

    public void ShowButtonLevelLoaderDebuggers(GameObject sender)
    {
        Debug.Log("Button Level Loaders no longer exist!");
    }

    /// <summary>
    /// Queues every scheduled notification at once through ScheduleNotificationManager.
    /// </summary>
    void ForceNotifications(GameObject sender)
    {
        ScheduleNotificationManager.QueueAllNotifications();
    }

	/// <summary>
	/// Calls allowForceWin first, then flips debugAllowWins, so each click inverts the flag.
	/// </summary>
	void ForceBlackjackClicked (GameObject sender)
	{
		Blackjack.Instance.allowForceWin ();
		if (Blackjack.Instance.debugAllowWins)
			Blackjack.Instance.debugAllowWins = false;
		else
			Blackjack.Instance.debugAllowWins = true;
	}

	/// <summary>
	/// The rewarded-video callback is assigned before the popup opens and ads are forced, so a
	/// completed video grants Blackjack.ApplyBonus.
	/// </summary>
	void TriggerIncentiveAdClicked (GameObject sender)
	{
		AdsWrapper.RewardedVideosCallback = Blackjack.Instance.ApplyBonus;
		ConnectionlessPopupManager.EnableWindow<WatchVideosPopupStandalone>(128);
		AdsWrapper.ForceAdsToShow ();
	}
    
	/// <summary>
	/// The checkbox state is copied straight into the engine flag; unchecking sets it back to
	/// false.
	/// </summary>
	void ToggleForceFreeSpinsButtonClicked (bool value)
	{
		SlotsEngine.Instance.debugForceFreespin = value;
	}

    void ToggleForceLineButtonClicked(bool value)
    {
        SlotsEngine.Instance.debugForceFixed = value;
    }

    /// <summary>
    /// Reuses a DebugBackend found in the scene, otherwise adds one to this GameObject, then sets
    /// activate so it starts working.
    /// </summary>
    public void DebugBackend(GameObject sender)
    {
        Debug.Log("Debug Backend (SlotsApp)");

        var debugBackend = FindObjectOfType(typeof(DebugBackend)) as DebugBackend;

        if (debugBackend == null)
        {
            debugBackend = gameObject.AddComponent<DebugBackend>();
        }

        if (debugBackend != null)
            debugBackend.activate = true;
    }

    /// <summary>
    /// If no AuditTracker is found, one is created on a new GameObject whose local variable hides
    /// the component's own gameObject property. The tracker is then activated.
    /// </summary>
    void DebugEvents(GameObject sender)
    {
        Debug.Log("Debug Events");

        var auditTracker = FindObjectOfType(typeof(AuditTracker)) as AuditTracker;

        if (auditTracker == null)
        {
            var gameObject = new GameObject();
            gameObject.AddComponent<AuditTracker>();
            auditTracker = gameObject.GetComponent<AuditTracker>();
        }

        if (auditTracker != null)
            auditTracker.activate = true;
    }

	/// <summary>
	/// Resets goals and clears OtherWindowsManager's queue, without opening the goals window.
	/// </summary>
	void ResetDailyGoals (GameObject sender)
	{
		DailyGoalsManager.Instance.QAHACKResetDailyGoals ();
		OtherWindowsManager.Instance.ClearQueueAndDisableCurrentWindow ();
	}

    /// <summary>
    /// Moves the last collect time back ten periodic intervals. For example, an interval of 3600
    /// seconds puts it 36000 seconds, ten hours, in the past. Returns with an error log if
    /// App.Player is null.
    /// </summary>
    public void ResetBonusCollect(GameObject sender) 
    {
        Debug.Log("Reseting bonus collect (last_daily_credits)");
        if (App.Player == null)
        {
            Debug.LogError("App.Player is null");
            return;
        }
        App.Player.last_daily_credits = System.DateTime.UtcNow.AddSeconds(Economy.periodicIntervalSeconds * -10);
        App.Player.SaveState();
    }

	public void ToggleScratcherIteration(bool scratcherIterationToggle)
	{
		ScratchCardHandler.toggleIter = scratcherIterationToggle;
	}

	/// <summary>
	/// Maps the clicked button to a Time.timeScale value and mirrors it in the label; an
	/// unrecognized sender changes nothing. Time.timeScale also scales WaitForSeconds and
	/// Time.deltaTime everywhere in the game.
	/// </summary>
	private void TimeScaleSliderChange(GameObject sender)
	{
		if (sender == timePlusQuarter) {
			timeScaleValue.Label.text = ".25";
			Time.timeScale = 0.25f;
		} else if (sender == timePlusHalf) {
			timeScaleValue.Label.text = ".5";
			Time.timeScale =  0.5f;
		} else if (sender == timePluseThreeQuarter) {
			timeScaleValue.Label.text = ".75";
			Time.timeScale = 0.75f;
		} else if (sender == timeOne) {
			timeScaleValue.Label.text = "1";
			Time.timeScale = 1;
		}else if (sender == timePlusOneAndHalf) {
			timeScaleValue.Label.text = "1.5";
			Time.timeScale = 1.5f;
		}else if (sender == timePlusTwo) {
			timeScaleValue.Label.text = "2";
			Time.timeScale = 2;
		}
	}
	
    void PurchaseNoAds(GameObject sender)
    {
    }

    /// <summary>
    /// Delegates to Player.Properties.ResetLastMoreGames after a warning log.
    /// </summary>
    void ResetMoreGamesClick(GameObject sender)
    {
        Debug.LogWarning("CS: RESET MORE GAMES");
        App.Player.Properties.ResetLastMoreGames();
    }

    /// <summary>
    /// Depends on generate having created vipFridayDynamicHUD.
    /// </summary>
    void ShowVipDebug(GameObject sender)
    {
        NGUITools.SetActive(vipFridayDynamicHUD.gameObject, true);
    }

    /// <summary>
    /// FindObjectOfType searches only active objects, so nothing happens unless a
    /// VipRecognitionFriday is active in the scene.
    /// </summary>
    void ShowVIPRecognitionFriday(GameObject sender)
    {
        var vipFridayReccognition = FindObjectOfType(typeof(VipRecognitionFriday)) as VipRecognitionFriday;
        if(vipFridayReccognition != null)
            vipFridayReccognition.DebugHackShowFridayAward();
    }

    /// <summary>
    /// Calls the static VipRecognitionFriday.Reset, so it works even when no instance is in the
    /// scene.
    /// </summary>
    private void ResetVIPRecognitionFriday(GameObject sender)
    {
        VipRecognitionFriday.Reset();
    }

    private void RefreshVipPerk(GameObject sender)
    {
    }

    void ToggleJackpotWheelButtonClicked(bool value)
    {
    }

    /// <summary>
    /// Toggles based on activeInHierarchy, so each click flips the FPS panel between shown and
    /// hidden.
    /// </summary>
    void OnToggleFPS(GameObject sender)
    {
        NGUITools.SetActive (debugFPSPanel.gameObject, !debugFPSPanel.gameObject.activeInHierarchy);
    }

    /// <summary>
    /// Uses the same flip pattern as OnToggleFPS, for the memory panel.
    /// </summary>
    void OnToggleMemoryUse(GameObject sender)
    {
        NGUITools.SetActive (debugMemoryPanel.gameObject, !debugMemoryPanel.gameObject.activeInHierarchy);
    }

    void OnClickSwitchToWhiteListedDevice(GameObject sender)
    {
	}

	/// <summary>
	/// Clears and refreshes the info panel before activating it, so it opens with fresh data rather
	/// than the last contents.
	/// </summary>
	void OnClickDebugInfoPanel(GameObject sender)
	{
		if (debugInfoPanel)
		{
			debugInfoPanel.Clear();
			debugInfoPanel.DebugInfoPanelInitialRefresh();
			NGUITools.SetActive(debugInfoPanel.gameObject, true);
		}
		else
		{
			Debug.LogError("Couldn't find debugInfoPanel. No cheats for you!");
		}
	}


	/// <summary>
	/// hoverInfo stays empty, so the HUD shows only the header followed by a newline. Display is
	/// gated on debugInfoPanel being assigned.
	/// </summary>
	void OnClickTrackersInfoPanel(GameObject sender)
	{
        string hoverInfo = string.Empty;

		if (debugInfoPanel) {
			trackersInfoDynamicHUD.Clear();
			trackersInfoDynamicHUD.AddInfo ("Trackers Status", "\n" + hoverInfo);
			NGUITools.SetActive (trackersInfoDynamicHUD.gameObject, true);
		}
	}

	void OnClickAdNetworksInfoPanel(GameObject sender)
	{
		string hoverInfo = string.Empty;
		
		if (debugInfoPanel) {
			trackersInfoDynamicHUD.Clear();
			trackersInfoDynamicHUD.AddInfo ("Ad Networks Status", "\n" + hoverInfo);
			NGUITools.SetActive (trackersInfoDynamicHUD.gameObject, true);
		}
	}

	/// <summary>
	/// Same pattern as the tracker and ad network buttons, with two newlines after the header.
	/// </summary>
	void OnClickPurchaseBridgeInfoPanel(GameObject sender)
	{
		string hoverInfo = string.Empty;
		
		if (debugInfoPanel) {
			trackersInfoDynamicHUD.Clear();
			trackersInfoDynamicHUD.AddInfo ("Purchase Bridge Status", "\n\n" + hoverInfo);
			NGUITools.SetActive (trackersInfoDynamicHUD.gameObject, true);
		}
	}

	/// <summary>
	/// Fetches a text log through the Android Java bridge: it calls the helper class's static
	/// instance method, then its getGitHubLog method. Each newline in the result is doubled before
	/// display, e.g. "a\nb" becomes "a\n\nb".
	/// </summary>
	void OnClickGithubInfoPanel(GameObject sender)
	{
		string hoverInfo = string.Empty;
        
		//===========BRIDGE INFO
		
		AndroidJavaClass activityHelper = new AndroidJavaClass ("com.pririto.helpers.ActivityHelper");

		AndroidJavaObject ahi = activityHelper.CallStatic<AndroidJavaObject> ("instance");

		hoverInfo = ahi.Call<string>("getGitHubLog");

		//===========END BRIDGE INFO
		
		
		if (debugInfoPanel) {
			trackersInfoDynamicHUD.Clear();
			trackersInfoDynamicHUD.AddInfo ("Github Log", "\n\n" + hoverInfo.Replace("\n","\n\n"));
			NGUITools.SetActive (trackersInfoDynamicHUD.gameObject, true);
		}
	}

	/// <summary>
	/// Only activates the player info HUD; its rows were registered in generate.
	/// </summary>
	void OnClickRandomHud(GameObject sender)
	{
		if (playerInfoDynamicHUD)
		{
			NGUITools.SetActive (playerInfoDynamicHUD.gameObject, true);
		}
		else
		{
			Debug.LogError ("Couldnt find randomHud. Haha, no window info for you!");
		}
	}

	/// <summary>
	/// The debug windows opened from here also hide the tweak panel so they are not covered by it.
	/// </summary>
	void OnClickDebugQueuedWindows(GameObject sender)
	{
		if (debugQueuedWindowsPanel)
		{
			NGUITools.SetActive (debugQueuedWindowsPanel.gameObject, true);
			ScriptedDebugPanel.Instance.ShowDebugTweakPanel(false);
		}
		else
		{
			Debug.LogError ("Couldnt find debugQueuedWindowsPanel. Haha, no window info for you!");
		}
	}

	void OnClickDebugSlotsEngine(GameObject sender)
	{
		if (debugSlotsEngine)
		{
			NGUITools.SetActive (debugSlotsEngine.gameObject, true);
			ScriptedDebugPanel.Instance.ShowDebugTweakPanel(false);
		}
		else
		{
			Debug.LogError ("Couldnt find debugQueuedWindowsPanel. Haha, no window info for you!");
		}
	}

    void OnClickDebugLastHit(GameObject sender)
    {
        if (debugLastHit) {
            NGUITools.SetActive(debugLastHit.gameObject, true);
            ScriptedDebugPanel.Instance.ShowDebugTweakPanel(false);
        } else {
            Debug.LogError("Couldnt find debugLastHit. Haha, no window info for you!");
        }
    }

    /// <summary>
    /// Clears the sample data held by the current machine.
    /// </summary>
    void OnResetSamplingClick(GameObject sender)
	{
		SlotsEngine.Instance.machine.ResetSampling ();
	}

	/// <summary>
	/// Hides the panel, then picks a sample count from the sender's name, defaulting to 1000. The
	/// checks run in order and a later match overwrites an earlier one; "10k", "100k" and "1M" do
	/// not contain one another's text, so each name matches only its own size. CancelInvoke stops
	/// pending Invoke calls on this component but not running coroutines.
	/// </summary>
	void OnSamplerButtonClick(GameObject sender)
	{
		ScriptedDebugPanel.Instance.ShowDebugTweakPanel (false);
		int samplesToRun = 1000;
		if (sender.name.Contains ("1k"))
			samplesToRun = 1000;
		if (sender.name.Contains ("10k"))
			samplesToRun = 10000;
		if (sender.name.Contains ("100k"))
			samplesToRun = 100000;
		if (sender.name.Contains ("1M"))
			samplesToRun = 1000000;
		CancelInvoke ();
		StartCoroutine (RunSamples (samplesToRun));
	}

	void OnIncrementBet(GameObject sender)
	{
		SlotsEngine.Instance.IncrementBet ();
	}

	void OnDecrementBet(GameObject sender)
	{
		SlotsEngine.Instance.DecrementBet ();
	}

	/// <summary>
	/// Waits 0.2 seconds of scaled time, so the panel hide can take effect, before the blocking
	/// SampleSpins call.
	/// </summary>
	IEnumerator RunSamples (int samplesToRun)
	{
		yield return new WaitForSeconds (0.2f);
		SlotsEngine.Instance.SampleSpins (samplesToRun);
	}
	
	/// <summary>
	/// Stops at GetMaxVIPLevel. Otherwise it adds the points still needed for the current level,
	/// saves, and notifies the VIP bar and stats listeners.
	/// </summary>
	void AddVipLevel(GameObject sender)
	{
		if (VipHandler.Instance.GetVIPLevel() >= VipHandler.Instance.GetMaxVIPLevel()) 
			return;
		App.Player.VipPonts += VipHandler.Instance.GetTotalPointsToEarnThisLevel();
		App.Player.SaveState();
		NotificationCenter.DefaultCenter.PostNotification (this, "UpdatePlayerVIPBar");
		NotificationCenter.DefaultCenter.PostNotification (this, "UpdatePlayerStats");
	}

	/// <summary>
	/// Sets points instead of subtracting them. At level 0 it does nothing; at level 1 points
	/// become 0; at level L above 1 they become GetRequiredPointsByIndex(L-2), e.g. level 3 reads
	/// index 1.
	/// </summary>
	void DeductVipLevel(GameObject sender)
	{
		if (VipHandler.Instance.GetVIPLevel() <= 0) 
			return;
		
		App.Player.VipPonts = VipHandler.Instance.GetVIPLevel() > 1 ? VipHandler.Instance.GetRequiredPointsByIndex(VipHandler.Instance.GetVIPLevel()-2) : 0;
		App.Player.SaveState();
		NotificationCenter.DefaultCenter.PostNotification (this, "UpdatePlayerVIPBar");
		NotificationCenter.DefaultCenter.PostNotification (this, "UpdatePlayerStats");
	}
	
	/// <summary>
	/// The ad buttons each delegate to one static AdsWrapper method and hold no state here.
	/// </summary>
	void ForceAdsToShow(GameObject sender)
	{
		AdsWrapper.ForceAdsToShow();
	}
	
	void ForceVideoAdsToShow(GameObject sender)
	{
		AdsWrapper.ForceVideoAdsToShow();
	}
	
	void ForceChartboostAdsToShow(GameObject sender)
	{
		AdsWrapper.ForceChartboostOnly();
	}

	void ForceApplovinAdsToShow(GameObject sender)
	{
		AdsWrapper.ForceApplovinOnly();
	}
	
	/// <summary>
	/// Requires a DateTimeCheat component on this GameObject; the date label is refreshed after the
	/// reset.
	/// </summary>
	void OnResetDays(GameObject sender)
	{
		GetComponent<DateTimeCheat>().ResetDays(sender);
		currentDate.Label.text = DateTimeCheat.GetSimulatedDate();
	}

	/// <summary>
	/// Maps the clicked button to a day offset of ±21, ±14 or ±1 on the DateTimeCheat component.
	/// The quiet pair passes false as well. An unmatched sender changes no date but still refreshes
	/// the label.
	/// </summary>
	void AddDays(GameObject sender)
	{
		if(sender == plus21days)
			GetComponent<DateTimeCheat>().AddDays(21);
		else if(sender == minus21days)
			GetComponent<DateTimeCheat>().AddDays(-21);
		else if(sender == plus14days)
			GetComponent<DateTimeCheat>().AddDays(14);
		else if(sender == minus14days)
			GetComponent<DateTimeCheat>().AddDays(-14);
		else if(sender == plus1days)
			GetComponent<DateTimeCheat>().AddDays(1);
		else if(sender == minus1days)
			GetComponent<DateTimeCheat>().AddDays(-1);
		else if(sender == plus1daysQuiet)
			GetComponent<DateTimeCheat>().AddDays(1,false);
		else if(sender == minus1daysQuiet)
			GetComponent<DateTimeCheat>().AddDays(-1,false);

		currentDate.Label.text = DateTimeCheat.GetSimulatedDate();
	}

	/// <summary>
	/// Builds one symbol string per reel from the reel button labels, in reel order, and assigns
	/// the array to the engine. reelButtons must hold at least numberOfReels entries, or indexing
	/// it throws.
	/// </summary>
	void SetFixedResults()
	{
		string[] arrangement = new string[SlotsEngine.Instance.machine.numberOfReels];
		for (int i=0; i<arrangement.Length; i++) {
			arrangement[i] = GetButtonLabel (reelButtons[i]).text;
		}
		SlotsEngine.Instance.debugFixedResults = arrangement;
	}
	
	/// <summary>
	/// Returns the first UILabel among the button's children, including inactive ones. A button
	/// with no UILabel makes the index 0 lookup throw.
	/// </summary>
	UILabel GetButtonLabel(GameObject button)
	{
		Object[] labels = button.GetComponentsInChildren (typeof(UILabel), true);
		return (UILabel)labels [0];
	}
	
	/// <summary>
	/// Sets the fixed-result flag and immediately pushes the current reel labels, so the flag and
	/// the array are set together.
	/// </summary>
	void OnCheatEnabledCheckboxClicked(bool value)
	{
		SlotsEngine.Instance.debugForceFixed = value;
		SetFixedResults ();
	}
	
	void OnForceFreespinClicked(bool value)
	{
		SlotsEngine.Instance.debugForceFreespin = value;
	}
	
	void OnForceMinigameClicked(bool value)
	{
		SlotsEngine.Instance.debugForceMinigame = value;
	}
	
	void OnForceScatterClicked(bool value)
	{
		SlotsEngine.Instance.debugForceScatter = value;
	}

	/// <summary>
	/// Writes PlayerScore's fast experience flag from the checkbox value.
	/// </summary>
	void OnEarnFastExperienceClicked(bool value)
	{
		PlayerScore.Instance.forceFastExp = value;
	}
	
	/// <summary>
	/// Advances the clicked reel's symbol to the next one in sorted order, wrapping around. Sort
	/// reorders the machine's own allSymbols list. With sorted symbols A, B, C, a label of C is at
	/// index 2, and (2+1)%3 = 0 gives A; a label not in the list gives -1, then 0. An empty symbol
	/// list makes the modulo divide by zero.
	/// </summary>
	void OnSetToNextSymbol(GameObject sender)
	{
		SlotsEngine.Instance.machine.allSymbols.Sort ();
		string[] machineSymbols = SlotsEngine.Instance.machine.allSymbols.ToArray ();
        
		int index = System.Array.IndexOf(machineSymbols, GetButtonLabel(sender).text);

        index = (index + 1) % machineSymbols.Length;
		GetButtonLabel (sender).text = machineSymbols [index];
		// Pushes the new arrangement to the engine after every click.
		SetFixedResults ();
	}
	
}
