/*
 * Tween that sets the transform's local rotation by lerping Euler angles from `from` to `to` with
 * the tween factor. Begin starts a TweenRotation on a GameObject, and a zero or negative duration
 * samples the end state and disables it at once.
 */
using UnityEngine;

public class SpecialTweenRotation : UITweener
{
	public Vector3 from;

	public Vector3 to;

	private Transform mTrans;

	public Transform cachedTransform
	{
		get
		{
			if (mTrans == null)
			{
				mTrans = base.transform;
			}
			return mTrans;
		}
	}

	public Quaternion rotation
	{
		get
		{
			return cachedTransform.localRotation;
		}
		set
		{
			cachedTransform.localRotation = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		// Euler angles are lerped per component, so a tween from y = 350 to y = 10 turns through
		// 340 degrees, not 20.
		cachedTransform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation tweenRotation = UITweener.Begin<TweenRotation>(go, duration);
		tweenRotation.from = tweenRotation.rotation.eulerAngles;
		tweenRotation.to = rot.eulerAngles;
		if (duration <= 0f)
		{
			tweenRotation.Sample(1f, true);
			tweenRotation.enabled = false;
		}
		return tweenRotation;
	}
}
