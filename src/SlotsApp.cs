using UnityEngine;
using System;
using System.Collections.Generic;
using pririto.storage;

/// <summary>
/// The slots game's App, on the object "SlotsApp_&lt;game&gt;" that the lobby scene holds (the one
/// GameAppBootstrapper looks for): its components, the server's data paths it reads, and its start.
/// </summary>
public class SlotsApp : App
{
	public const string SPECIALS = "specials";

	// Used to call native code
	private static string NATIVE_CALLBACKS = "NativeCallbacks";

	public AllTheGames game = AllTheGames.SlotsLite;

	public override List<Type> GameComponents {
		get {
			return new List<Type> {
					typeof(PurchasesComponent),		// Sets isPurchaser which controls if we should display ads.
					typeof(TrackingComponent),
					typeof(AdsComponent),
					typeof(UpdatePromptComponent),
					typeof(FacebookComponent),
					typeof(LocalNotificationsComponent),
					typeof(NativeLeaderboardsComponent),
					typeof(GooglePlayServicesComponent),
					typeof(ViralComponent),
					typeof(DeeplinkComponent)
			};
		}
	}

	public override System.Object[] GameComponentArguments {
		get {
			return new System.Object[] { game.ToString(), NATIVE_CALLBACKS };
		}
	}

	public override Dictionary<string, Type> DataPaths {
		get {
			return new Dictionary<string, Type>
			{
				{ SPECIALS, typeof(SpecialsModel) },
				{ "store_items", typeof(StoreItemsModel) },
				{ "power_items", typeof(PowerItemsModel) },
				{ "packages", typeof(PackagesModel) },
				{ "locations", typeof(LocationsModel) },
				{ "promotions", typeof(PromotionsModel) },
				{ "scrapbooks", typeof(ScrapbooksModel) }
			};
		}
	}

	public override void startApp() {

		Debug.Log("Slots Application. Application started.");

		// The slots game's bets are shares of the player's credits.
		Economy.usingPercentageBets = true;

		// The level the player starts at, which the level-up reward owes nothing below.
		ResourceManager.firstLevelOnLoad = App.Player.level;

		// Set the language.
		SetLanguageFromOS i18n = FindObjectOfType(typeof(SetLanguageFromOS)) as SetLanguageFromOS;
		if (i18n != null)
		{
			i18n.SetupLanguage();
		}

		// Makes sure this is around
		if (BackButtonController.Instance == null)
		{
			D.LogClientError("Did not find or create the BackButtonController");
		}
	}
}
