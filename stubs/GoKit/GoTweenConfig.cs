// Stands in for GoKit's GoTweenConfig and its tween properties: what a tween moves (a transform's
// local position, scale, a shake, a path; an int or float property found by reflection), its ease,
// its delay and its callbacks. A config may serve many tweens: each tween takes its own copy of
// the properties and reads their start values when it begins.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum GoShakeType
{
	Position
}

public enum GoLookAtType
{
	None
}

public class GoTweenConfig
{
	internal readonly List<GoTweenProperty> properties = new List<GoTweenProperty>();
	internal float delay;
	internal GoEaseType easeType = GoEaseType.Linear;
	internal Action<AbstractGoTween> onBeginHandler, onUpdateHandler, onCompleteHandler;

	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false)
	{
		properties.Add(new GoVector3Property(t => t.localPosition, (t, v) => t.localPosition = v, endValue, isRelative));
		return this;
	}

	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
	{
		properties.Add(new GoVector3Property(t => t.localScale, (t, v) => t.localScale = v, endValue, isRelative));
		return this;
	}

	/// <summary>
	/// The shakeType argument is ignored here, so this stub always shakes the position; in GoKit,
	/// GoShakeType is a set of flags that can also shake scale and rotation.
	/// </summary>
	public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType = GoShakeType.Position, int frameMod = 1, bool useLocalProperties = false)
	{
		properties.Add(new GoShakeProperty(shakeMagnitude, frameMod, useLocalProperties));
		return this;
	}

	/// <summary>
	/// The lookAtType argument is ignored, so this stub never turns the transform as it moves; in
	/// GoKit, the transform can face the next path node or a target transform while on the path.
	/// </summary>
	public GoTweenConfig positionPath(GoSpline path, bool isRelative = false, GoLookAtType lookAtType = GoLookAtType.None)
	{
		properties.Add(new GoPathProperty(path, isRelative));
		return this;
	}

	public GoTweenConfig intProp(string propertyName, int endValue, bool isRelative = false)
	{
		properties.Add(new GoNumberProperty(propertyName, endValue, isRelative, true));
		return this;
	}

	public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
	{
		properties.Add(new GoNumberProperty(propertyName, endValue, isRelative, false));
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType)
	{
		this.easeType = easeType;
		return this;
	}

	public GoTweenConfig setDelay(float seconds)
	{
		delay = seconds;
		return this;
	}

	public GoTweenConfig onBegin(Action<AbstractGoTween> handler)
	{
		onBeginHandler = handler;
		return this;
	}

	public GoTweenConfig onUpdate(Action<AbstractGoTween> handler)
	{
		onUpdateHandler = handler;
		return this;
	}

	public GoTweenConfig onComplete(Action<AbstractGoTween> handler)
	{
		onCompleteHandler = handler;
		return this;
	}
}

internal abstract class GoTweenProperty
{
	// reads the start value from the tween's target
	public abstract void prepare(object target);
	// factor is the eased progress, ratio the plain one (0 to 1)
	public abstract void tick(float factor, float ratio);

	public GoTweenProperty copy()
	{
		return (GoTweenProperty)MemberwiseClone();
	}

	protected static Transform transformOf(object target)
	{
		Transform transform = target as Transform;
		if (transform == null && target is Component)
			transform = ((Component)target).transform;
		if (transform == null && target is GameObject)
			transform = ((GameObject)target).transform;
		if (transform == null)
			Debug.LogError("GoKit: a transform property needs a Transform target, not " + target);
		return transform;
	}
}

internal class GoVector3Property : GoTweenProperty
{
	readonly Func<Transform, Vector3> getter;
	readonly Action<Transform, Vector3> setter;
	readonly Vector3 endValue;
	readonly bool isRelative;
	Transform transform;
	Vector3 start, diff;

	public GoVector3Property(Func<Transform, Vector3> getter, Action<Transform, Vector3> setter, Vector3 endValue, bool isRelative)
	{
		this.getter = getter;
		this.setter = setter;
		this.endValue = endValue;
		this.isRelative = isRelative;
	}

	public override void prepare(object target)
	{
		transform = transformOf(target);
		if (transform == null)
			return;
		start = getter(transform);
		diff = isRelative ? endValue : endValue - start;
	}

	public override void tick(float factor, float ratio)
	{
		if (transform != null)
			setter(transform, start + diff * factor);
	}
}

internal class GoShakeProperty : GoTweenProperty
{
	readonly Vector3 magnitude;
	readonly int frameMod;
	readonly bool local;
	Transform transform;
	Vector3 start;

	public GoShakeProperty(Vector3 magnitude, int frameMod, bool local)
	{
		this.magnitude = magnitude;
		this.frameMod = Math.Max(frameMod, 1);
		this.local = local;
	}

	public override void prepare(object target)
	{
		transform = transformOf(target);
		if (transform != null)
			start = local ? transform.localPosition : transform.position;
	}

	public override void tick(float factor, float ratio)
	{
		if (transform == null)
			return;
		Vector3 value = start;
		if (ratio < 1f)
		{
			if (Time.frameCount % frameMod != 0)
				return;
			// the shake dies down as the tween runs
			float strength = 1f - ratio;
			value += new Vector3(UnityEngine.Random.Range(-1f, 1f) * magnitude.x, UnityEngine.Random.Range(-1f, 1f) * magnitude.y, UnityEngine.Random.Range(-1f, 1f) * magnitude.z) * strength;
		}
		if (local)
			transform.localPosition = value;
		else
			transform.position = value;
	}
}

internal class GoPathProperty : GoTweenProperty
{
	readonly GoSpline path;
	readonly bool isRelative;
	Transform transform;
	Vector3 offset;

	public GoPathProperty(GoSpline path, bool isRelative)
	{
		this.path = path;
		this.isRelative = isRelative;
	}

	public override void prepare(object target)
	{
		transform = transformOf(target);
		if (transform != null)
			offset = isRelative ? transform.position : Vector3.zero;
	}

	public override void tick(float factor, float ratio)
	{
		if (transform != null)
			transform.position = offset + path.getPointOnPath(factor);
	}
}

internal class GoNumberProperty : GoTweenProperty
{
	readonly string propertyName;
	readonly float endValue;
	readonly bool isRelative, isInt;
	object target;
	PropertyInfo property;
	float start, diff;

	public GoNumberProperty(string propertyName, float endValue, bool isRelative, bool isInt)
	{
		this.propertyName = propertyName;
		this.endValue = endValue;
		this.isRelative = isRelative;
		this.isInt = isInt;
	}

	public override void prepare(object target)
	{
		this.target = target;
		property = target.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		if (property == null || !property.CanRead || !property.CanWrite)
		{
			Debug.LogError("GoKit: " + target.GetType().Name + " has no read/write property named " + propertyName);
			property = null;
			return;
		}
		start = Convert.ToSingle(property.GetValue(target));
		diff = isRelative ? endValue : endValue - start;
	}

	public override void tick(float factor, float ratio)
	{
		if (property == null)
			return;
		float value = start + diff * factor;
		if (isInt)
			property.SetValue(target, Mathf.RoundToInt(value));
		else
			property.SetValue(target, value);
	}
}
