// Part of the small working replacement for NGUI 2.x: lays its children out in cells of cellWidth x cellHeight,
// maxPerLine to a line, by setting their localPosition; the project added centring and Reposition(bool).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	// Added by the project: centre the laid-out block on the grid's origin.
	public enum Center { None, Horizontal, Vertical, Both }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Center center = Center.None;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow = false;
	public bool sorted = false;
	public bool hideInactive = true;

	bool mStarted = false;

	void Start()
	{
		mStarted = true;
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition() { Reposition(false); }

	/// <summary>Lays the children out now, or, with animate, moves them there over a short tween. Before Start it
	/// waits for Start, as NGUI's grid does.</summary>
	public void Reposition(bool animate)
	{
		if (!mStarted)
		{
			repositionNow = true;
			return;
		}
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (t != null && (!hideInactive || t.gameObject.activeSelf)) list.Add(t);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		int lines = 0, perLine = 0, x = 0, y = 0;
		Vector3[] pos = new Vector3[list.Count];
		for (int i = 0; i < list.Count; ++i)
		{
			float depth = list[i].localPosition.z;
			pos[i] = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			perLine = Mathf.Max(perLine, x + 1);
			lines = y + 1;
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}

		// The block spans perLine cells along the arrangement and lines cells across it.
		int cols = arrangement == Arrangement.Horizontal ? perLine : lines;
		int rows = arrangement == Arrangement.Horizontal ? lines : perLine;
		Vector3 offset = Vector3.zero;
		if (center == Center.Horizontal || center == Center.Both) offset.x = -(cols - 1) * cellWidth * 0.5f;
		if (center == Center.Vertical || center == Center.Both) offset.y = (rows - 1) * cellHeight * 0.5f;

		for (int i = 0; i < list.Count; ++i)
		{
			if (animate) TweenPosition.Begin(list[i].gameObject, 0.15f, pos[i] + offset);
			else list[i].localPosition = pos[i] + offset;
		}
	}
}
