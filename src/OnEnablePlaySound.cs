/*
 * Plays the assigned clip on the UI channel whenever the object is enabled.
 */
using UnityEngine;

public class OnEnablePlaySound : MonoBehaviour 
{
	
	public AudioClip Sound;
	
	private void OnEnable()
	{
		SoundController.Instance.PlaySound( Sound, "UI" );
	}
}
