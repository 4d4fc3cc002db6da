using System.Text.RegularExpressions;

/// <summary>
/// Sets up the game's tracking at start: the currency events that the tracker adds up (the common
/// ones here, the game's own in initializeSpecificEvents), the button and property logs, and the
/// interstitial rules that AdsWrapper applies: an ad every GamesToShowAds games, where the game's
/// own rule (GameSpecificAdLogic) allows it.
/// </summary>
public class TrackingComponent : AppComponent
{
	public TrackingComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName)
	{
		componentName = "TrackingComponent";
	}

	public override bool RunInMainThread
	{
		get
		{
			return true;
		}
	}

	protected CurrencyTracker currencyTracker
	{
		get
		{
			return App.Tracker.currencyTracker;
		}
	}

	public override void initializeOnMainThread()
	{
		foreach (string currencyEvent in new string[] { Events.SPIN_SPEND, Events.SPIN_WIN, Events.FREE_SPIN_WIN, Events.TOURNAMENT_SPEND, Events.DUEL_WIN, Events.PERIODIC_CREDITS, Events.MEGABONUS_CREDITS })
		{
			currencyTracker.AddEvent(new Regex(string.Format("{0} *", currencyEvent)), "Amount");
		}
		initializeSpecificEvents();

		UIButtonLogManager.Init(App.Tracker);
		PropertyLogManager.Init(App.Tracker);

		AdsWrapper.GamesToShowInterstitials = GamesToShowAds;
		AdsWrapper.specificGameLogic = GameSpecificAdLogic;
	}

	protected virtual void initializeSpecificEvents()
	{
	}

	protected virtual int GamesToShowAds
	{
		get
		{
			return 10;
		}
	}

	protected virtual bool GameSpecificAdLogic()
	{
		return true;
	}
}
