/*
 * Applies and switches the global sound on/off state. Start restores it from the
 * AudioPlaybackEnabled PlayerPrefs key, and later toggles arrive either as a direct
 * OnSoundOnOffPressed call or as an OnSoundOnOffToggled notification.
 */
using UnityEngine;

public class SoundStateManager : MonoBehaviour {

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSoundOnOffToggled");
	}
	
	void Start () 
	{
		if (PlayerPrefs.HasKey("AudioPlaybackEnabled"))
		{
			if (PlayerPrefs.GetInt("AudioPlaybackEnabled") == 0)
			{
				SoundOff();
			}
			else
			{
				SoundOn();				
			}
		}
		else
		{
			// With no saved key, only the editor gets an explicit setting (off, saved as 0);
			// builds keep the current audio state.
			if (Application.isEditor)
			{
				// In the editor, sound is off by default.
				PlayerPrefs.SetInt("AudioPlaybackEnabled", 0);
				SoundOff();
			}			
		}
	}
	
	public void OnSoundOnOffPressed(bool isChecked)
	{
		if (isChecked)
			SoundOn();
		else
			SoundOff();
	}
	
	public void OnSoundOnOffToggled(Notification notification)
	{
		// The notification's state entry must hold a boxed bool, or this cast throws.
		bool state = (bool)notification.data["state"];
		this.OnSoundOnOffPressed(state);
	}
	
	private void SoundOn()
	{
		AudioListener.volume = 1.0f;
		SoundManager.SetVolume(1.0f);
		SoundManager.MuteMusic(false);
		SoundManager.UnPause();
		NGUITools.soundVolume = 1;
	}
	
	private void SoundOff()
	{
		AudioListener.volume = 0.0f;
		SoundManager.SetVolume(0.0f);
		NGUITools.soundVolume = 0;
		SoundManager.MuteMusic(true);
		SoundManager.Pause();
	}
}
