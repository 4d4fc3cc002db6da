using UnityEngine;

/// <summary>
/// Connects App.Purchases to the device's billing service at start: the T store where the settings
/// choose it ("billingStore" = "tstore"), the platform's store otherwise. It starts the service with
/// the game's billing key and asks for the in-game products.
/// </summary>
public class PurchasesComponent : AppComponent
{
	public PurchasesComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName)
	{
		componentName = "PurchasesComponent";
	}

	public override bool RunInMainThread
	{
		get
		{
			return true;
		}
	}

	public override void initializeOnMainThread()
	{
		InAppPurchasesManager manager = App.Purchases.Manager;
		PurchasesBridge bridge;
		if (App.Config.Key("billingStore") == "tstore")
		{
			bridge = new TStorePurchaseBridge(manager);
		}
		else
		{
			bridge = new NativeBillingBridge(manager);
		}
		App.Purchases.Bridge = bridge;
		bridge.init(App.Config.Key("billingKey"));
		bridge.queryInventory(InGamePurchasesConstants.GetInGamePurchases().ToArray());
		Log("billing through " + bridge.GetType().Name);
	}
}
