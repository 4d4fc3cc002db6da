/*
 * Deactivates its object once the longest child tween should be done, timed from each enable, or
 * at once through close.
 */
using UnityEngine;

public class HideSelfAfterTweens : MonoBehaviour {

	[HideInInspector]
	public float duration = 1.0f;

	public void Awake () 
	{
		UITweener[] t = transform.GetComponentsInChildren<UITweener>();
		for(int i =0; i < t.Length; i++){
			// Keeps the largest duration plus delay, starting from the 1 second default; e.g.
			// tweens of 0.5+0.2 and 1.5+0.3 give 1.8.
			if(t[i].duration + t[i].delay > duration){
				duration = t[i].duration + t[i].delay;
			}
		}
	}
	
	public void OnEnable(){
		CancelInvoke();
		Invoke("HideSelf", duration);
	}
	
	void HideSelf(){
		NGUITools.SetActive(gameObject, false);
	}
	
	public void close(){
		NGUITools.SetActive(gameObject, false);
	}
}
