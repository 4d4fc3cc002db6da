// Part of the plain stand-in for the Unity engine: Time, advanced by EngineLoop.Engine.Step.
using System;

namespace UnityEngine
{
	public sealed class Time
	{
		/// <summary>
		/// Unlike Unity, this stub has no public getters for timeSinceLevelLoad, fixedTime or
		/// fixedDeltaTime.
		/// </summary>
		internal static double now, realNow, levelLoadTime, fixedNow;
		internal static float delta, unscaledDelta, scale = 1f, fixedDelta = 0.02f;
		internal static int frames;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return delta; } }
		public static float unscaledDeltaTime { get { return unscaledDelta; } }
		public static float realtimeSinceStartup { get { return (float)realNow; } }
		public static int frameCount { get { return frames; } }
		public static float timeScale
		{
			get { return scale; }
			set
			{
				if (value < 0f || value > 100f) { Debug.LogError("Time.timeScale kept: " + value + " is outside 0 to 100."); return; }
				scale = value;
			}
		}
	}
}
