using UnityEngine;
using CielaSpike;

public class WatchVideosPopupStandalone : MonoSingleton<WatchVideosPopupStandalone> {
		
	void OnEnable() {
	}
}
