/*
 * Applies a stored mute setting at Start, then follows global AudioPlaybackEnabled events to set
 * the listener volume to 1 or 0, and removes its listener on destroy.
 */
using UnityEngine;
using com.ether.extension;
using Com.EpixCode.Util.Events;
using pririto;

public class SettingsSoundManager : MonoBehaviour 
{
	private void Start()
	{
		// Mutes only when the key exists and holds 0; a missing key leaves the volume as it is.
		if ( PlayerPrefs.HasKey("AudioPlaybackEnabled") && PlayerPrefs.GetInt("AudioPlaybackEnabled") == 0 ) 
		{
			AudioListener.volume = 0f;
		}
		this.gameObject.AddGlobalEventListener("AudioPlaybackEnabled", this.eventListenerOnSoundOnOffPressed, 1);
	}
	
	private void eventListenerOnSoundOnOffPressed(IEventObject obj) 
	{
		// Events with no first parameter are ignored; otherwise that parameter is cast to bool.
		if (obj.GetParam(0) == null) 
		{
			return;
		}
		this.OnSoundOnOffPressed((bool)obj.GetParam(0));
	}
	
	private void OnSoundOnOffPressed(bool isChecked) 
	{
		if(isChecked)
		{
			AudioListener.volume = 1f; 
		}
		else 
		{
			AudioListener.volume = 0f; 
		}       	
	}	
	
	private void OnDestroy()
	{
		this.gameObject.RemoveGlobalEventListener("AudioPlaybackEnabled", this.eventListenerOnSoundOnOffPressed);
	}
}
