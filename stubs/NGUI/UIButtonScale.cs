// Part of the small working replacement for NGUI 2.x: scales the target while the button is pressed.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);

	Vector3 mScale;
	bool mInitDone = false;

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if (!mInitDone)
		{
			mInitDone = true;
			if (tweenTarget == null) tweenTarget = transform;
			mScale = tweenTarget.localScale;
		}
		tweenTarget.localScale = isPressed ? Vector3.Scale(mScale, pressed) : mScale;
	}
}
