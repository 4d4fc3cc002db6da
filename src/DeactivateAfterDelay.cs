/*
 * Hides its object delay seconds after each enable; disabling cancels the pending hide, so
 * re-enabling restarts the full delay.
 */
using UnityEngine;

public class DeactivateAfterDelay : MonoBehaviour {
	
	public float delay = 3f;
	
	void OnEnable()	{
		
		CancelInvoke();
		
		Invoke("DisableSelf", delay);		
	}
	
	void OnDisable()	{
		
		CancelInvoke();
	}
	
	
	void DisableSelf()	{
		
		NGUITools.SetActive(gameObject, false);
	}
}
