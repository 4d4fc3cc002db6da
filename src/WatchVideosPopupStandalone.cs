/*
 * Singleton behaviour whose enable handler is empty and does nothing.
 */
using UnityEngine;

public class WatchVideosPopupStandalone : MonoSingleton<WatchVideosPopupStandalone> {
		
	void OnEnable() {
	}
}
