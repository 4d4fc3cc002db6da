/*
 * After Awake, waits for four end-of-frame points, then logs an error if Monolith.Instance is
 * still null; it does nothing else.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoreSpawner : MonoBehaviour
{
	void Awake(){
		StartCoroutine(DelayedInitialized());
	}
	
	private IEnumerator DelayedInitialized()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		if (Monolith.Instance == null)
		{
			Debug.LogError("MONOLITH IS NULL");
		}
	}
}
