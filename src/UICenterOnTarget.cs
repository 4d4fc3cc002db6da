using UnityEngine;

/// <summary>
/// Scrolls the draggable panel above it until a given object sits in the middle of the panel's
/// view, with a spring, along the axes the panel scrolls (as CollapsableSection does for a section).
/// </summary>
public class UICenterOnTarget : MonoBehaviour
{
	public float springStrength = 8f;

	public void RecenterOnGameObject(GameObject target)
	{
		UIDraggablePanel draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (draggablePanel == null || target == null)
		{
			return;
		}
		Vector4 cr = draggablePanel.panel.clipRange;
		Transform cachedTransform = draggablePanel.panel.cachedTransform;

		Vector3 center = cachedTransform.localPosition;
		center.x += cr.x;
		center.y += cr.y;
		center = cachedTransform.parent.TransformPoint(center);

		Vector3 offset = cachedTransform.InverseTransformPoint(target.transform.position) - cachedTransform.InverseTransformPoint(center);
		if (draggablePanel.scale.x == 0f)
		{
			offset.x = 0f;
		}
		if (draggablePanel.scale.y == 0f)
		{
			offset.y = 0f;
		}
		offset.z = 0f;
		draggablePanel.currentMomentum = Vector3.zero;
		SpringPanel.Begin(draggablePanel.gameObject, cachedTransform.localPosition - offset, springStrength);
	}
}
