// Part of the plain stand-in for the Unity engine's tween libraries (GoKit, iTween, NGUI's tweens): the easing
// curves they share. Each family has one "in" curve; the Out and InOut forms are made from it. Punch rises and
// dies down back to the start value.
using System;
using UnityEngine;

namespace EngineLoop
{
	internal static class Easing
	{
		// the eased progress for t from 0 to 1: 0 at the start and 1 at the end
		public static float In(string family, float t)
		{
			switch (family)
			{
				case "Sine": return 1f - Mathf.Cos(t * Mathf.PI / 2f);
				case "Quad": return t * t;
				case "Cubic": return t * t * t;
				case "Quart": return t * t * t * t;
				case "Quint": return t * t * t * t * t;
				case "Expo": return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
				case "Circ": return 1f - Mathf.Sqrt(Math.Max(0f, 1f - t * t));
				case "Back": return t * t * (2.70158f * t - 1.70158f);
				case "Elastic": return t <= 0f || t >= 1f ? t : -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * 2f * Mathf.PI / 0.3f);
				case "Bounce": return 1f - BounceOut(1f - t);
			}
			return t;
		}

		public static float Out(string family, float t)
		{
			return 1f - In(family, 1f - t);
		}

		public static float InOut(string family, float t)
		{
			return t < 0.5f ? In(family, 2f * t) / 2f : 1f - In(family, 2f - 2f * t) / 2f;
		}

		// 0 at the start and at the end
		public static float Punch(float t)
		{
			return t <= 0f || t >= 1f ? 0f : Mathf.Pow(2f, -10f * t) * Mathf.Sin(t * 2f * Mathf.PI / 0.3f);
		}

		public static float BounceOut(float t)
		{
			if (t < 1f / 2.75f)
				return 7.5625f * t * t;
			if (t < 2f / 2.75f)
				return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
			if (t < 2.5f / 2.75f)
				return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
			return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
		}
	}
}
