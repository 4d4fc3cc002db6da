/*
 * On the first OnDataReady only, activates all direct children when the player's level lies within
 * the inclusive range from showIfAboveLevel to showIfBelowLevel.
 */
using UnityEngine;

public class ShowChildrenBasedOnPlayerLevel : MonoBehaviour {
	public int showIfAboveLevel = 0;
	public int showIfBelowLevel = 999;
	
	bool ranOnce = false;
	
	void Awake() {
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
	}
	
	public void OnDataReady () {
		if (ranOnce) {
			return;
		}
		
		ranOnce = true;
		if (App.Player.level <= showIfBelowLevel && App.Player.level >= showIfAboveLevel) {
			foreach(Transform t in transform) {
				t.gameObject.SetActive(true);
			}
		}
	}
}
