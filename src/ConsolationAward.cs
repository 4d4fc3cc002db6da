/*
 * Records a pending credit award worth a quarter of the credits in the last purchased package, and
 * keeps it in PlayerPrefs so it survives restarts. Purchase listeners are attached once, after the
 * data-ready notification. GetReadyToGrantLowCreditAward sets a shared static flag, so the next
 * spin-end notification calls TryShowConsolation. That call shows the popup only for players above
 * the whale threshold, then clears the stored award.
 */
using UnityEngine;
using System;

//Extra credits for people who buy lower priced packages, triggered from startup or spin end
public class ConsolationAward : MonoBehaviour
{
	private bool isInitialized = false;

	/// <summary>
	/// Static so the public static entry point can arm it and the instance's spin-end handler can
	/// read and clear it.
	/// </summary>
	private static bool waitingToShowAtSpinEnd = false;

	//accessible from data ready, lazy load
	private static float EstimatedCreditsPurchased
	{
		get
		{
			return App.Player.TotalPurchase * PackagesManager.GetAmountPerUnitSpent();
		}
	}
	
	private static float StoredLowCreditsAward
	{
		get
		{
			return PlayerPrefs.GetFloat("locred_award", 0f);
		}
		set
		{
			PlayerPrefs.SetFloat("locred_award", value);
		}
	}

	private void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");

		// The spin-end observer is added only if OOCFlow has no instance at Awake; otherwise the
		// armed flag is never consumed here.
		if (null == OOCFlow.Instance)
		{
			NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
		}
	}

	private void OnDataReady()
	{
		Initialize();
	}

	private void Initialize()
	{
		if (isInitialized) { return; }

		App.Purchases.addPurchaseListener(PurchaseSuccess, PurchaseFailed);

		isInitialized = true;
	}
	
	private void PurchaseSuccess(NativePurchase purchaseSuccess)
	{
		string sku = purchaseSuccess.Sku;

		PurchaseModel purchasedPackage = StoreController.FindLastPurchase();

		if (null == purchasedPackage) return;
		
		int roundedCredits = (int)Math.Min(purchasedPackage.Credits, int.MaxValue);
		// Example: a 10,000-credit package yields an award of 2,500.
		float lowCreditsAward = roundedCredits * 0.25f;

		// Only a larger award replaces the stored one, so a later, smaller purchase never lowers
		// it.
		if (StoredLowCreditsAward < lowCreditsAward)
		{
			StoredLowCreditsAward = lowCreditsAward;
		}
	}
	private void PurchaseFailed(NativePurchase purchaseFailed)
	{

	}
	
	public static bool GetReadyToGrantLowCreditAward()
	{
		// Arms the spin-end display only when an award is pending, and reports whether it did.
		if (StoredLowCreditsAward <= 0) { return false; }
		waitingToShowAtSpinEnd = true;
		return true;
	}

	private void OnSpinEnded(Notification notification)
	{
		if (waitingToShowAtSpinEnd == false) { return; }

		TryShowConsolation();
		waitingToShowAtSpinEnd = false;
	}
	
	public static bool TryShowConsolation()
	{
		Debug.LogWarning("TRY SHOW CONSOLATION");
		if (VipRecognitionManager.PlayerIsWhale == false) { return false; }
		if (StoredLowCreditsAward <= 0) { return false; }
		Debug.LogWarning("... SHOWING!");
		ConnectionlessPopupManager.GetWindow<ConsolationAwardPopup>().Show((int)StoredLowCreditsAward);
		// Cleared after showing so the same award appears at most once.
		StoredLowCreditsAward = 0;
		return true;
	}

	private void OnDestroy()
	{
		if (App.Purchases != null)
		{
			App.Purchases.RemovePurchaseListeners(PurchaseSuccess, PurchaseFailed);
		}
	}
}
