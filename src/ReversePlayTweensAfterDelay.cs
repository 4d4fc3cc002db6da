using UnityEngine;

/// <summary>
/// Used for Buttons and to deactivate them. (UI that can be clicked.)
/// Reverses a tween after a certain amount of delay.
/// Optionally, can disable the object when reverse is finished.
/// </summary>
public class ReversePlayTweensAfterDelay : MonoBehaviour {
	UITweener tweener;
	UITweener[] tweeners;
	public int tweenGroupId = 0;
	public bool clearCallWhenFinished = false;
	
	[Tooltip("If null, this is gameObject")]
	[SerializeField] GameObject objectToDisable;
	
	/// <summary>
	/// Delay in seconds before the tween starts to reverse.
	/// </summary>
	public float delay = 1.5f;
	
	/// <summary>
	/// Should this object get disabled when the tween reverse is done.
	/// </summary>
	public bool disableWhenFinished = true;
	
	/// <summary>
	/// Should this object stop the tween early when clicked and reverse the tween and finish early.
	/// </summary>
	public bool disableWhenClicked = true;
	
	void Awake() {
		this.tweener = gameObject.GetComponent<UITweener>();
		this.tweeners = gameObject.GetComponentsInChildren<UITweener>();
		
		if (objectToDisable == null) {
			objectToDisable = gameObject;
		}
	}
	
	void Update() {
		
	}

	void DisableSelf()
	{
		NGUITools.SetActive(objectToDisable, false);
	}
	
	void OnDisable()
	{
	}
	
	void OnEnable() {
		this.Reset();
		
		CancelInvoke();
		Invoke("ReverseNow", this.delay);
	}
	
	void ReverseNow() {
		float maxTime = 0;
		if (tweener && tweener.tweenGroup == tweenGroupId) {
			tweener.Play(false);  // play in reverse
			if (tweener.delay + tweener.duration > maxTime) {
				maxTime = tweener.delay + tweener.duration;
			}
		}
		if (tweeners.Length > 0) {
			foreach (UITweener t in tweeners) {
				if (t.tweenGroup == tweenGroupId) {
					t.Play(false);  // play in reverse
					if (t.delay + t.duration > maxTime) {
						maxTime = t.delay + t.duration;
					}
				}
			}
		}
		
		if (this.disableWhenFinished)
			Invoke("DisableSelf", maxTime);
	}
	
	void OnClick() {
		if (this.disableWhenClicked) {
			CancelInvoke();
			ReverseNow();
		}
	}

	void Reset() {
		if (tweener)
		{
			ResetTweener(tweener);	
		}
		if (tweeners.Length > 0) {
			foreach (UITweener t in tweeners) {
				if (t) {
					ResetTweener(t);
				}
			}
		}
	}
	
	void ResetTweener(UITweener tweener) {
		if (tweener.tweenGroup == tweenGroupId) {
			if (clearCallWhenFinished) {
				tweener.callWhenFinished = string.Empty;
				tweener.eventReceiver = null;
			}
			tweener.Play(true);
		}
	}
}
