/*
 * Fades or hides this object, and optionally its subtree, on OnFullScreenToggle. It uses
 * fullscreenAlpha or normalAlpha depending on FullScreenManager.isFullScreenView. NGUI panels and
 * widgets get the alpha, either tweened or set at once. Renderers are switched on or off instead.
 */
using UnityEngine;

public class SetAlphaOnFullScreen : MonoBehaviour {
	public float fullscreenAlpha = 0f;
	public bool doRecursively = false; // loops through all children and fades them.
	public float normalAlpha = 1.0f;
	
	public bool tween = true;
	
	public float duration = 0.5f;
	
	public Transform[] ignoreHierarchy = new Transform[0];
	
	public void Awake() {
		NotificationCenter.DefaultCenter.AddObserver(this, "OnFullScreenToggle");
	}
	
	public void OnFullScreenToggle(Notification notification) {
		FullScreenFade(this.gameObject);
	}
	
	private void FullScreenFade(GameObject go) {
		// An ignored transform returns before the recursion, so its whole subtree is skipped.
		if (ContainsHierarchy(go.transform)) {
			return;
		}
		
		float targetAlpha = FullScreenManager.isFullScreenView ? this.fullscreenAlpha : this.normalAlpha;

		UIPanel panel = go.GetComponent<UIPanel>();
		UIWidget widget = go.GetComponent<UIWidget>();
		Renderer rndr = go.GetComponent<Renderer>();
		MeshRenderer mr = go.GetComponent<MeshRenderer>();

		if (panel != null || widget != null) {
			if (tween) {
				TweenAlpha.Begin(go, this.duration, targetAlpha);
			} else {
				if (panel != null)
					panel.alpha = FullScreenManager.isFullScreenView ? this.fullscreenAlpha : this.normalAlpha;
				
				if (widget != null)
					widget.alpha = FullScreenManager.isFullScreenView ? this.fullscreenAlpha : this.normalAlpha;
			}
		}

		if (rndr != null) {
			// Renderers can't fade here, so any alpha above zero enables them. For example, 0.3
			// keeps them on and 0 turns them off.
			rndr.enabled = targetAlpha > 0f;
		}

		if (mr != null) {
			mr.enabled = targetAlpha > 0f;
		}

		if (doRecursively) {
			// Only direct children are visited here; each recursive call then walks its own
			// children.
			foreach(Transform child in go.transform) {
				FullScreenFade(child.gameObject);
			}
		}
	}
	
	private bool ContainsHierarchy(Transform t) {
		for (int i = 0; i < this.ignoreHierarchy.Length; i++) {
			if (t == this.ignoreHierarchy[i]) {
				return true;
			}
		}
		return false;
	}
}
