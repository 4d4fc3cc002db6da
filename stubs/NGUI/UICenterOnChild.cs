// Part of the small working replacement for NGUI 2.x: scrolls the draggable panel above it so that the child nearest
// the panel's centre comes to the centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;

	GameObject mCenteredObject;

	void OnEnable() { Recenter(); }

	public void Recenter()
	{
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag == null) return;
		Transform panelTrans = drag.panel.cachedTransform;
		Vector4 cr = drag.panel.clipRange;
		Vector3 center = panelTrans.TransformPoint(new Vector3(cr.x, cr.y, 0f));

		float best = float.MaxValue;
		Transform closest = null;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float d = (t.position - center).sqrMagnitude;
			if (d < best)
			{
				best = d;
				closest = t;
			}
		}
		mCenteredObject = closest != null ? closest.gameObject : null;
		if (closest == null) return;

		Vector3 offset = panelTrans.InverseTransformPoint(closest.position) - panelTrans.InverseTransformPoint(center);
		if (drag.scale.x == 0f) offset.x = 0f;
		if (drag.scale.y == 0f) offset.y = 0f;
		if (drag.scale.z == 0f) offset.z = 0f;
		drag.currentMomentum = Vector3.zero;
		SpringPanel.Begin(drag.gameObject, panelTrans.localPosition - offset, springStrength).onFinished = onFinished;
	}
}
