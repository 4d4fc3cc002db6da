/*
 * Applies a store bundle's contents to the player. ProcessPurchase looks the bundle up by the
 * purchase id through PackagesManager, grants and records the credits, eggs, powerups and keys it
 * lists, and copies the bundle's prices onto the purchase model. The index-based getters each read
 * one field of a bundle from the same PackagesManager data and return zero when that field is
 * absent. One instance lives on its own persistent GameObject, which Instance creates on first
 * access if no instance has run Awake.
 */
using UnityEngine;
using pririto.core;
using pririto.common;
using pririto.storage;

public class BundlesHandler : DefaultHandler 
{
	public BundlesHandler()
	{
		
	}
	
	#region Singleton
	
	static BundlesHandler _instance;
	static bool _initialized = false;

	public void ProcessPurchase(ref PurchaseModel purchase)
	{
		// Example: a bundle {"credits":5000,"keys":3} grants 5000 credits and 3 keys, and eggs and
		// powerups default to 0. With no price fields, both prices default to 1.
		JsonDictionary rewards = GetBundleById( purchase.Id );
		GiveRewardsToPlayer( rewards, ref purchase );
		purchase.SalePrice = rewards.getFloat( "sale_price", 1f);
		purchase.FalsePrice = rewards.getFloat( "regular_price", 1f);
	}

	/// <summary>
	/// Each kind is granted to the player and then recorded on the model under the same key, so a
	/// kind the bundle omits is recorded as 0.
	/// </summary>
	void GiveRewardsToPlayer(JsonDictionary rewards, ref PurchaseModel purchase)
	{
		RewardPlayer(Consumable.credits, rewards.getInt(CREDITS, 0));
		RewardPlayer(Consumable.eggs, rewards.getInt(EGGS, 0));
		RewardPlayer(Consumable.powerups, rewards.getInt(POWERUPS, 0));
		RewardPlayer(Consumable.keys, rewards.getInt(KEYS, 0));

		purchase.AddReward(CREDITS, rewards.getInt(CREDITS, 0));
		purchase.AddReward(EGGS, rewards.getInt(EGGS, 0));
		purchase.AddReward(POWERUPS, rewards.getInt(POWERUPS, 0));
		purchase.AddReward(KEYS, rewards.getInt(KEYS, 0));
	}

	public JsonDictionary GetBundleByIndex(int index)
	{
		return PackagesManager.GetBundleByIndex(index);
	}
	
	public JsonDictionary GetBundleById(string bundleId)
	{
		return PackagesManager.GetBundleById( bundleId );
	}
	
	public int GetBundlesCount()
	{
		return PackagesManager.GetBundlesCount();
	}
	/// <summary>
	/// A bundle without a "price" field gives 0 here, not the default of 1 that ProcessPurchase
	/// uses.
	/// </summary>
	public float GetPriceOfBundleByIndex(int index)
	{
		JsonDictionary theBundle = GetBundleByIndex(index);
		
		return theBundle.getFloat("price", 0);
	}
	
	/// <summary>
	/// Each count getter returns 0 for a missing field and widens the int to float.
	/// </summary>
	public float GetCreditsOfBundleByIndex(int index)
	{
		JsonDictionary theBundle = GetBundleByIndex(index);
		
		return theBundle.getInt(CREDITS, 0);
		
	}
	
	public float GetKeysOfBundleByIndex(int index)
	{
		JsonDictionary theBundle = GetBundleByIndex(index);
		
		return theBundle.getInt(KEYS, 0);
	}
	
	public float GetPowerupsOfBundleByIndex(int index)
	{
		JsonDictionary theBundle = GetBundleByIndex(index);
		
		return theBundle.getInt(POWERUPS, 0);
	}
	
	public float GetEggsOfBundleByIndex(int index)
	{
		JsonDictionary theBundle = GetBundleByIndex(index);
		
		return theBundle.getInt(EGGS, 0);
	}
	

	#region Mono

	/// <summary>
	/// Detaching from the parent is needed because DontDestroyOnLoad only works on root objects,
	/// and this keeps the handler alive across scene loads.
	/// </summary>
	void Awake()
	{
		gameObject.transform.parent = null;
		_instance = this;
		DontDestroyOnLoad(gameObject);
		_initialized = true;

	}
	#endregion
	
	public static BundlesHandler Instance
	{
		get
		{
			if ( _instance == null ) 
			{	
				GameObject go = new GameObject( "BundlesHandler" );
				_instance = go.AddComponent<BundlesHandler>();
			}
			return _instance;
		}
	}
	
	#endregion
}
