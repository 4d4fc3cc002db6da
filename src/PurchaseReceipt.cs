/*
 * Base receipt that logs its concrete type and amount when enabled, then deactivates itself.
 */
using UnityEngine;

public class PurchaseReceipt : MonoBehaviour
{
    public int amount;
    public UILabel amountLabel;

	private void OnEnable ()
	{
        Debug.LogError(this.GetType() + " - " + amount + " ");
		NGUITools.SetActive(this.gameObject, false);
	}	
}
