// Part of the small working replacement for NGUI 2.x: lays its children out in rows and columns sized by their
// widgets' bounds plus padding, by setting their localPosition.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public enum Direction { Down, Up }

	public int columns = 0;
	public Direction direction = Direction.Down;
	public Vector2 padding = Vector2.zero;
	public bool sorted = false;
	public bool hideInactive = true;
	public bool repositionNow = false;

	bool mStarted = false;

	void Start()
	{
		mStarted = true;
		Reposition();
	}

	void LateUpdate()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public List<Transform> children
	{
		get
		{
			List<Transform> list = new List<Transform>();
			for (int i = 0; i < transform.childCount; ++i)
			{
				Transform t = transform.GetChild(i);
				if (t != null && (!hideInactive || t.gameObject.activeSelf)) list.Add(t);
			}
			if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
			return list;
		}
	}

	/// <summary>Places each child so that its bounds start at its cell's corner; a column is as wide as its widest
	/// child and a row as tall as its tallest.</summary>
	public void Reposition()
	{
		if (!mStarted)
		{
			repositionNow = true;
			return;
		}
		List<Transform> list = children;
		int cols = columns > 0 ? columns : list.Count;
		if (cols == 0) return;
		int rows = (list.Count + cols - 1) / cols;
		Bounds[] bounds = new Bounds[list.Count];
		float[] widths = new float[cols];
		float[] heights = new float[rows];
		for (int i = 0; i < list.Count; ++i)
		{
			bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
			Vector3 scale = list[i].localScale;
			widths[i % cols] = Mathf.Max(widths[i % cols], bounds[i].size.x * scale.x);
			heights[i / cols] = Mathf.Max(heights[i / cols], bounds[i].size.y * scale.y);
		}
		for (int i = 0; i < list.Count; ++i)
		{
			int c = i % cols, r = i / cols;
			float x = 0f, y = 0f;
			for (int k = 0; k < c; ++k) x += widths[k] + padding.x * 2f;
			for (int k = 0; k < r; ++k) y += heights[k] + padding.y * 2f;
			Vector3 scale = list[i].localScale;
			Vector3 min = Vector3.Scale(bounds[i].min, scale);
			Vector3 max = Vector3.Scale(bounds[i].max, scale);
			float px = padding.x + x - min.x;
			float py = direction == Direction.Down ? -(padding.y + y) - max.y : padding.y + y - min.y;
			list[i].localPosition = new Vector3(px, py, list[i].localPosition.z);
		}
	}
}
