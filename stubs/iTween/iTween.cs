// Stands in for iTween: each tween is an iTween component on the object it moves, advanced in its
// Update. ValueTo sends the current value to its "onupdate" method by SendMessage; MoveTo, MoveAdd
// and RotateAdd move the transform. "oncomplete" is sent when a tween ends. Argument names are
// read in any letter case; whole numbers and doubles are taken as floats.
using System;
using System.Collections;
using EngineLoop;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart,
		easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc,
		linear,
		spring,
		easeInBounce, easeOutBounce, easeInOutBounce,
		easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic,
		punch
	}

	enum Kind { Value, Move, MoveAdd, RotateAdd }

	Kind kind;
	Hashtable args;
	float time = 1f, delay, elapsed;
	EaseType easeType = EaseType.easeOutExpo;
	bool ignoreTimeScale, isLocal, started;
	float fromValue, toValue;
	Vector3 startVector, endVector;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		// Only numbers are taken for from and to here, unlike iTween, which also tweens Vector3,
		// Vector2, Color and Rect values.
		if (!args.Contains("onupdate") || !(args["from"] is float) || !(args["to"] is float))
		{
			Debug.LogError("iTween: ValueTo needs onupdate, and from and to as numbers.");
			return;
		}
		Launch(target, args, Kind.Value);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.Move);
	}

	public static void MoveAdd(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.MoveAdd);
	}

	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.RotateAdd);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.Dispose();
	}

	static Hashtable CleanArgs(Hashtable args)
	{
		Hashtable clean = new Hashtable(args.Count);
		foreach (DictionaryEntry entry in args)
		{
			object value = entry.Value;
			if (value is int || value is double || value is decimal || value is long)
				value = Convert.ToSingle(value);
			clean[entry.Key.ToString().ToLowerInvariant()] = value;
		}
		return clean;
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		// a new movement of the same kind replaces the one running on the object; value tweens run side by side
		if (kind != Kind.Value)
		{
			foreach (iTween other in target.GetComponents<iTween>())
			{
				if (other.kind == kind)
					other.Dispose();
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		// Only "time" sets the duration; "speed", "looptype" and "onstart" are ignored here,
		// unlike iTween, which honours them.
		if (args["time"] is float)
			tween.time = (float)args["time"];
		if (args["delay"] is float)
			tween.delay = (float)args["delay"];
		if (args["easetype"] is EaseType)
			tween.easeType = (EaseType)args["easetype"];
		else if (args["easetype"] is string)
			tween.easeType = (EaseType)Enum.Parse(typeof(EaseType), (string)args["easetype"], true);
		tween.ignoreTimeScale = args["ignoretimescale"] is bool && (bool)args["ignoretimescale"];
		tween.isLocal = args["islocal"] is bool && (bool)args["islocal"];
	}

	void Update()
	{
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float t = elapsed - delay;
		if (t < 0f)
			return;
		if (!started)
		{
			started = true;
			Begin();
		}
		bool done = t >= time;
		float ratio = done || time <= 0f ? 1f : t / time;
		Apply(Ease(easeType, ratio));
		if (done)
		{
			Dispose();
			CallBack("oncomplete", args["oncompleteparams"]);
		}
	}

	void Begin()
	{
		switch (kind)
		{
			case Kind.Value:
				fromValue = (float)args["from"];
				toValue = (float)args["to"];
				break;
			case Kind.Move:
				startVector = isLocal ? transform.localPosition : transform.position;
				// Only a "position" argument sets the goal here, so without it the transform stays
				// put; iTween also reads x, y, z, path and speed.
				endVector = args["position"] is Vector3 ? (Vector3)args["position"] : args["position"] is Transform ? ((Transform)args["position"]).position : startVector;
				break;
			case Kind.MoveAdd:
				startVector = isLocal ? transform.localPosition : transform.position;
				endVector = startVector + Amount();
				break;
			case Kind.RotateAdd:
				startVector = isLocal ? transform.localEulerAngles : transform.eulerAngles;
				endVector = startVector + Amount();
				break;
		}
	}

	Vector3 Amount()
	{
		Vector3 amount = args["amount"] is Vector3 ? (Vector3)args["amount"] : Vector3.zero;
		if (args["x"] is float) amount.x = (float)args["x"];
		if (args["y"] is float) amount.y = (float)args["y"];
		if (args["z"] is float) amount.z = (float)args["z"];
		return amount;
	}

	void Apply(float factor)
	{
		if (kind == Kind.Value)
		{
			// Only value tweens report progress here; iTween also sends onupdate for movement and
			// rotation tweens.
			CallBack("onupdate", fromValue + (toValue - fromValue) * factor);
			return;
		}
		Vector3 value = startVector + (endVector - startVector) * factor;
		if (kind == Kind.RotateAdd)
		{
			if (isLocal)
				transform.localEulerAngles = value;
			else
				transform.eulerAngles = value;
		}
		else if (isLocal)
			transform.localPosition = value;
		else
			transform.position = value;
	}

	void CallBack(string name, object value)
	{
		string method = args[name] as string;
		if (string.IsNullOrEmpty(method))
			return;
		GameObject receiver = args[name + "target"] as GameObject;
		if (receiver == null)
			receiver = gameObject;
		if (value == null)
			receiver.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		else
			receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}

	void Dispose()
	{
		enabled = false;
		Destroy(this);
	}

	// the eased progress for t from 0 to 1: 0 at the start and 1 at the end (0 again for punch)
	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.linear: return t;
			case EaseType.punch: return Easing.Punch(t);
			case EaseType.spring: return t + (1f - t) * Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f);
		}
		string name = type.ToString();
		if (name.StartsWith("easeInOut"))
			return Easing.InOut(name.Substring(9), t);
		if (name.StartsWith("easeOut"))
			return Easing.Out(name.Substring(7), t);
		return Easing.In(name.Substring(6), t);
	}
}
