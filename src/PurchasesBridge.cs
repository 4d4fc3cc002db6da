using UnityEngine;

/// <summary>
/// Adapts one billing service to an InAppPurchasesManager: a subclass starts the service with its
/// key, asks for the products, starts purchases, turns the service's answers into NativePurchases,
/// and consumes them, reporting to the manager.
/// </summary>
public abstract class PurchasesBridge
{
	protected InAppPurchasesManager manager;

	public PurchasesBridge(InAppPurchasesManager manager)
	{
		this.manager = manager;
	}

	public abstract void init(string key);

	public abstract void queryInventory(string[] skus);

	public abstract void Purchase(string sku);

	protected abstract NativePurchase BuildPurchase(object parameters);

	public abstract void Consume(NativePurchase purchase);

	protected void Log(string message)
	{
		Debug.Log(GetType().Name + ": " + message);
	}
}
