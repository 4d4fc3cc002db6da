// Part of the plain stand-in for the Unity engine: audio (it holds values and plays nothing; a clip "plays" for its length).
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; set; }
		public int samples { get; set; }
		public int channels { get; set; } = 1;
		public int frequency { get; set; } = 44100;
		public bool isReadyToPlay { get { return true; } }
	}

	public class AudioSource : Behaviour
	{
		double playingUntil = -1;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool ignoreListenerVolume { get; set; }
		public float time { get; set; }
		public bool isPlaying { get { return playingUntil >= 0 && (loop || Time.now < playingUntil); } }

		public void Play() { playingUntil = Time.now + (clip != null ? clip.length : 0f); }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { playingUntil = Time.now + delay + (clip != null ? clip.length : 0f); }
		public void Stop() { playingUntil = -1; }
		public void Pause() { playingUntil = -1; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
