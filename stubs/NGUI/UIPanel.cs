// Part of the small working replacement for NGUI 2.x: the panel that groups widgets; it keeps its alpha and
// clipping rectangle (x, y = centre, z, w = size); nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange = Vector4.zero;
	[SerializeField] float mAlpha = 1f;

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public Transform cachedTransform { get { return transform; } }

	/// <summary>Marks every widget under the panel as changed, as a redraw would.</summary>
	public void Refresh()
	{
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true)) w.MarkAsChanged();
	}

	/// <summary>The panel above a transform; as in NGUI, one is added to the root when there is none.</summary>
	public static UIPanel Find(Transform trans)
	{
		Transform root = trans;
		for (Transform t = trans; t != null; t = t.parent)
		{
			UIPanel p = t.GetComponent<UIPanel>();
			if (p != null) return p;
			root = t;
		}
		return root.gameObject.AddComponent<UIPanel>();
	}
}
