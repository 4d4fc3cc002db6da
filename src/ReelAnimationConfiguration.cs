/*
 * Serializable asset of tuning values for reel spin, stop bounce, wind-up, stagger and tumble
 * animations. ReelSymbol's fall tweens read the tumble-in and tumble-out times and ease types
 * through ReelsManager.Instance.AnimConfig.
 */
using UnityEngine;
using System;

[Serializable]
public class ReelAnimationConfiguration : ScriptableObject
{
	public GoEaseType spinTweenType;
	public float spinSpeed = 3.51f;
	/// <summary>
	/// Still serialized with the asset but hidden from the inspector, so only the default or
	/// already saved value applies.
	/// </summary>
	[HideInInspector]
	public float spinSpeedRandomize = 0.5f;
	public float spinTime = 0.8f;
	public float spinTimeIncrement = 0.25f;
	public float stopBounceAmt = 1.85f;
	public float stopBounceTime = 0.54f;
	public float windUpAmt = 0.1f;
	public float windUpTime = 0.25f;
	public float staggerTime = 0.05f;
	public GoEaseType windUpEaseType = GoEaseType.CircInOut;
	public float initialTumbleInDelay = 0.25f;
	public float tumbleInDelay = 0.25f;
	public float tumbleInTime = 0.45f;
	public GoEaseType tumbleInTweenType = GoEaseType.SineIn;
	public float tumbleReTumbleTime = 0.4f;
	public float tumbleBetweenIncrement = 0.05f;
	public GoEaseType tumbleReTumbleTweenType = GoEaseType.BackIn;
	public float tumbleOutDelay = 0.02f;
	public float tumbleOutTime = 0.47f;
	public GoEaseType tumbleOutTweenType = GoEaseType.QuadIn;
	public float tumbleIncrementTime = 0.25f;
}
