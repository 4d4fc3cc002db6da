/*
 * Registers in Awake for the player-data-loaded notification, and its handler activates the
 * assigned object through NGUITools.
 */
using UnityEngine;

public class EnableAfterDataIsLoaded : MonoBehaviour 
{
	public GameObject enableGameObject ;

	//		INITIALIZATION
	void Awake () 
	{
		NotificationCenter.DefaultCenter.AddObserver (this, "OnPlayerDataLoaded");
	}

	void Update () 
	{
	}
									
	//		EVENT HANDLERS
	private void OnPlayerDataLoaded (Notification notification)
	{
		NGUITools.SetActive(enableGameObject, true) ;
	}
}
