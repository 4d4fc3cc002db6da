/*
 * Deactivates its GameObject `time` seconds after each enable. CancelInvoke drops any earlier
 * countdown, so each enable starts a fresh one.
 */
using UnityEngine;

public class DisableSelfTimer : MonoBehaviour
{
		
	public float time;
	
	
	void OnEnable() 
	{
		CancelInvoke();
		Invoke("DisableSelfDelayed", time);  
	}
	
	void DisableSelfDelayed() 
	{
		NGUITools.SetActive(gameObject, false);
	}
}
