// Stands in for the Sound Manager audio library (static SoundManager): it keeps the current song,
// the volume, the music mute and the pause state it is given, and plays nothing.
using UnityEngine;

public delegate void SongCallBack();

public static class SoundManager
{
	static AudioClip currentSong;
	static float volume = 1f;
	static bool musicMuted, paused;

	public static void Play(AudioClip song, bool loop, SongCallBack runOnEndFunction)
	{
		currentSong = song;
	}

	public static void StopMusic()
	{
		currentSong = null;
	}

	public static AudioClip GetCurrentSong()
	{
		return currentSong;
	}

	public static void PlaySFX(AudioClip clip)
	{
	}

	public static void PlayCappedSFX(AudioClip clip, string cappedID, SongCallBack runOnEndFunction = null)
	{
	}

	public static void SetVolume(float value)
	{
		volume = value;
	}

	public static void MuteMusic(bool mute)
	{
		musicMuted = mute;
	}

	public static void Pause()
	{
		paused = true;
	}

	public static void UnPause()
	{
		paused = false;
	}
}
