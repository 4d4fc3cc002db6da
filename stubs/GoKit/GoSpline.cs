// Stands in for GoKit's GoSpline: a path through the given nodes. Two nodes make a straight line,
// three a quadratic and four a cubic Bezier curve; more make a Catmull-Rom curve whose first and
// last nodes only steer its ends.
using UnityEngine;

public class GoSpline
{
	readonly Vector3[] nodes;

	public GoSpline(Vector3[] nodes)
	{
		this.nodes = (Vector3[])nodes.Clone();
	}

	public Vector3 getPointOnPath(float t)
	{
		Vector3[] p = nodes;
		float u = 1f - t;
		switch (p.Length)
		{
			case 0: return Vector3.zero;
			case 1: return p[0];
			case 2: return p[0] + (p[1] - p[0]) * t;
			case 3: return p[0] * (u * u) + p[1] * (2f * u * t) + p[2] * (t * t);
			case 4: return p[0] * (u * u * u) + p[1] * (3f * u * u * t) + p[2] * (3f * u * t * t) + p[3] * (t * t * t);
		}
		// the curve runs from p[1] to p[n-2]
		int sections = p.Length - 3;
		int i = Mathf.Min(Mathf.FloorToInt(t * sections), sections - 1);
		float s = t * sections - i;
		Vector3 a = p[i], b = p[i + 1], c = p[i + 2], d = p[i + 3];
		return 0.5f * (2f * b + (c - a) * s + (2f * a - 5f * b + 4f * c - d) * (s * s) + (3f * b - a - 3f * c + d) * (s * s * s));
	}
}
