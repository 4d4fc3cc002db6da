/*
 * Sets up the blackjack game on top of the App base class. It supplies the component types to
 * start, the arguments passed to them, the data path for specials and a data handler backed by
 * storage. At startup it sets the language, posts EVENT_DATA_READY and creates the NGUI pool. Each
 * server data update reposts the data-ready notifications. The first update also runs the initial
 * component update and asks for loading taps, while later updates only refresh components.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using blackjack;
using pririto.storage;
using pririto.gui;
using swipe=pririto.gui.swipe;

public class BlackjackApp : App
{
	public const string GAME_OBJECT_NAME = "BlackjackAppMainObject";
	
	// Variables
	private static BlackjackApp mInstance;
	/// <summary>
	/// Looks up the scene's BlackjackApp on first access and caches it. If none is in the scene it
	/// returns null and searches again on the next access.
	/// </summary>
	public static BlackjackApp Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = (BlackjackApp)FindObjectOfType(typeof( BlackjackApp ));
			}
			return mInstance;
		}
	}
	
	[SerializeField] private GameObject AdsPrompt;
	[SerializeField] private GameObject RemoveAdsUpsell;

	private static bool initialServerCall = false;
	private static bool appStarted = false;
	
	public GameNames game;
	
	public const string EVENT_DATA_READY = "OnDataReady";
	public const string REQUEST_LOADING_TAPS = "RequestTapsEvent";
	public const string SPECIALS = "specials";

	public enum BuildEnvironment
	{
		Staging,
		Production
	}

	public enum GameNames
	{
		Blackjack
	}

	// Used to call native code
	private static string NATIVE_CALLBACKS = "NativeCallbacks";

	/// <summary>
	/// Reads the game value from the BlackjackApp component on objectContainer, not from the
	/// instance this is called on.
	/// </summary>
	public static GameNames getGame() {	
		return objectContainer.GetComponent<BlackjackApp>().game;
	}
	
	public static string GameName {
		get {
			return GetGameName(objectContainer.GetComponent<BlackjackApp>().game);
		}
	}

	public override bool LogServer {
		get {
			return true;
		}
	}

	public override List<Type> GameComponents {
		get {
			return new List<Type> {
					typeof(PurchasesComponent),		// Sets isPurchaser which controls if we should display ads.
					typeof(BlackjackTrackingComponent),
					typeof(AdsComponent),
					typeof(UpdatePromptComponent),
					typeof(FacebookComponent),
					typeof(BlackjackDailyGoalComponent),
					typeof(LocalNotificationsComponent),
					typeof(NativeLeaderboardsComponent),
					typeof(GooglePlayServicesComponent),
					typeof(ViralComponent),
					typeof(DeeplinkComponent)
			};
		}
	}

	/// <summary>
	/// Handed to the components in GameComponents: the game's display name and the name of the
	/// object that receives native callbacks.
	/// </summary>
	public override System.Object[] GameComponentArguments {
		get {
			return new System.Object[] { GameName, NATIVE_CALLBACKS };
		}
	}

	public override Dictionary<string, Type> DataPaths {
		get {
			return new Dictionary<string, Type>
			{
				{ SPECIALS, typeof(SpecialsModel) }
			};
		}
	}

	// Var for Blackjack Data Handler
	private static BlackjackDataHandler blackjackDataHandler;

	public static BlackjackDataHandler Data {
		get {
			return blackjackDataHandler;
		}
	}

	public override void startApp() {

		Debug.Log("Blackjack Application. Application started.");

		// Set the language.
		onI18n();
		
		// Posted with this app as sender, after the language has been set up. Later server updates
		// repost it with a null sender through UpdateData.
		NotificationCenter.DefaultCenter.PostNotification(this, BlackjackApp.EVENT_DATA_READY);

		nguiPool = PathologicalGames.PoolManager.Pools.Create ("DefaultNGUI");
		nguiPool.dontReparent = true;

		// Makes sure this is around
		if (BackButtonController.Instance == null)
		{
			D.LogClientError("Did not find or create the BackButtonController");
		}
	}

	/// <summary>
	/// Needs the base app's Storage to exist when this runs. Until then Data returns null.
	/// </summary>
	public override void initCustomBackend ()
	{
		// Initialize the data handler after we have a storage object from the application.
		blackjackDataHandler = new BlackjackDataHandler(Storage, null);
	}
	
	public override void OnServerUpdatedData() {
		
		UpdateData(); 
		
		// UpdateData runs on every server update. The flag is set before the first-time calls, so
		// a server update raised from inside them takes the UpdateComponents path instead of
		// repeating the initial setup.
		if (initialServerCallDone)
		{
			UpdateComponents();
		}
		else
		{
			initialServerCallDone = true;
			
			InitialUpdateComponents();
			
			InitialUpdateData();
		}
	}

	private static void InitialUpdateData()
	{
		NotificationCenter.DefaultCenter.PostNotification(null, REQUEST_LOADING_TAPS);
	}

	private static void UpdateData()
	{
		Debug.Log("BlackjackApp. Updated from server, updating GUI.");
		NotificationCenter.DefaultCenter.PostNotification(null, EVENT_DATA_READY);
		NotificationCenter.DefaultCenter.PostNotification(null, "UpdatedFromServer");
	}
	
	public void onI18n()
	{
		SetLanguageFromOS i18n = FindObjectOfType(typeof(SetLanguageFromOS)) as SetLanguageFromOS;
		
		if (i18n == null)
		{
			Debug.Log ("Did not find i18n, not i18ing");
			return;
		}
		i18n.SetupLanguage();
	}

	/// <summary>
	/// Shows an interstitial on quit, but only when a Player exists.
	/// </summary>
	public void onQuitApp()
	{
		if (Player == null)
			return;
		
		AdsWrapper.ShowInterstitial(InterstitialContext.EXTERNAL_FEATURE);
	}

	/// <summary>
	/// Maps a game value to its display string, and returns null for any value without a case.
	/// </summary>
	private static string GetGameName (GameNames gameName)
	{
		switch (gameName)
		{
			case GameNames.Blackjack:
			return "Blackjack";
		}

		return null;
	}
}
