/*
 * Sets up the ad networks on the main thread in a fixed order: the shared AdsWrapper first, then
 * Chartboost with the app ID and signature from App.Config, then AppLovin bound to this
 * component's game object. It then logs the elapsed milliseconds and shows a prestitial. Resuming
 * from pause shows another prestitial, and each server update, initial or later, refreshes
 * AdsWrapper.
 */
using P31.PartnerSDKs.Chartboost;
using System;
using pririto.plugins;
using pririto.storage;
using UnityEngine;

public class AdsComponent : AppComponent
{
    private bool initializedChartboost = false;
    private ChartboostPlugin chartboost;
    private bool amazonAdsInitialized = false;
    private bool applovinInitialized = false;

    public AdsComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName) {
        componentName = "AdsComponent";
    }

    public override bool RunInMainThread {
        get {
            return true;
        }
    }

    public bool ChartboostInitialized {
        get {
            return initializedChartboost;
        }
    }

    public void InitializeChartboost() {
        Debug.Log("GB: Chartboost init!");
        chartboost = new ChartboostPlugin(App.Config.Key("chartboostAppId"), App.Config.Key("chartboostAppSignature"));
        // The flag is set only after the plugin constructor returns, so an exception there leaves
        // ChartboostInitialized false.
        initializedChartboost = true;
    }

    public bool AmazonAdsInitialized {
        get {
            return false;
        }
    }

    public void InitializeAmazonAds() {
    }

    public bool AppLovinInitialized {
        get {
            return applovinInitialized;
        }
    }

    public void InitializeAppLovin() {
        Debug.Log("GB: Applovin init!");
        AppLovinWrapper.Init(this.GAME_OBJECT_NAME);
        applovinInitialized = true;
    }

    public override void initializeOnMainThread() {
        var startTime = System.DateTime.UtcNow;

        AdsWrapper.Init();
        Debug.Log("GB: AdsComponent init!");
        InitializeChartboost();

        InitializeAppLovin();
        // The time is measured before ShowPrestitial, so the figure covers only initialisation.
        Debug.Log("PROFILING :: AdsComponent ends in " + ((System.DateTime.UtcNow - startTime).TotalMilliseconds));
        AdsWrapper.ShowPrestitial();
    }

    public override void onApplicationPause(bool pauseStatus) {
        // We want to ensure unpausing always shows one
        if (!pauseStatus) {
            AdsWrapper.ShowPrestitial();
        }
    }

    public override void onInitialServerUpdate() {
        AdsWrapper.Update();
    }

    public override void onServerUpdate() {
        AdsWrapper.Update();
    }
}
