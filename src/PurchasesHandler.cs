/*
 * The central completion path for store purchases. Initialize registers OnPurchaseComplete and
 * OnPurchaseFailed with App.Purchases once. On completion, the product id is classified into a
 * Consumable, and the matching reward step grants items and sets prices. The scratch card, VIP and
 * clubs handlers then adjust the same PurchaseModel before totals are recorded, tracking and daily
 * goals run, the player is saved and StoreController is told. Failures are logged and passed to
 * StoreController.
 */
using System;
using UnityEngine;
using pririto.core;
using pririto.common;
using pririto.patterns;
using pririto.storage;

public class PurchasesHandler : DefaultHandler
{
	//This class will determine the amount of coins and keys
	// the player will get after a purchase

	public PurchaseModel currentPurchaseModel;
	/// <summary>
	/// Holds the last native purchase and model seen by OnPurchaseComplete, and is overwritten on
	/// each completion.
	/// </summary>
	public NativePurchase currentNativePurchase;

	static bool initialized = false;

	#region Singleton implementation

	private static PurchasesHandler _instance = null;

	public PurchasesHandler()
	{
	}

	/// <summary>
	/// Reuses a handler already in the scene before creating a new GameObject.
	/// </summary>
	public static PurchasesHandler Instance
	{
		get
		{
			if( _instance == null ) 
			{
				_instance = GameObject.FindObjectOfType<PurchasesHandler>();
				
				if(_instance == null) 
				{
					GameObject go = new GameObject("PurchasesHandler");
					_instance = go.AddComponent<PurchasesHandler>();
				}
			}
			return _instance; 
		}
	}

	private void Awake()
	{
		Initialize();
	}

	#endregion

	void Initialize()
	{
		// A handler that arrives after the first has initialized destroys itself before
		// registering listeners. A second registration would run every completion twice and grant
		// rewards twice.
		if (initialized && gameObject != _instance.gameObject)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			_instance = this;
			gameObject.transform.parent = null;
			DontDestroyOnLoad(gameObject);

			App.Purchases.addPurchaseListener (OnPurchaseComplete, OnPurchaseFailed);

			initialized = true;
		}
	}

	void OnPurchaseComplete(NativePurchase purchaseInfo)
	{
		string storeProductId = purchaseInfo.Sku;

		// Uses the model App.Purchases already holds when there is one, so fields set before the
		// store call are kept; otherwise it starts from a new model.
		PurchaseModel currentPurchase = App.Purchases.CurrentPurchase != null ? App.Purchases.CurrentPurchase : new PurchaseModel();
		Consumable packageType = DeterminePackageType(storeProductId);
		currentPurchase.PurchaseType = packageType;
		currentPurchase.Id = storeProductId;
		currentNativePurchase = purchaseInfo;
		currentPurchaseModel = currentPurchase;

		// This runs first because the reward step sets SalePrice, which ScratchCardHandler checks
		// for zero and ClubsBonusHandler and RegisterPurchase read.
		ExecutePurchaseFunction(ref currentPurchase);
		ScratchCardHandler.Instance.ProcessPurchase(ref currentPurchase);
		VipHandler.Instance.ProcessPurchase(ref currentPurchase);
		ClubsBonusHandler.Instance.ProcessPurchase(ref currentPurchase);

		RegisterPurchase(ref currentPurchase);
		TrackingHandler.Instance.ProcessPurchase(currentPurchase, purchaseInfo);
		DailyGoalsManager.ProcessPurchase(ref currentPurchase, false);

        // The save comes after every handler has changed the player, so one save covers the whole
        // purchase.
        Player.SaveState ();

		Debug.Log("The current purchase " + currentPurchase.ToString ());
		StoreController.HandlePurchased(currentPurchase);
	}

	void ExecutePurchaseFunction(ref PurchaseModel currentPurchase)
	{
		// Coupons, chest and any other type fall to default and grant nothing here.
		switch (currentPurchase.PurchaseType)
		{
			case Consumable.credits: 
			{
				PurchasedCredits(ref currentPurchase);
				break;
			}
			case Consumable.keys:  
			{
				PurchasedKeys(ref currentPurchase);
				break;
			}
			case Consumable.eggs:  
			{
				PurchasedEggs(ref currentPurchase);
				break;
			}
			case Consumable.powerups:  
			{
				PurchasedPowerups(ref currentPurchase);
				break;
			}
			case Consumable.powerspins:  
			{
				PurchasedPowerspins(ref currentPurchase);
				break;
			}
			case Consumable.bundles:  
			{
				BundlesHandler.Instance.ProcessPurchase(ref currentPurchase);
				break;
			}
			case Consumable.special:
			{
				PurchasedSpecial(ref currentPurchase);
				break;
			}		
			default:
				break;
		}
	}
	
	void OnPurchaseFailed(NativePurchase purchase) 
	{
		Debug.LogError("Failed purchase " + purchase.ErrorCode + " Original Error Message: " + purchase.RawError);
		StoreController.HandlePurchaseFailed(purchase);
	}

	/// <summary>
	/// The first key that matches wins, checked in this order. Because the test is LastIndexOf &gt;
	/// 0, a key only at index 0 does not count. Examples: "game.keys_pack" gives keys;
	/// "pack.bundle_credits" gives credits, not bundles, because credits is checked first; an id
	/// with none of the keys gives special. A null id throws.
	/// </summary>
	public static Consumable DeterminePackageType(string packageId)
	{
		if ( packageId.LastIndexOf(CREDITS) > 0 )
		{
			return Consumable.credits;
		}
		if ( packageId.LastIndexOf(KEYS) > 0 )
		{
			return Consumable.keys;
		}
		if ( packageId.LastIndexOf(POWERUPS) > 0 )
		{
			return Consumable.powerups;
		}
		if ( packageId.LastIndexOf(POWERSPINS) > 0 )
		{
			return Consumable.powerspins;
		}
		if ( packageId.LastIndexOf(EGGS) > 0 )
		{
			return Consumable.eggs;
		}
		if ( packageId.LastIndexOf(BUNDLES) > 0 )
		{
			return Consumable.bundles;
		}
		if ( packageId.LastIndexOf(COUPONS) > 0 )
		{
			return Consumable.coupons;
		}	
		if ( packageId.LastIndexOf(CHEST) > 0 )
		{
			return Consumable.chest;
		}	
		return Consumable.special;
	}


	/// <summary>
	/// Only the six fixed-content types read sale_price, which falls back to 1.99 when absent.
	/// Coupons, chest and special return 1.99 directly.
	/// </summary>
	public static float GetPriceByPackageId(string packId)
	{
		Consumable packageType = PurchasesHandler.DeterminePackageType(packId);
		
		switch (packageType)
		{
			case Consumable.credits: 
			case Consumable.powerups: 
			case Consumable.keys: 
			case Consumable.eggs: 
			case Consumable.powerspins:
			case Consumable.bundles:  
			{
				return PackagesManager.GetPackageById(packId).getFloat("sale_price", 1.99f);
			}
			case Consumable.special: 
			{
				return 1.99f;
			}
			default:
				return 1.99f;
		}
	}

	/// <summary>
	/// Adds SalePrice to the lifetime total, so it must run after ExecutePurchaseFunction has set
	/// the price.
	/// </summary>
	void RegisterPurchase(ref PurchaseModel purchase)
	{
		Player.MaxItemPurchased = purchase.Id;
		Player.last_purchase = System.DateTime.UtcNow;
		Player.TotalPurchase += purchase.SalePrice;
		Player.LastPurchasePrice = purchase.SalePrice;
	}

	#region PurchaseHandling

	/// <summary>
	/// Grants the package total, records it on the model, and copies both prices, using 1 when a
	/// field is missing. The keys, eggs and powerups steps below follow the same pattern.
	/// </summary>
	void PurchasedCredits(ref PurchaseModel currentPurchase)
	{
		JsonDictionary purchasedPackage = GetPackage(currentPurchase.Id);
		int theAmount = GetTotalAmountByPackage(purchasedPackage, CREDITS);
		RewardPlayer(Consumable.credits, theAmount);
		currentPurchase.AddReward(CREDITS, theAmount);
		currentPurchase.SalePrice = purchasedPackage.getFloat("sale_price", 1f);
		currentPurchase.FalsePrice = purchasedPackage.getFloat("regular_price", 1f);
	}

	void PurchasedKeys(ref PurchaseModel currentPurchase)
	{
		JsonDictionary purchasedPackage = GetPackage(currentPurchase.Id);
		int theAmount = GetTotalAmountByPackage(purchasedPackage, KEYS);
		RewardPlayer(Consumable.keys, theAmount);
		currentPurchase.AddReward(KEYS, theAmount);
		currentPurchase.SalePrice = purchasedPackage.getFloat("sale_price", 1f);
		currentPurchase.FalsePrice = purchasedPackage.getFloat("regular_price", 1f);
	}

	void PurchasedEggs(ref PurchaseModel currentPurchase)
	{
		JsonDictionary purchasedPackage = GetPackage(currentPurchase.Id);
		int theAmount = GetTotalAmountByPackage(purchasedPackage, EGGS);
		RewardPlayer(Consumable.eggs, theAmount);
		currentPurchase.AddReward(EGGS, theAmount);
		currentPurchase.SalePrice = purchasedPackage.getFloat("sale_price", 1f);
		currentPurchase.FalsePrice = purchasedPackage.getFloat("regular_price", 1f);
	}

	void PurchasedPowerups(ref PurchaseModel currentPurchase)
	{
		JsonDictionary purchasedPackage = GetPackage(currentPurchase.Id);
		int theAmount = GetTotalAmountByPackage(purchasedPackage, POWERUPS);
		RewardPlayer(Consumable.powerups, theAmount);
		currentPurchase.AddReward(POWERUPS, theAmount);
		currentPurchase.SalePrice = purchasedPackage.getFloat("sale_price", 1f);
		currentPurchase.FalsePrice = purchasedPackage.getFloat("regular_price", 1f);
	}

	void PurchasedPowerspins(ref PurchaseModel currentPurchase)
	{
		// The last character of the id is the digit. For example, "powerspin4" gives idx "4" and
		// the key "pu4x", whose count is incremented or created at 1. A non-digit last character
		// makes int.Parse throw.
		string idx = currentPurchase.Id.Substring (currentPurchase.Id.Length - 1, 1);
		int index = int.Parse (idx);

		index = index - 3;

		string powerup = "pu" + idx + "x";

		if (Player.Properties.powerups.ContainsKey (powerup)) 
		{
			int theValue = Player.Properties.powerups [powerup];
			theValue++;
			Player.Properties.powerups [powerup] = theValue;
		} 
		else 
		{
			Player.Properties.powerups.Add (powerup, 1);
		}
	}
	
	void PurchasedSpecial(ref PurchaseModel currentPurchase)
	{
		// Both prices come from the same lookup, so the model shows no discount for special
		// purchases.
		currentPurchase.SalePrice = PackagesManager.GetPriceForSpecialPurchase(currentPurchase.Id);
		currentPurchase.FalsePrice = PackagesManager.GetPriceForSpecialPurchase(currentPurchase.Id);
		SpecialPurchaseManager.Instance.HandlePurchased(currentPurchase);
	}

	#endregion
}
