/*
 * Deactivates its GameObject through Unity's OnLevelWasLoaded message after a scene loads.
 */
using UnityEngine;

public class HideOnLevelWasLoaded : MonoBehaviour 
{

	void OnLevelWasLoaded() 
	{
		NGUITools.SetActive(gameObject, false);
	}
	
	void Update() 
	{
	
	}
}
