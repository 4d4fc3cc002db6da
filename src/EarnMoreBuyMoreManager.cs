/*
 * Toggles a buy-more button and an earn-more button according to whether the player is a purchaser
 * and whether the "WATCH VIDEOS" feature is unlocked. Awake subscribes to four notifications. Each
 * of those handlers, like Start and OnEnable, just reruns Check, so the buttons are recomputed
 * after purchases, data loads, server updates and level-ups.
 */
using UnityEngine;

public class EarnMoreBuyMoreManager : OnDataReadySubscriber {

	public GameObject		BuyMoreButton;
	public GameObject		EarnMoreButton;
	/// <summary>
	/// When true, a non-purchaser still sees the buy-more button; in the branches below, purchasers
	/// see it either way.
	/// </summary>
	[SerializeField]
	private bool			showBuyMoreForNonPurchasers = false;
	/// <summary>
	/// Chooses which branch of Check runs: false makes the calls with no null checks, true skips
	/// any button reference that is null.
	/// </summary>
	[SerializeField]
	private bool			buttonsCanBeNull = false;
	
	void Awake() {
		NotificationCenter.DefaultCenter.AddObserver(this, "OnPurchaseCompleted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnServerUpdate");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelUp");
	}
	
	void Start() {
		Check();
	}

	void OnLevelUp() {
		Check();
	}

	void OnServerUpdate() {
		Check();
	}
	
	void OnEnable() {
		Check();
	}
	
	void OnPurchaseCompleted() {
		Check();
	}
	
	void OnDataReady() {
		Check();
	}

	public void Check() {
		if(!buttonsCanBeNull) {
			if(AdsWrapper.IsPurchaser()) {
				NGUITools.SetActive(BuyMoreButton, true);
				NGUITools.SetActive(EarnMoreButton, false);		
			}else{
				if(FeatureLocker.IsFeatureUnlocked("WATCH VIDEOS", 3)){
					NGUITools.SetActive(BuyMoreButton, showBuyMoreForNonPurchasers);
					NGUITools.SetActive(EarnMoreButton, true);	
				}else{
					NGUITools.SetActive(BuyMoreButton, showBuyMoreForNonPurchasers);
					NGUITools.SetActive(EarnMoreButton, false);
				}
			}
		}else{
			if(AdsWrapper.IsPurchaser()) {
				if(null != BuyMoreButton)
					NGUITools.SetActive(BuyMoreButton, true);
				if(null != EarnMoreButton)
					NGUITools.SetActive(EarnMoreButton, false);		
			}else{
				if(FeatureLocker.IsFeatureUnlocked("WATCH VIDEOS", 3)){
					if(null != BuyMoreButton)
						NGUITools.SetActive(BuyMoreButton, showBuyMoreForNonPurchasers);
					if(null != EarnMoreButton)
						NGUITools.SetActive(EarnMoreButton, true);	
				}else{
					if(null != BuyMoreButton)
						NGUITools.SetActive(BuyMoreButton, showBuyMoreForNonPurchasers);
					if(null != EarnMoreButton)
						NGUITools.SetActive(EarnMoreButton, false);
				}
			}
		}

		// Runs after whichever branch was taken and sets both buttons again, so for every non-null
		// button these two values are the ones left in place when Check returns.
		if(null != BuyMoreButton)
			NGUITools.SetActive(BuyMoreButton, showBuyMoreForNonPurchasers);
		if(null != EarnMoreButton)
			NGUITools.SetActive(EarnMoreButton, false);
	}
}
