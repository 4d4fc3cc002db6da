// Part of the small working replacement for NGUI 2.x: the bounds of the widgets under a transform.
using UnityEngine;

public static class NGUIMath
{
	/// <summary>Bounds of every active widget under trans, in trans's own space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		return CalculateRelativeWidgetBounds(trans, trans);
	}

	/// <summary>Bounds of every active widget under child, in root's space; empty bounds at zero when none.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled) continue;
			Vector2 size = w.relativeSize;
			Vector2 a = w.pivotAnchor;
			Vector3 lo = new Vector3(-a.x * size.x, -a.y * size.y, 0f);
			Vector3 hi = new Vector3((1f - a.x) * size.x, (1f - a.y) * size.y, 0f);
			for (int i = 0; i < 4; ++i)
			{
				Vector3 corner = new Vector3(i % 2 == 0 ? lo.x : hi.x, i < 2 ? lo.y : hi.y, 0f);
				Vector3 p = root.InverseTransformPoint(w.transform.TransformPoint(corner));
				if (!any) { min = max = p; any = true; }
				else { min = Vector3.Min(min, p); max = Vector3.Max(max, p); }
			}
		}
		Bounds b = new Bounds(min, Vector3.zero);
		b.Encapsulate(max);
		return b;
	}
}
