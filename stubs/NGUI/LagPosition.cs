// Part of the small working replacement for NGUI 2.x (its example script): the object trails behind its parent's
// movement, catching up at speed per axis.
using UnityEngine;

public class LagPosition : MonoBehaviour
{
	public Vector3 speed = new Vector3(10f, 10f, 10f);
	public bool ignoreTimeScale = true;

	Vector3 mRelative;
	Vector3 mAbsolute;

	void OnEnable()
	{
		mRelative = transform.localPosition;
		mAbsolute = transform.position;
	}

	void Update()
	{
		Transform parent = transform.parent;
		if (parent == null) return;
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		Vector3 target = parent.position + parent.rotation * mRelative;
		mAbsolute.x = Mathf.Lerp(mAbsolute.x, target.x, Mathf.Clamp01(delta * speed.x));
		mAbsolute.y = Mathf.Lerp(mAbsolute.y, target.y, Mathf.Clamp01(delta * speed.y));
		mAbsolute.z = Mathf.Lerp(mAbsolute.z, target.z, Mathf.Clamp01(delta * speed.z));
		transform.position = mAbsolute;
	}
}
