// Part of the plain stand-in for the Unity engine: GameObject (components, tags, active state, Find).
using System;
using System.Collections.Generic;
using EngineLoop;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly Transform tr;
		internal bool selfActive = true;
		internal bool isAsset;      // built by Engine.BuildAsset: no lifecycle, not found by Find*
		internal bool keepOnLoad;   // DontDestroyOnLoad
		string objectTag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			isAsset = Runtime.assetDepth > 0;
			if (!isAsset) Runtime.live.Add(this);
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			tr.awoken = !isAsset;
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tr; } }
		public int layer { get; set; }
		/// <summary>
		/// Any string is taken as a tag and null becomes Untagged; Unity rejects a tag not defined
		/// in the project with an error.
		/// </summary>
		public string tag { get { return objectTag; } set { objectTag = value ?? "Untagged"; } }
		public bool CompareTag(string tag) { return objectTag == tag; }

		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = tr; t != null; t = t.parentT)
					if (!t.go.selfActive || t.go.destroyed) return false;
				return true;
			}
		}

		// legacy (Unity 3) active flag
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (selfActive == value || destroyed) return;
			bool was = activeInHierarchy;
			selfActive = value;
			if (was != activeInHierarchy) Runtime.ActiveChanged(this);
		}

		// components
		public Component AddComponent(Type componentType) { return Runtime.AddComponent(this, componentType); }
		public T AddComponent<T>() where T : Component { return (T)Runtime.AddComponent(this, typeof(T)); }
		public Component AddComponent(string className) { return Runtime.AddComponent(this, Runtime.FindComponentType(className)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type) return c;
			return null;
		}

		public T[] GetComponents<T>() { return Collect<T>(typeof(T), false, false, true); }

		public Component GetComponentInChildren(Type type) { Component[] a = Collect<Component>(type, true, false, false); return a.Length > 0 ? a[0] : null; }
		public T GetComponentInChildren<T>() { T[] a = Collect<T>(typeof(T), true, false, false); return a.Length > 0 ? a[0] : default(T); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Collect<Component>(type, true, false, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return Collect<T>(typeof(T), true, false, false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(typeof(T), true, false, includeInactive); }

		public T GetComponentInParent<T>() { T[] a = Collect<T>(typeof(T), false, true, false); return a.Length > 0 ? a[0] : default(T); }

		// this object, then its children depth first or its parents; inactive objects only when asked
		T[] Collect<T>(Type type, bool children, bool parents, bool includeInactive)
		{
			List<T> found = new List<T>();
			if (children) CollectDown(tr, type, includeInactive, found);
			else if (parents)
			{
				for (Transform t = tr; t != null; t = t.parentT)
					if (includeInactive || t.go.activeInHierarchy) AddMatches(t.go, type, found);
			}
			else AddMatches(this, type, found);
			return typeof(T) == typeof(Component) ? (T[])(object)Runtime.Typed(found.ConvertAll(c => (Component)(object)c), type) : found.ToArray();
		}

		static void CollectDown<T>(Transform t, Type type, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !t.go.activeInHierarchy) return;
			AddMatches(t.go, type, found);
			foreach (Transform child in t.children) CollectDown(child, type, includeInactive, found);
		}

		static void AddMatches<T>(GameObject g, Type type, List<T> found)
		{
			foreach (Component c in g.components)
				if (type.IsInstanceOfType(c)) found.Add((T)(object)c);
		}

		// messages
		public void SendMessage(string methodName) { Runtime.SendMessage(this, methodName, Runtime.NoArg, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Runtime.SendMessage(this, methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Runtime.SendMessage(this, methodName, Runtime.NoArg, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Runtime.SendMessage(this, methodName, value, options); }
		public void SendMessageUpwards(string methodName) { Runtime.SendMessageUpwards(this, methodName, Runtime.NoArg, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { Runtime.SendMessageUpwards(this, methodName, Runtime.NoArg, options); }
		public void BroadcastMessage(string methodName) { Runtime.BroadcastMessage(this, methodName, Runtime.NoArg, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { Runtime.BroadcastMessage(this, methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Runtime.BroadcastMessage(this, methodName, Runtime.NoArg, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Runtime.BroadcastMessage(this, methodName, parameter, options); }

		// legacy shortcuts
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		// finding
		public static GameObject Find(string name) { return Runtime.FindGameObject(name); }
		/// <summary>
		/// An unknown tag simply gives null here, where Unity throws if the tag is not defined in
		/// the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in Runtime.live)
				if (!g.destroyed && g.objectTag == tag && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Runtime.live.FindAll(g => !g.destroyed && g.objectTag == tag && g.activeInHierarchy).ToArray();
		}
	}
}
