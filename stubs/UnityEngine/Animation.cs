// Part of the plain stand-in for the Unity engine: the legacy Animation component (nothing moves; a clip "plays" for its length).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public sealed class AnimationState
	{
		internal double playingUntil = -1;
		public string name { get; set; }
		public AnimationClip clip { get; set; }
		public bool enabled { get; set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public WrapMode wrapMode { get; set; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();

		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null) states.Add(s = new AnimationState { name = newName });
			s.clip = clip;
		}

		AnimationState State(string name)
		{
			if (name == null)
			{
				if (clip == null) return null;
				name = clip.name;
				if (this[name] == null) AddClip(clip, name);
			}
			return this[name];
		}

		public bool Play() { return Play(null); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		/// <summary>
		/// The mode is ignored here, so other playing states keep going; Unity stops the same
		/// layer's states, or all of them.
		/// </summary>
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = State(animation);
			if (s == null) return false;
			s.enabled = true;
			s.time = 0f;
			// AnimationState.time stays 0 in this stub, unlike Unity, which advances it while the
			// clip plays.
			s.playingUntil = Time.now + s.length / Mathf.Max(Mathf.Abs(s.speed), 1e-4f);
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.playingUntil = -1; } }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }

		bool Playing(AnimationState s)
		{
			WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
			return s.playingUntil >= 0 && (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever || Time.now < s.playingUntil);
		}

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
}
