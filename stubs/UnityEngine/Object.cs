// Part of the plain stand-in for the Unity engine: Object, the base of every engine object
// (Unity's == null for destroyed objects, Instantiate, Destroy, Find*).
using System;
using System.Collections.Generic;
using EngineLoop;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int instanceId = ++nextId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value ?? ""; } }

		public int GetInstanceID() { return instanceId; }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, null)) return IsNull(b);
			if (ReferenceEquals(b, null)) return a.destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}
		public override int GetHashCode() { return instanceId; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal Object ShallowCopy()
		{
			Object o = (Object)MemberwiseClone();
			o.instanceId = ++nextId;
			o.destroyed = false;
			return o;
		}

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, false, Vector3.zero, Quaternion.identity); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Runtime.QueueDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Runtime.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			// Any object gets the flag here, child or not; Unity keeps only root objects and warns
			// for others.
			GameObject go = target as GameObject ?? (target is Component c ? c.gameObject : null);
			if (go != null) go.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Runtime.FindObjects(type, true)) return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object[] FindObjectsOfType(Type type) { return Runtime.Typed(Runtime.FindObjects(type, true), type); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Runtime.FindObjects(typeof(T), true).ConvertAll(o => (T)o).ToArray(); }
	}
}
