/*
 * Works out a purchase's club points contribution and submits it later. ProcessPurchase runs on
 * each completed purchase. It leaves the model untouched unless the purchase type is VIP-eligible
 * and the CLUBS feature exists and is unlocked; otherwise it stores the contribution on the model.
 * ServerValidatedPurchase then sends that stored value to ClubManager.
 */
using UnityEngine;
using pririto.core;
using pririto.common;
using pririto.storage;

/// <summary>
/// Contains the logic to apply club contributions to purchases.
/// </summary>
public class ClubsBonusHandler : DefaultHandler
{
	public ClubsBonusHandler()
	{
		
	}
	
	#region Singleton
	
	static ClubsBonusHandler _instance;
	static bool _initialized = false;

	public void ProcessPurchase(ref PurchaseModel currentPurchase)
	{		
		if( !VipHandler.AcceptedVipPurchaseTypes.Contains(currentPurchase.PurchaseType))
			return;

		// A missing or destroyed Unity object converts to false, so this stops before HasFeature
		// would be called on nothing.
		if (!FeatureLocker.Instance)
			return;

		if (!FeatureLocker.Instance.HasFeature("CLUBS"))
			return;

		if (!FeatureLocker.IsFeatureUnlocked("CLUBS", 8))
			return;

		// Mathf.RoundToInt rounds halves to the even integer, so 4.99 becomes 5 and 2.5 becomes 2.
		int saleprice = Mathf.RoundToInt(currentPurchase.SalePrice);
		
		currentPurchase.ClubsApplied = true;
		// Example: a sale price of 5, a multiplier of 10 and 20 VIP-level points give a
		// contribution of 70.
		var contribution = (saleprice * ClubManager.ClubPointsEarned_PurchaseMultiplier) + VipHandler.Instance.GetClubPointsByLevel(currentPurchase.VipLevel);
        currentPurchase.ClubsContribution = contribution;
	}

    /// <summary>
    /// Only forwards ClubsContribution, so ProcessPurchase must already have filled it on this
    /// model.
    /// </summary>
    public static void ServerValidatedPurchase(ref PurchaseModel currentPurchase)
    {
        ClubManager.contribute(currentPurchase.ClubsContribution, ContributionCondition.PURCHASE_PACKAGE);
    }

	#region Mono

	void Awake()
	{
		gameObject.transform.parent = null;
		_instance = this;
		DontDestroyOnLoad(gameObject);
		_initialized = true;
	}
	#endregion
	
	public static ClubsBonusHandler Instance
	{
		get
		{
			if ( _instance == null ) 
			{	
				GameObject go = new GameObject( "ClubsBonusHandler" );
				_instance = go.AddComponent<ClubsBonusHandler>();
			}
			return _instance;
		}
	}
	
	#endregion
}
