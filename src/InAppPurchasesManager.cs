using System;

/// <summary>
/// The game's side of a billing service. Its PurchasesBridge says when the service is ready
/// (Initialized) and how each purchase ended (notify); notify hands the purchase to the listeners.
/// </summary>
public class InAppPurchasesManager
{
	public event Action<NativePurchase> PurchaseSucceeded;
	public event Action<NativePurchase> PurchaseFailed;

	public bool Initialized { get; set; }

	public void notify(bool success, NativePurchase purchase)
	{
		Action<NativePurchase> listeners = success ? PurchaseSucceeded : PurchaseFailed;
		if (listeners != null)
		{
			listeners(purchase);
		}
	}
}
