/*
 * Turns on a transition object when a level or menu is about to load, and survives the scene
 * change. After the load it fades the listed panels out and then destroys itself.
 */
using UnityEngine;

public class SimpleTransitionUI : MonoBehaviour {
	[SerializeField] private GameObject objToActivate;
	public UIPanel[] panelsToFadeOut;
	
	private bool isActivated = false;
		
	void Awake() {
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelLoadingSoon");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnMenuLoadingSoon");
	}
	
	void OnLevelLoadingSoon(Notification n) {
		NGUITools.SetActive(objToActivate, true);
		isActivated = true;
		
		DontDestroyOnLoad(this.gameObject);
	}
	
	void OnMenuLoadingSoon(Notification n) {
		NGUITools.SetActive(objToActivate, true);
		isActivated = true;
		
		DontDestroyOnLoad(this.gameObject);
	}
	
	void OnLevelWasLoaded() {
		// A scene load without a prior loading notification leaves this object untouched.
		if (!isActivated) {
			return;
		}
		Invoke("Destroy", 4.0f);
		
		foreach (UIPanel panel in panelsToFadeOut) {
			if(panel != null){
				// Each panel waits 0.25 seconds, then fades to 0 over 1 second, well inside the
				// 4-second destroy delay.
				TweenAlpha tween = TweenAlpha.Begin(panel.gameObject, 1.0f, 0.0f);
				tween.delay = 0.25f;
			}
		}
	}
	
	void Destroy() {
		NGUITools.Destroy(this.gameObject);
	}
}
