// Part of the plain stand-in for the Unity engine: renderers and cameras (they hold values; nothing is drawn).
using System;
using System.Collections.Generic;
using EngineLoop;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material shared, instance;

		public bool enabled { get; set; } = true;

		public Material sharedMaterial { get { return shared; } set { shared = value; instance = null; } }
		// as Unity: reading material gives this renderer its own copy of the shared one
		public Material material
		{
			get
			{
				if (instance == null && shared != null) { instance = new Material(shared); shared = instance; }
				return shared;
			}
			set { shared = instance = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public static Camera current { get { return main; } }

		// the first enabled camera tagged MainCamera on an active object
		public static Camera main
		{
			get
			{
				foreach (Object o in Runtime.FindObjects(typeof(Camera), true))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.gameObject.CompareTag("MainCamera")) return c;
				}
				return null;
			}
		}

		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float depth { get; set; }
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight); } }
		public int pixelWidth { get { return Mathf.RoundToInt(rect.width * Screen.width); } }
		public int pixelHeight { get { return Mathf.RoundToInt(rect.height * Screen.height); } }
		public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }

		// a plain mapping: camera space scaled by the orthographic size (or the view cone at that depth)
		float HalfHeight(float z) { return orthographic ? orthographicSize : Mathf.Max(Mathf.Abs(z), 1e-4f) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float hh = HalfHeight(l.z);
			return new Vector3(l.x / (2f * hh * aspect) + 0.5f, l.y / (2f * hh) + 0.5f, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float hh = HalfHeight(v.z);
			Vector3 l = new Vector3((v.x - 0.5f) * 2f * hh * aspect, (v.y - 0.5f) * 2f * hh, v.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * pixelWidth + pixelRect.x, v.y * pixelHeight + pixelRect.y, v.z); }
		public Vector3 ScreenToViewportPoint(Vector3 p)
		{
			return new Vector3(pixelWidth == 0 ? 0f : (p.x - pixelRect.x) / pixelWidth, pixelHeight == 0 ? 0f : (p.y - pixelRect.y) / pixelHeight, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
	}
}
