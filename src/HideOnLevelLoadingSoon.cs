/*
 * Deactivates its GameObject when the OnLevelLoadingSoon notification arrives, registering for it
 * in Start.
 */
using UnityEngine;

public class HideOnLevelLoadingSoon : MonoBehaviour
{
	void Start()
	{ 
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelLoadingSoon");
	}

	void OnLevelLoadingSoon()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
