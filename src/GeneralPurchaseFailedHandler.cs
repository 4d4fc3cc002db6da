/*
 * Never claims a purchase, because CanHandlePurchase is false and PackageId is empty. It only
 * responds to failures by showing its window. SpecialPurchaseManager.ErrorInPurchase calls
 * HandlePurchaseFailed on every handler, so this window appears for any failed special purchase.
 */
using UnityEngine;

public class GeneralPurchaseFailedHandler : SpecialPurchaseHandler
{
    [SerializeField]
    private GameObject _purchaseFailedWindow;

    public override string PackageId
    {
        get
        {
            return string.Empty;
        }
    }

    public override void HandlePurchase(string id)
    {
    }

    public override void HandlePurchaseFailed()
    {
        NGUITools.SetActive(_purchaseFailedWindow, true);
    }

    public override bool CanHandlePurchase(string id)
    {
        return false;
    }
}
