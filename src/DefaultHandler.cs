/*
 * The base MonoBehaviour for the purchase handlers. It holds shared string keys, which name reward
 * fields in package JSON and which PurchasesHandler also matches inside store product ids. It also
 * provides a lazily cached player and helpers that grant rewards and read package data through
 * PackagesManager.
 */
using UnityEngine;
using pririto.core;
using pririto.common;
using pririto.patterns;
using pririto.storage;

public class DefaultHandler : MonoBehaviour 
{
	/// <summary>
	/// DeterminePackageType matches these values as substrings of store ids, so changing one
	/// changes which products map to which type.
	/// </summary>
	public const string CREDITS 		= "credits";
	public const string POWERUPS 		= "powerups";
	public const string KEYS 			= "keys";
	public const string EGGS 			= "eggs";
	public const string POWERSPINS 		= "powerspin";
	public const string COUPONS 		= "coupon";
	public const string BUNDLES 		= "bundle";
	public const string SPECIAL 		= "special";
	public const string SUBSCRIPTION 	= "subscription";
	public const string SALE 			= "sale";
	public const string CHEST 			= "chest";

	public const string COUPON_FIRST_TIME   = "first_time";
	public const string COUPON_BOGO   		= "bogo";
	public const string COUPON_DISCOUNT   	= "discount";
	public const string COUPON_BONUS   		= "bonus";
	/// <summary>
	/// This has the same value as SPECIAL.
	/// </summary>
	public const string COUPON_SPECIAL   	= "special";
	
	Player player = null;

	/// <summary>
	/// Fetched from App.Player on first use and cached. A null result is not cached, so the next
	/// access tries again.
	/// </summary>
	protected Player Player
	{
		get 
		{
			if(player == null)
				player = App.Player;
			
			return player;
		}
	}
	
	/// <summary>
	/// Only credits, keys and eggs change the player, and any other Consumable leaves it as it was.
	/// Eggs are added one call per unit, so a zero or negative amount adds none, while a negative
	/// keys amount subtracts.
	/// </summary>
	protected void RewardPlayer(Consumable theType, int amount)
	{
		switch (theType)
		{
			case Consumable.credits:
				{
					Player.AddCredits(amount);
					break;
				}
			case Consumable.keys:
				{
					Player.Properties.keys += amount;
					break;
				}
			case Consumable.eggs:
				{
					for (int i = 0; i < amount; i++) 
					{
						Player.Properties.AddEgg();
					}

					break;
				}
		}
	}
	
	/// <summary>
	/// Credits keep their fractional part through the decimal AddCredits. Every other type is
	/// truncated toward zero before the int overload runs, so 2.9 keys becomes 2.
	/// </summary>
	protected void RewardPlayer(Consumable theType, decimal amount)
	{
		switch (theType)
		{
			case Consumable.credits:
				{
					Player.AddCredits(amount);
					break;
				}
			default:
				{
					RewardPlayer(theType, (int)amount);
					break;
				}
		}
	}

	
	protected int GetTotalAmountByPackage(JsonDictionary packageDictionary, string packageType)
	{
		return PackagesManager.GetTotalAmountByPackage(packageDictionary, packageType);
	}
	
	protected JsonDictionary GetPackage(string id)
	{
		return PackagesManager.GetPackageById(id);
	}
}
