// Part of the plain stand-in for the Unity engine: Transform (hierarchy and position, rotation, scale through the parent chain).
using System;
using System.Collections;
using System.Collections.Generic;
using EngineLoop;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lp = Vector3.zero, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;

		internal Transform() { }

		// as Unity: set on any change of this transform or a parent's, cleared only by the game
		public bool hasChanged { get; set; } = true;

		void Changed()
		{
			hasChanged = true;
			foreach (Transform c in children) c.Changed();
		}

		public Vector3 localPosition { get { return lp; } set { lp = value; Changed(); } }
		public Quaternion localRotation { get { return lr; } set { lr = value; Changed(); } }
		public Vector3 localScale { get { return ls; } set { ls = value; Changed(); } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentT == null ? lp : parentT.TransformPoint(lp); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 r = lr * Vector3.Scale(ls, p) + lp;
			return parentT == null ? r : parentT.TransformPoint(r);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentT != null) p = parentT.InverseTransformPoint(p);
			p = Quaternion.Inverse(lr) * (p - lp);
			return new Vector3(Div(p.x, ls.x), Div(p.y, ls.y), Div(p.z, ls.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) localRotation = lr * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }

		// hierarchy
		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == parentT) return;
			for (Transform t = newParent; t != null; t = t.parentT)
				if (t == this) { Debug.LogError(name + " keeps its parent: an object can't be put under itself or its own children."); return; }
			bool wasActive = go.activeInHierarchy;
			Vector3 wp = position, wsc = lossyScale;
			Quaternion wr = rotation;
			if (parentT != null) parentT.children.Remove(this);
			parentT = newParent;
			if (newParent != null) newParent.children.Add(this);
			Changed();
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = newParent != null ? newParent.lossyScale : Vector3.one;
				localScale = new Vector3(ps.x == 0f ? ls.x : wsc.x / ps.x, ps.y == 0f ? ls.y : wsc.y / ps.y, ps.z == 0f ? ls.z : wsc.z / ps.z);
			}
			if (wasActive != go.activeInHierarchy) Runtime.ActiveChanged(go);
		}

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }
		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t.parentT) if (t == parent) return true;
			return false;
		}

		// a child by name or by path "a/b/c" below this one, inactive ones included
		public Transform Find(string name)
		{
			if (name == null) return null;
			return FindPath(this, name.Split('/'), 0);
		}
		public Transform FindChild(string name) { return Find(name); }

		static Transform FindPath(Transform t, string[] parts, int i)
		{
			if (i == parts.Length) return t;
			if (parts[i].Length == 0) return FindPath(t, parts, i + 1);
			foreach (Transform c in t.children)
			{
				if (c.go.name != parts[i]) continue;
				Transform r = FindPath(c, parts, i + 1);
				if (r != null) return r;
			}
			return null;
		}

		// as Unity: walks the live child list by index
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++) yield return children[i];
		}
	}

	public enum Space { World, Self }
}
