/*
 * Starts an App.Purchases purchase of PackageName when clicked, using the inspector value or the
 * field default.
 */
using UnityEngine;

public class SpecialPurchaseButton : MonoBehaviour
{

    [SerializeField]
    private string PackageName = "jewel_crush_no_ads";

    void OnClick()
    {
        doPurchase();
    }

    private void doPurchase()
    {
        App.Purchases.Purchase(PackageName);

    }
}
