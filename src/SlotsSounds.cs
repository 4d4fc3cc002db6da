using UnityEngine;

public class SlotsSounds : MonoBehaviour 
{
	// Singleton-ish. Not really since objects are deleted and destroyed between levels, so building a singleton is pointless
	private static SlotsSounds instance;
	private SlotsSounds() {}
	public static SlotsSounds Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(SlotsSounds)) as SlotsSounds;
			}
			
			if(instance == null)
			{
				Debug.LogError("No SlotsSounds (Manager) found... Add one to the Game scene (use /Prefabs/SlotsSounds)");
			}
			
			if ( FindObjectsOfType(typeof(SlotsSounds)).Length > 1 )
			{
				Debug.LogError("There is more than 1 GameSoundManager in the scene!");
			}
			
			return instance;
		}
	}
	
	// Debugging
	[Tooltip("Debug sound events and sounds not found")]
	public bool debug = false;
	
	[System.Serializable]
	public class SoundEffectsRewards
	{
		public AudioClip getCoupon;
		public AudioClip getKey;
		public AudioClip getStar;
		public AudioClip freeSpinsStartSound;
		public AudioClip stairwayStartSound;
				
		public AudioClip levelUp;
		public AudioClip levelUpVIP;
		
		public AudioClip powerupChargeSpin;
		public AudioClip powerupChargeEarned;
	}
	
	[System.Serializable]
	public class SoundEffectsWins
	{
		// Wins by amount. Usually played when total hit comes in. 
		public AudioClip[] tinyWinSound;
		public AudioClip[] smallWinSound;
		public AudioClip[] midWinSound;
		public AudioClip[] bigWinSound;
	}
	
	[System.Serializable]
	public class SoundEffectsReels
	{
		public SoundSequence reelSpins;
		
		// Used on each reel when it "stops" on the game 
		public SoundSequence stop;
		public SoundSequence scatterStop;
		public SoundSequence stairwayStop;
		public SoundSequence tumbleStop;
		
		// Background loop for power spins
		public AudioClip powerSpinBackgroundLoop;
		
		
		// Played for longer spins
		public AudioClip spinLongerAnticipation;
	}
	
	[System.Serializable]
	public class SoundEffectsUIControls
	{
		public AudioClip autoSpinStart;
		public AudioClip autoSpinStop;
	} 
	
	[System.Serializable]
	public class Music
	{
		// Name the track for easy access in scripts. Use CamelCase for names
		// use SlotsSounds.Music.PlayByName("MusicNameHere11Fun") 
		// to play the right track
		
		public SoundMusic[] tracks; 
		
		public void Stop()
		{
			SoundManager.StopMusic();
		}
		
		public bool PlayByName(string name)
		{
			bool found = false;
			foreach(SoundMusic m in tracks)
			{
				if(m.name.ToLower() == name.ToLower())
				{
					Debug.LogError(m.name.ToLower()+" vs "+name.ToLower());
					found = true;
					m.Play();
					break;
				}
			}
			
			if(!found)
			{
				if(SlotsSounds.Instance.debug) Debug.LogError("SlotsSounds: Did not find music track '"+name+"'");
				return false;
			}
			
			return true;
		}
	}
	
	[System.Serializable]
	public class SoundSequence
	{
		// Each time PlayNext is called, the index advances and a random clip from this array is played.
		public AudioClip[] sounds; 
		private int currentIndex;
		
		public void PlayNext(string cappedID = "UI")
		{
			if(sounds.Length > 0)
			{
				currentIndex = Mathf.Min(currentIndex+1, sounds.Length-1);
				SoundManager.PlayCappedSFX(sounds[Random.Range(0, sounds.Length)], cappedID, null);
			}
		}
		
		public void Reset()
		{
			currentIndex = -1; // Reset to starting position
		}
	}
	
	[System.Serializable]
	public class SoundMusic
	{
		public string name; // Music State name (doesn't need to be unique)
		public AudioClip music; // Music
		public float volume = 1.0f;
		public void Play()
		{
			if(SlotsSounds.instance.debug) Debug.Log("playing "+music.name);
			SoundManager.SetVolume(volume);
			SoundManager.Play(music, true, null);
		}
	}
	
	// Tweaking fields...

	// Effects
	public SoundEffectsRewards rewards;
	public SoundEffectsWins wins;
	public SoundEffectsReels reels;
	public SoundEffectsUIControls controls;
	
	// Music
	public Music music;
	
	void Start()
	{
	}
	
	// Call this method, pass an audioclip to it and it will play it
	public void PlaySound(AudioClip audioClip, string cappedID = "UI")
	{
		SoundManager.PlayCappedSFX(audioClip, cappedID);
	}	

	public void PlaySound(AudioClip[] audioClip, string cappedID = "UI")
	{
		SoundManager.PlayCappedSFX(audioClip[Random.Range(0, audioClip.Length)], cappedID);
	}

	public void ResetSoundSequences()
	{
		// "stop emphasis sounds start over
		reels.stop.Reset();
		reels.stairwayStop.Reset();
		reels.scatterStop.Reset();
	}

	public void OnSoundOnOffPressed(bool isChecked)
	{
		SoundStateManager stateManager = FindObjectOfType(typeof(SoundStateManager)) as SoundStateManager;
		if (stateManager != null)
		{
			stateManager.OnSoundOnOffPressed(isChecked);
		}
	}
}
