// Part of the plain stand-in for the Unity engine: audio (it holds values and plays nothing; a clip "plays" for its length).
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		double playingUntil = -1;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get { return playingUntil >= 0 && (loop || Time.now < playingUntil); } }

		public void Play() { playingUntil = Time.now + (clip != null ? clip.length : 0f); }
		public void Stop() { playingUntil = -1; }
		public void PlayOneShot(AudioClip clip) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
