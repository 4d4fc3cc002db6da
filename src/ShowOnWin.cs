/*
 * Listens for OnSpinEnded and shows the target when the machine's final credit payout is positive.
 * It does this by setting alpha, tweening alpha to 1, or activating the target. Awake caches the
 * target's UIPanel, or else its UIWidget, for the alpha modes.
 */
using UnityEngine;

public class ShowOnWin : MonoBehaviour {
	public enum ShowType {ShowByAlpha, ShowByActive, ShowByFadeAlpha}
	
	[Tooltip("Target object to hide or show, if null it will hide show however this will only work with the alpha based show types")]
	public Transform target;
	public ShowType showType = ShowType.ShowByAlpha;
	public float delay = 0.0f;
	
	private UIWidget widget;
	private UIPanel panel;
	
	public float fadeTime = 1.0f;
	float originalAlpha = 1.0f;
		
	void Awake() {
		if (!target) {
			target = transform;
		}
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
		
		if (showType == ShowType.ShowByActive) {
			// The active mode needs no panel or widget, so the lookup and its error log are
			// skipped.
			return;
		}
		
		panel = target.gameObject.GetComponent<UIPanel>();
		if (panel)
		{	
			originalAlpha = panel.alpha;
		}
		else
		{
			widget = target.gameObject.GetComponent(typeof(UIWidget)) as UIWidget;
			if (widget)
			{
				originalAlpha = widget.alpha;
			}else{
				Debug.LogError("Didn't find panel or widget", this.gameObject);
			}
		}
		
	}
	
	void OnSpinEnded() {
		// A zero payout leaves the target as it is.
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.finalCreditPayout > 0) {
			Show();
		}
	}
	
	void Hide() {
		SetVisible(false);
	}
	
	void Show() {
		SetVisible(true);
	}
	
	void SetVisible(bool state) {
		float alpha = 0.0f;
		if (state) {
			alpha = 1.0f;
		}
		
		// ShowByAlpha changes nothing when neither a widget nor a panel was cached.
		if (showType == ShowType.ShowByAlpha) {
			if (widget) {
				widget.alpha = alpha;
			}
			else if (panel)
			{
				panel.alpha = alpha;
			}
		}
		else if (showType == ShowType.ShowByFadeAlpha) {
			// The tween acts on the target directly, so it needs neither cached component.
			TweenAlpha.Begin(target.gameObject, fadeTime, alpha);
		} 
		else if (showType == ShowType.ShowByActive) {
			NGUITools.SetActive(target.gameObject, state);
		}
	}
}
