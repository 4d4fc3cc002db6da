using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reports each processed purchase to the analytics: the product, its kind and price, the goods
/// given (with the VIP additions) and the store's transaction id.
/// </summary>
public class TrackingHandler : DefaultHandler
{
	private static TrackingHandler _instance;

	public static TrackingHandler Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("TrackingHandler");
				_instance = go.AddComponent<TrackingHandler>();
			}
			return _instance;
		}
	}

	private void Awake()
	{
		gameObject.transform.parent = null;
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void ProcessPurchase(PurchaseModel purchase, NativePurchase nativePurchase)
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("sku", purchase.Id);
		parameters.Add("type", purchase.PurchaseType.ToString());
		parameters.Add("price", purchase.SalePrice);
		parameters.Add(CREDITS, purchase.Credits + purchase.VipAddedCredits);
		parameters.Add(KEYS, purchase.Keys + purchase.VipAddedKeys);
		parameters.Add(EGGS, purchase.Eggs + purchase.VipAddedEggs);
		parameters.Add(POWERUPS, purchase.Powerups + purchase.VipAddedPowerups);
		parameters.Add("transaction", nativePurchase.PurchaseId);
		App.Tracker.track("Purchase", parameters);
	}
}
