/*
 * Deactivates this object when the spin-ended notification arrives, after registering for it in
 * Start.
 */
using UnityEngine;

public class WaitForSpinComplete : MonoBehaviour
{
	void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
	}

	void OnSpinEnded(Notification notification)
	{
        Debug.LogError("TODO: verify this is okay");
		NGUITools.SetActive(gameObject, false);
	}
}
