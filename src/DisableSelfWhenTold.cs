/*
 * DisableSelf deactivates the object at once, or after `delay` seconds when delay is positive.
 * OnEnable cancels any pending deactivation left over from before.
 */
using UnityEngine;

public class DisableSelfWhenTold : MonoBehaviour
{
		
	public float delay;
	
	public void OnEnable() 
	{
		CancelInvoke();
	}
	
	public void DisableSelf()
	{
		if(delay > 0)
		{
			Invoke("Deactivate", delay);
		}
		else
		{
			Deactivate();
		}
	}
	
	void Deactivate() 
	{
		NGUITools.SetActive(gameObject, false);
	}
}
