/*
 * Single manager that sends special purchases to handler components on its own GameObject. Awake
 * destroys a duplicate object and gathers the handlers. DelegatePurchaseToHandler gives a purchase
 * id to the first handler whose CanHandlePurchase accepts it. ErrorInPurchase sends a failure to
 * every handler. OnDataReady only sets a one-time flag.
 */
using UnityEngine;
using System.Linq;


public class SpecialPurchaseManager : MonoSingleton<SpecialPurchaseManager>
{
    private SpecialPurchaseHandler[] SPHs;

    private bool hasInitialized;

    private void Awake()
    {
        // If another object already holds the instance, this copy destroys itself and returns
        // before it subscribes or collects handlers.
        if (MonoSingleton<SpecialPurchaseManager>.Instance != null && MonoSingleton<SpecialPurchaseManager>.Instance.gameObject != gameObject)
        {
            NGUITools.Destroy(gameObject);
            return;
        }

        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");

        // Only handlers on this same GameObject are found, in component order.
        SPHs = gameObject.GetComponents<SpecialPurchaseHandler>();
    }

    private SpecialPurchaseHandler GetHandler(string id)
    {
        // Enumerable.First throws InvalidOperationException when no handler accepts the id. Every
        // purchased special id therefore needs a handler here, and the earliest matching component
        // wins.
        SpecialPurchaseHandler spc = SPHs.First(b => b.CanHandlePurchase(id));
        
        return spc;
    }

    private void OnDataReady()
    {
        Initialize();
    }

    private void Initialize()
    {
        if (hasInitialized)
            return;

        hasInitialized = true;
    }

    public void ErrorInPurchase(string errorMessage)
    {
        Debug.LogError("FAILED: " + errorMessage);

        // Every handler gets the failure, whatever the purchase was, so each override must be fine
        // with running on unrelated failures.
        foreach (SpecialPurchaseHandler aSPH in SPHs)
        {
            aSPH.HandlePurchaseFailed();
        }
    }

    public void HandlePurchased(PurchaseModel p)
    {
        DelegatePurchaseToHandler(p.Id);
    }

    public void DelegatePurchaseToHandler(string purchased)
    {
        Debug.LogWarning("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
        Debug.LogWarning("PURCHASED SPECIAL, ID: " + purchased);

        SpecialPurchaseHandler handler = GetHandler(purchased);
        handler.HandlePurchase(purchased);
    }

}
