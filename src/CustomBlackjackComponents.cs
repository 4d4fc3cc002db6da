/*
 * Blackjack versions of the rater and tracking components. The rater takes its update-prompt
 * settings from the stored knobs. The tracker adds hand spend and win events to currency tracking
 * and allows ads only from the ADS feature's unlock level.
 */
using System.Text.RegularExpressions;

using UnityEngine;

using pririto.storage;
using pririto.plugins;

public class BlackjackAppRaterComponent : AppRaterComponent {
    public BlackjackAppRaterComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName) {
        componentName = "BlackjackAppRaterComponent";
    }
    public override JsonDictionary UpdatePromptConfig {
        get {
            return App.Storage.getKnobs().getUpdatePromptConfiguration();
        }
    }
}


public class BlackjackTrackingComponent : TrackingComponent {
    public BlackjackTrackingComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName) {
        componentName = "BlackjackTrackingComponent";
    }

    protected override void initializeSpecificEvents()
    {
        // The pattern is the event name followed by zero or more spaces and is unanchored, so it
        // matches any event name that contains it.
        currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.HAND_SPEND)), "Amount");
        currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.HAND_WIN)), "Amount");
    }

    protected override int GamesToShowAds {
        get {
            return 20;
        }
    }

    protected override bool GameSpecificAdLogic()
    {
        int minimumLevel = 1;
        if (FeatureLocker.Instance != null) {
            var adsFeature = FeatureLocker.Instance.GetFeatureFromName("ADS");
            if (adsFeature != null) {
                minimumLevel = adsFeature.unlockLevel;
            }            
        }

        // For example, with an ADS unlock level of 5, a level 3 player gets false and a level 5
        // player gets true. Without a FeatureLocker instance or an ADS feature, the bar stays at
        // 1.
        if (App.Player.level < minimumLevel) {
            return false;
        }

        return true;
    }
    
}
