/*
 * Chooses a bonus scratch card for credit purchases and pays out a pending upsell. For a paid
 * credits purchase with no upsell pending, a card type is drawn and its credit amount is recorded
 * on the model without being granted. With an upsell pending, the stored extra credits are granted
 * instead and the upsell state is cleared. Draws cycle in a fixed order in the editor or when
 * toggleIter is set, and otherwise come from the weight table that Awake loads.
 */
using UnityEngine;
using pririto.core;
using pririto.common;
using pririto.storage;

/// <summary>
/// A plain value holder whose ToString lists its three fields for logging.
/// </summary>
public struct Award
{
	public string id;
	public string kind;
	public decimal amount;
	public override string ToString () 
	{
		return "Award: id=" + id + ", kind=" + kind + ", amount=" + amount;
	}
}

public class ScratchCardHandler : DefaultHandler
{
	#region Singleton
	
	static bool _initialized = false;

	int iter = 1;
	static ScratchCardHandler _instance;
	
	public ScratchCardHandler()
	{
	}
	
	public static bool toggleIter = false;
	
	private decimal currentExtraAmount;
	private string currentUpsellId;

	private RandomSet weights = new RandomSet();

	public void ProcessPurchase(ref PurchaseModel currentPurchase)
	{
		// Non-credit or zero-price purchases always get NONE, so a pending upsell is not paid on
		// them either.
		if( currentPurchase.PurchaseType != Consumable.credits || currentPurchase.SalePrice == 0f )
		{
			currentPurchase.TypeOfScratchcard = ScratchCardType.NONE;
			return;
		}

		if( currentUpsellId == null )
		{	// Process scratch card
			ScratchCardType theType = GetTypeOfScratchcard ();
			currentPurchase.TypeOfScratchcard = theType;
			decimal amount = 0M;
			switch (currentPurchase.TypeOfScratchcard) 
			{
				case ScratchCardType.FREE_CREDITS_10:
					// Each case is a percentage of the purchase's credits, truncated when stored.
					// For example, 155 credits at 10% is 15.5, stored as 15. NONE leaves 0.
					amount = currentPurchase.Credits * (decimal) 0.10;
					break;
				case ScratchCardType.FREE_CREDITS_25:
					amount = currentPurchase.Credits * (decimal) 0.25;
					break;
				case ScratchCardType.FREE_CREDITS_50:
					amount = currentPurchase.Credits * (decimal) 0.50;
					break;
				case ScratchCardType.JACKPOT:
					// The jackpot is a fixed amount, whatever the size of the purchase.
					amount = 4500000;
					Debug.LogError("JACKPOT! " + amount);
					break;
			}
			// Only the amount is recorded here; this branch grants no credits.
			currentPurchase.ScratchCardAmount = (int) amount;
		} 
		else 
		{	// Process double down on upsell free credits
			currentPurchase.TypeOfScratchcard = ScratchCardType.NONE;
			// The state is reset right after payment, so each upsell amount is paid once.
			currentPurchase.AddReward( CREDITS, (int) currentExtraAmount );
			RewardPlayer( Consumable.credits, (int) currentExtraAmount );
			currentUpsellId = null;
			currentExtraAmount = 0M;
		}
	}

	public void Clear()
	{
		currentExtraAmount = 0M;
		currentUpsellId = null;
	}

	/// <summary>
	/// Stores the amount that the upsell branch of ProcessPurchase grants, then starts a store
	/// purchase for the held upsell id.
	/// </summary>
	public void PurchaseCurrentUpsell( decimal param1 )
	{
		currentExtraAmount = param1;
		App.Purchases.Purchase(currentUpsellId);
	}

	ScratchCardType GetTypeOfScratchcard()
	{
		if(Application.isEditor || toggleIter)
		{
			// iter starts at 1 and Repeat wraps at 5, giving 1, 2, 3, 4, 0, 1 and so on. Every
			// fifth draw lands on 0, logs and returns NONE.
			switch ((int)Mathf.Repeat((float)iter++, 5))
			{
				case 1:
					return ScratchCardType.FREE_CREDITS_10;
				case 2:
					return ScratchCardType.FREE_CREDITS_25;
				case 3:
					return ScratchCardType.FREE_CREDITS_50;
				case 4:
					return ScratchCardType.JACKPOT;
			}

			Debug.LogError("ScratchCardHandler.GetTypeOfScratchcard(). This should never happen.");
			return ScratchCardType.NONE;
		}
		// The rolled value picks the card by the same mapping as the cycling branch; any other
		// value logs and returns NONE.
		switch (weights.roll(false))
		{
			case 1:
				return ScratchCardType.FREE_CREDITS_10;
			case 2:
				return ScratchCardType.FREE_CREDITS_25;
			case 3:
				return ScratchCardType.FREE_CREDITS_50;
			case 4:
				return ScratchCardType.JACKPOT;
		}
		
		Debug.LogError("ScratchCardHandler.GetTypeOfScratchcard(). This should never happen.");
		return ScratchCardType.NONE;
	}

	/// <summary>
	/// Entries 1 to 4 carry 2500, 1500, 999 and 1, which sum to 5000. Clearing first stops repeated
	/// calls from duplicating entries.
	/// </summary>
	void SetupWeights()
	{
		weights.replacement = true;
		weights.clear();
		weights.add(1, 2500);
		weights.add(2, 1500);
		weights.add(3, 999);
		weights.add(4, 1);
	}

	void Awake()
	{
		gameObject.transform.parent = null;
		DontDestroyOnLoad(gameObject);
		_instance = this;
		_initialized = true;
		// Unity calls Awake from AddComponent on an active object, so weights are loaded before
		// Instance returns and before the first roll.
		SetupWeights();
	}

	public static ScratchCardHandler Instance
	{
		get
		{
			if ( _instance == null ) 
			{	
				GameObject go = new GameObject( "ScratchCardHandler" );
				_instance = go.AddComponent<ScratchCardHandler>();
			}
			return _instance;
		}
	}
	
	#endregion
}
