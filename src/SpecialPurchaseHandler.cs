/*
 * Base for the purchase handlers that SpecialPurchaseManager collects from its own GameObject.
 * CanHandlePurchase selects a handler by id, and HandlePurchase grants the item.
 * HandlePurchaseFailed does nothing unless a handler overrides it.
 */
using UnityEngine;

public abstract class SpecialPurchaseHandler : MonoBehaviour
{
    [SerializeField]
    public abstract string PackageId { get; }

    public abstract void HandlePurchase(string id = "");

    public virtual void HandlePurchaseFailed()
    {
    }

    public abstract bool CanHandlePurchase(string id);
}
