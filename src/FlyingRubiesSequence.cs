/*
 * Shows the rubies in gameObjects one at a time, each interval seconds apart, then shows
 * lastGameObject. It can also deactivate itself at the end. Each enable hides everything and
 * restarts the sequence.
 */
using UnityEngine;
using System.Collections;

public class FlyingRubiesSequence : MonoBehaviour 
{
	public GameObject[] gameObjects;
	public GameObject lastGameObject;
	public float interval = 0.083f;
	public bool deactivateSelfWhenFinished;

	private float flyTime;

	private int numberOfRubiesToShow = 1;
	
	void OnEnable()
	{
		flyTime = gameObjects[0].GetComponent<FlyToTarget>().time;
		
			// The count is set to 5 on every enable, so gameObjects needs at least five entries.
			numberOfRubiesToShow = 5;
		
		foreach(GameObject g in gameObjects)
		{
			NGUITools.SetActive(g,false);
		}
			
		NGUITools.SetActive(lastGameObject,false);
		
		// The coroutine is stopped by name first, so re-enabling restarts the sequence from the
		// first ruby.
		StopCoroutine("PlaySequence");
		StartCoroutine("PlaySequence");
	}	
	
	void OnDisable()
	{
		foreach(GameObject g in gameObjects)
		{
			NGUITools.SetActive(g,false);
		}		
	}
	
	IEnumerator PlaySequence()
	{
		int i = 0;
		// With 5 rubies and the default interval of 0.083 s, lastGameObject appears about 0.415 s
		// after enable.
		while(i<numberOfRubiesToShow)
		{
			NGUITools.SetActive(gameObjects[i],true);
			yield return new WaitForSeconds(interval);
			i++;
		}
		
		NGUITools.SetActive(lastGameObject,true);
		
		if(deactivateSelfWhenFinished)
			NGUITools.SetActive(gameObject,false);
	}
}
