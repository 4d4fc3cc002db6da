/*
 * When the DestinationReached message arrives, deactivates this object after delay seconds; a
 * repeated message restarts the timer.
 */
using UnityEngine;

public class DeactivateOnDestinationReached : MonoBehaviour {
	public float delay;
	
	private void DestinationReached()
	{
		CancelInvoke();
		Invoke( "DisableSelf", delay );
	}
	
	private void DisableSelf()
	{
		NGUITools.SetActive( gameObject, false );
	}
}
