// Stands in for the device's billing service (the platform's in-app store), which is not on this
// machine: it starts and finds nothing owned, and it answers every purchase unpaid on the next
// frame. Only test code may make it charge, through StoreCharges.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The bridge to the platform's billing service.
/// </summary>
public class NativeBillingBridge : PurchasesBridge
{
	/// <summary>
	/// Whether the store charges the player for a product. Null in the game, so no purchase is ever
	/// paid; a test sets it to buy for real.
	/// </summary>
	public static Func<string, bool> StoreCharges;

	public NativeBillingBridge(InAppPurchasesManager manager) : base(manager)
	{
	}

	public override void init(string key)
	{
		Log("init with key " + key);
	}

	public override void queryInventory(string[] skus)
	{
		Log("the player owns none of " + string.Join(", ", skus));
		manager.Initialized = true;
	}

	public override void Purchase(string sku)
	{
		App.objectContainer.GetComponent<App>().StartCoroutine(AnswerPurchase(sku));
	}

	private IEnumerator AnswerPurchase(string sku)
	{
		yield return null;
		if (StoreCharges != null && StoreCharges(sku))
		{
			Consume(BuildPurchase(sku));
		}
		else
		{
			Log("purchase of " + sku + " not paid");
			NativePurchase failure = new NativePurchase("Payment not completed");
			failure.Sku = sku;
			manager.notify(false, failure);
		}
	}

	protected override NativePurchase BuildPurchase(object parameters)
	{
		NativePurchase purchase = new NativePurchase();
		purchase.Sku = (string)parameters;
		purchase.PurchaseId = Guid.NewGuid().ToString();
		purchase.OriginalJson = MiniJSON.Json.Serialize(new System.Collections.Generic.Dictionary<string, object> { { "product_id", purchase.Sku }, { "order_id", purchase.PurchaseId } });
		return purchase;
	}

	public override void Consume(NativePurchase purchase)
	{
		manager.notify(true, purchase);
	}
}
