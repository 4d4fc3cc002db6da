using UnityEngine;

/// <summary>
/// The window that thanks the player for a power-up purchase (GameControlUI holds it); its close
/// button sends OnClose.
/// </summary>
public class PowerupPurchaseSucceededWindow : MonoBehaviour
{
	private void OnClose()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
