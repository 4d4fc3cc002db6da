/*
 * Mutes or unmutes all game audio by setting the global AudioListener.volume to 0 or 1. It starts
 * from the saved AudioPlaybackEnabled preference, which defaults to 1 (enabled).
 */
using UnityEngine;
using pririto.plugins;

public class AudioController : MonoBehaviour 
{
	// Use this for initialization
	void Start ()
	{
		SetListener( PlayerPrefs.GetInt("AudioPlaybackEnabled", 1) );
	}
	
	public void SetListener( int val )
	{
		// Any positive value turns audio on; zero and negative values mute it.
		SetListener(val > 0 ? true : false);
	}
	
	public void SetListener( bool OnOff )
	{
		Debug.Log ("AUDIOLISTENER IS ON? - " + OnOff);
		if( OnOff )
		{
			AudioListener.volume = 1.0f;
		}else
		{
			AudioListener.volume = 0.0f;
		}
		Debug.Log ("AUDIOLISTENER.VOLUME = " + AudioListener.volume);
		
	}
}
