/*
 * On each enable, hides every listed object, then reactivates them one at a time in a coroutine
 * after an optional initial delay, and can deactivate its own object once all are shown.
 */
using UnityEngine;
using System.Collections;

public class ActivateSequence : MonoBehaviour
{
	public
	GameObject[]	gameObjects;

	public
	float			delay;

	public
	float			interval					=	0.3f;

	public
	bool			deactivateSelfWhenFinished;
	
	// Use this for initialization
	void OnEnable ()
	{
		foreach(GameObject go in gameObjects)
			NGUITools.SetActive(go, false);

		StopCoroutine("PlaySequence");
		StartCoroutine("PlaySequence");
	}
	
	void OnDisable()
	{
		foreach(GameObject go in gameObjects)
			NGUITools.SetActive(go, false);
	}

	IEnumerator PlaySequence()
	{
		if(delay > 0.0f)
			yield return new WaitForSeconds(delay);

		foreach(GameObject g in gameObjects)
		{
			// The wait comes before each activation, so even the first object appears one interval
			// after the delay.
			yield return new WaitForSeconds(interval);
			NGUITools.SetActive(g, true);
		}

		if(deactivateSelfWhenFinished)
			NGUITools.SetActive(gameObject, false);
	}
}
