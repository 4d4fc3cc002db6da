// Stands in for GoKit's Go: the tween manager. A hidden object, made on first use and kept across
// scene loads, advances every running tween by Time.deltaTime in its Update.
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour
{
	static Go instance;
	readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();

	static Go Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject holder = new GameObject("GoKit");
				DontDestroyOnLoad(holder);
				instance = holder.AddComponent<Go>();
			}
			return instance;
		}
	}

	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		GoTween tween = new GoTween(target, duration, config);
		addTween(tween);
		return tween;
	}

	public static void addTween(AbstractGoTween tween)
	{
		if (!Instance.tweens.Contains(tween))
			Instance.tweens.Add(tween);
		if (tween.state == GoTweenState.Paused)
			tween.state = GoTweenState.Running;
	}

	public static bool removeTween(AbstractGoTween tween)
	{
		return instance != null && instance.tweens.Remove(tween);
	}

	public static void killAllTweensWithTarget(object target)
	{
		if (instance == null)
			return;
		foreach (AbstractGoTween tween in instance.tweens.ToArray())
		{
			if (tween.hasTarget(target))
				tween.destroy();
		}
	}

	void Update()
	{
		foreach (AbstractGoTween tween in tweens.ToArray())
		{
			// Every tween here advances in Update by the scaled Time.deltaTime, unlike GoKit,
			// whose tweens can also run in LateUpdate, FixedUpdate or unscaled time.
			float deltaTime = Time.deltaTime;
			if (tween.state == GoTweenState.Running)
				tween.advance(ref deltaTime);
			if (tween.state == GoTweenState.Destroyed || (tween.state == GoTweenState.Complete && tween.autoRemoveOnComplete))
				tweens.Remove(tween);
		}
	}
}
