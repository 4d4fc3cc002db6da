/*
 * Opens the VIP feedback popup for players above the whale threshold, but only if it has not been
 * prompted before, as recorded in PlayerPrefs. Initialization runs once, on the data-ready
 * notification. The check itself runs from OnPurchaseCompleted.
 */
using UnityEngine;

public class VipRecognitionFeedback : MonoBehaviour {
	
	[SerializeField]
	bool debug = false;
	
	private bool isInitialized = false;

	public static bool HasPromptedFeedback
	{
		get
		{
			// Any stored value of 1 or more counts as prompted; a missing key reads as 0, meaning
			// not yet prompted.
			return PlayerPrefs.GetInt("vip_feedback", 0) >= 1;
		}
		set
		{
			int intValue = value ? 1 : 0;
			PlayerPrefs.SetInt("vip_feedback", intValue);
		}
	}

	private void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
	}

	private void OnDataReady()
	{
		if (debug) Debug.LogWarning("DATA READY");
		Initialize();
	}

	private void Initialize()
	{
		if (isInitialized)
		{
			return;
		}

		if (debug) Debug.LogWarning("SET PURCHASE CALLBACK");

		isInitialized = true;
	}
	
	private void OnPurchaseCompleted(NativePurchase purchased)
	{
		string sku = purchased.Sku;
		
		if (debug) Debug.LogWarning("CHEEEEEECK");
		DoCheckFeedback();
	}

	public void OnPurchaseFailed(NativePurchase purchaseFailed)
	{

	}

	private void DoCheckFeedback()
	{
		// Both conditions are needed: a non-whale, or a player already prompted, sees nothing.
		if (VipRecognitionManager.PlayerIsWhale && HasPromptedFeedback == false)
		{
			ConnectionlessPopupManager.EnableWindow<VipFeedbackPopup>();
		}
	}
}
