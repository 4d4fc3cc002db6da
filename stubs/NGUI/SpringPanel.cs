// Part of the small working replacement for NGUI 2.x: moves a panel's object to a target position on the frame
// loop, shifting the panel's clip range with it as a scroll does.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		Vector3 before = transform.localPosition;
		float t = Mathf.Clamp01(strength * Time.deltaTime);
		Vector3 after = before + (target - before) * t;
		bool done = (after - target).magnitude < 0.01f;
		if (done) after = target;
		Shift(after - before);
		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	void Shift(Vector3 offset)
	{
		UIDraggablePanel drag = GetComponent<UIDraggablePanel>();
		if (drag != null)
		{
			drag.MoveRelative(offset);
			return;
		}
		transform.localPosition += offset;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector4 cr = panel.clipRange;
			cr.x -= offset.x;
			cr.y -= offset.y;
			panel.clipRange = cr;
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
