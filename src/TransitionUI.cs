/*
 * Keeps a transition overlay alive across a scene load. A matching loading notification shows
 * target and marks the object DontDestroyOnLoad. After the load it fades panels, shrinks objects
 * and destroys itself after selfDestructTime.
 */
using UnityEngine;

public class TransitionUI : MonoBehaviour 
{	
	public GameObject target;
	bool isActivated = false;
	
	public UIPanel[] panelsToFadeOut;
	public Transform[] objectsToScaleOut;
	public bool machineToMachine = false;
	
	public float selfDestructTime = 4.0f;
	
	void Awake()
	{	
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelLoadingSoon");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnMenuLoadingSoon");
	}
	
	void OnLevelLoadingSoon(Notification n)
	{
		// A plain transition only reacts to level loads without data; a machineToMachine one
		// reacts to all of them.
		if(n.data != null && !machineToMachine)
		{
			return;
		}
		
		DontDestroyOnLoad(this.gameObject);
		isActivated = true;
		NGUITools.SetActive(target, true);
	}
	
	void OnMenuLoadingSoon(Notification n)
	{
		// Reversed rule: a machineToMachine transition ignores menu loads that carry no data.
		if(n.data == null && machineToMachine)
		{
			return;
		}
		DontDestroyOnLoad(this.gameObject);
		isActivated = true;
		NGUITools.SetActive(target, true);
	}
	
	void OnLevelWasLoaded()
	{
		if(!isActivated) return;
		
		// Called by name, so renaming Destroy breaks the teardown.
		Invoke("Destroy", selfDestructTime);
		
		foreach (UIPanel panel in panelsToFadeOut)
		{
			if(panel != null)
			{
				TweenAlpha.Begin(panel.gameObject, 1f, 0).delay = 0.25f;
			}
		}
		
		foreach (Transform t in objectsToScaleOut)
		{
			if(t!=null)
			{
				UITweener tween = TweenScale.Begin(t.gameObject, 0.66f, new Vector3(0.005f,0.005f,0.005f));
				tween.delay = 0.25f;
				tween.method = UITweener.Method.EaseIn;
			}
		}
	}
	
	void Destroy()
	{
		NGUITools.Destroy(this.gameObject);
	}
}
