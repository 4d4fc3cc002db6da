// Stands in for GoKit's tweens: AbstractGoTween, GoTween (the properties of one target moved over a
// duration with an ease, after a delay) and GoTweenChain (tweens played one after another).
using System;
using System.Collections.Generic;

public enum GoTweenState
{
	Running,
	Paused,
	Complete,
	Destroyed
}

public abstract class AbstractGoTween
{
	public GoTweenState state = GoTweenState.Paused;
	public bool autoRemoveOnComplete = true;
	public float duration;
	public float totalElapsedTime;
	protected Action<AbstractGoTween> onBegin, onUpdate, onComplete;

	public void setOnCompleteHandler(Action<AbstractGoTween> handler)
	{
		onComplete = handler;
	}

	public void play()
	{
		Go.addTween(this);
	}

	public virtual void destroy()
	{
		state = GoTweenState.Destroyed;
		Go.removeTween(this);
	}

	// moves the tween on by deltaTime; returns true when it ends, with deltaTime left at what it did not use
	internal abstract bool advance(ref float deltaTime);

	internal abstract bool hasTarget(object target);
}

public class GoTween : AbstractGoTween
{
	public object target { get; private set; }
	readonly float delay;
	readonly GoEaseType easeType;
	readonly List<GoTweenProperty> properties = new List<GoTweenProperty>();
	bool begun;

	public GoTween(object target, float duration, GoTweenConfig config)
	{
		this.target = target;
		this.duration = duration;
		delay = config.delay;
		easeType = config.easeType;
		onBegin = config.onBeginHandler;
		onUpdate = config.onUpdateHandler;
		onComplete = config.onCompleteHandler;
		foreach (GoTweenProperty property in config.properties)
			properties.Add(property.copy());
	}

	internal override bool hasTarget(object target)
	{
		return ReferenceEquals(this.target, target);
	}

	internal override bool advance(ref float deltaTime)
	{
		if (state == GoTweenState.Complete || state == GoTweenState.Destroyed)
			return true;
		UnityEngine.Object unityTarget = target as UnityEngine.Object;
		if (!ReferenceEquals(unityTarget, null) && unityTarget == null)
		{
			destroy();
			return true;
		}
		state = GoTweenState.Running;
		totalElapsedTime += deltaTime;
		float time = totalElapsedTime - delay;
		if (time < 0f)
		{
			deltaTime = 0f;
			return false;
		}
		if (!begun)
		{
			begun = true;
			foreach (GoTweenProperty property in properties)
				property.prepare(target);
			if (onBegin != null)
				onBegin(this);
		}
		bool done = time >= duration;
		float ratio = done ? 1f : time / duration;
		float factor = GoEase.apply(easeType, ratio);
		foreach (GoTweenProperty property in properties)
			property.tick(factor, ratio);
		if (onUpdate != null)
			onUpdate(this);
		if (state == GoTweenState.Destroyed)
			return true;
		if (!done)
		{
			deltaTime = 0f;
			return false;
		}
		deltaTime = time - duration;
		state = GoTweenState.Complete;
		if (onComplete != null)
			onComplete(this);
		return true;
	}
}

public class GoTweenChain : AbstractGoTween
{
	readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();
	int current;

	public GoTweenChain append(AbstractGoTween tween)
	{
		Go.removeTween(tween);
		tweens.Add(tween);
		duration += tween.duration;
		return this;
	}

	public override void destroy()
	{
		foreach (AbstractGoTween tween in tweens)
			tween.state = GoTweenState.Destroyed;
		base.destroy();
	}

	internal override bool hasTarget(object target)
	{
		return tweens.Exists(tween => tween.hasTarget(target));
	}

	internal override bool advance(ref float deltaTime)
	{
		totalElapsedTime += deltaTime;
		while (current < tweens.Count)
		{
			if (state != GoTweenState.Running || !tweens[current].advance(ref deltaTime))
				return false;
			current++;
		}
		state = GoTweenState.Complete;
		if (onComplete != null)
			onComplete(this);
		return true;
	}
}
