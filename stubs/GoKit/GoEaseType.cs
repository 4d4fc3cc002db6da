// Stands in for GoKit's GoEaseType and its easing curves. Each family has one "in" curve; the Out
// and InOut forms are made from it. Punch rises and dies down back to the start value.
using System;
using UnityEngine;

public enum GoEaseType
{
	Linear,
	SineIn, SineOut, SineInOut,
	QuadIn, QuadOut, QuadInOut,
	CubicIn, CubicOut, CubicInOut,
	QuartIn, QuartOut, QuartInOut,
	QuintIn, QuintOut, QuintInOut,
	ExpoIn, ExpoOut, ExpoInOut,
	CircIn, CircOut, CircInOut,
	ElasticIn, ElasticOut, ElasticInOut,
	BackIn, BackOut, BackInOut,
	BounceIn, BounceOut, BounceInOut,
	Punch
}

internal static class GoEase
{
	// the eased progress for t from 0 to 1: 0 at the start and 1 at the end (0 again for Punch)
	public static float apply(GoEaseType type, float t)
	{
		if (type == GoEaseType.Linear)
			return t;
		if (type == GoEaseType.Punch)
			return t <= 0f || t >= 1f ? 0f : Mathf.Pow(2f, -10f * t) * Mathf.Sin(t * 2f * Mathf.PI / 0.3f);
		string name = type.ToString();
		if (name.EndsWith("InOut"))
		{
			string family = name.Substring(0, name.Length - 5);
			return t < 0.5f ? easeIn(family, 2f * t) / 2f : 1f - easeIn(family, 2f - 2f * t) / 2f;
		}
		if (name.EndsWith("Out"))
			return 1f - easeIn(name.Substring(0, name.Length - 3), 1f - t);
		return easeIn(name.Substring(0, name.Length - 2), t);
	}

	static float easeIn(string family, float t)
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
			case "Bounce": return 1f - bounceOut(1f - t);
		}
		return t;
	}

	static float bounceOut(float t)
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
