using System;

/// <summary>
/// The app's purchases (App.Purchases): Purchase starts buying a product through the billing
/// service's bridge, and the service's answer goes to the listeners, success or failure, through
/// the InAppPurchasesManager. CurrentPurchase is the purchase in progress until its answer has
/// been handed out.
/// </summary>
public class Purchases
{
	public readonly InAppPurchasesManager Manager = new InAppPurchasesManager();
	public PurchasesBridge Bridge;

	private event Action<NativePurchase> succeeded;
	private event Action<NativePurchase> failed;

	public Purchases()
	{
		Manager.PurchaseSucceeded += delegate(NativePurchase purchase) { Answer(succeeded, purchase); };
		Manager.PurchaseFailed += delegate(NativePurchase purchase) { Answer(failed, purchase); };
	}

	public PurchaseModel CurrentPurchase { get; private set; }

	public void Purchase(string sku)
	{
		CurrentPurchase = new PurchaseModel();
		CurrentPurchase.Id = sku;
		if (Bridge == null)
		{
			NativePurchase purchase = new NativePurchase("The billing service has not been started");
			purchase.Sku = sku;
			Manager.notify(false, purchase);
			return;
		}
		Bridge.Purchase(sku);
	}

	public void addPurchaseListener(Action<NativePurchase> onSuccess, Action<NativePurchase> onFailure)
	{
		succeeded += onSuccess;
		failed += onFailure;
	}

	public void RemovePurchaseListeners(Action<NativePurchase> onSuccess, Action<NativePurchase> onFailure)
	{
		succeeded -= onSuccess;
		failed -= onFailure;
	}

	private void Answer(Action<NativePurchase> listeners, NativePurchase purchase)
	{
		if (listeners != null)
		{
			listeners(purchase);
		}
		CurrentPurchase = null;
	}
}
