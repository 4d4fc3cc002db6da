/*
 * Eggs receipt whose behavior all comes from PurchaseReceipt's log-and-hide on enable.
 */
using UnityEngine;
	
public class EggsReceipt : PurchaseReceipt 
{
	
}
