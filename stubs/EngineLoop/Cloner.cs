// Part of the plain stand-in for the Unity engine: Instantiate's deep copy. The copied hierarchy gets new
// components (made with Activator, so field initializers run) whose serialized fields are copied as Unity
// does: references into the copied hierarchy point at the copy, others stay.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace EngineLoop
{
	internal static class Cloner
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		/// <summary>
		/// Plain serializable objects nested deeper than seven levels come out as null here, and
		/// structs at that depth are kept as they are, while Unity's serializer goes ten levels
		/// deep before it stops.
		/// </summary>
		const int MaxDepth = 7;

		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("Nothing to copy: the original given to Instantiate is null or destroyed.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				Object copy;
				if (original is ScriptableObject)
				{
					copy = (Object)Activator.CreateInstance(original.GetType(), true);
					map[original] = copy;
					CopyFields(original, copy, map, true);
					Runtime.SendScriptable((ScriptableObject)copy, "Awake");
					Runtime.SendScriptable((ScriptableObject)copy, "OnEnable");
				}
				else copy = original is Material m ? new Material(m) : original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyObject(src, null, map, pairs);    // built inactive, so nothing wakes early
			foreach (KeyValuePair<Component, Component> p in pairs)
				CopyFields(p.Key, p.Value, map, p.Key is MonoBehaviour);
			root.name = src.name + "(Clone)";
			if (place)
			{
				root.transform.position = position;
				root.transform.rotation = rotation;
			}
			root.SetActive(src.activeSelf);
			return original is GameObject ? root : map[original];
		}

		static GameObject CopyObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject g = new GameObject(src.name);
			g.selfActive = parent != null && src.selfActive;
			g.tag = src.tag;
			g.layer = src.layer;
			map[src] = g;
			map[src.transform] = g.transform;
			Transform t = g.transform, st = src.transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (parent != null)
			{
				t.parentT = parent;
				parent.children.Add(t);
			}
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
				Runtime.Attach(g, n);
			}
			foreach (Transform child in st.children) CopyObject(child.gameObject, t, map, pairs);
			return g;
		}

		// scripts: Unity's serialized fields; engine components: all their own fields
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map, bool scriptRules)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (f.IsStatic || f.IsLiteral) continue;
					if (scriptRules)
					{
						if (!Serialized(f)) continue;
						f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, 0));
					}
					else f.SetValue(to, CopyRaw(f.GetValue(from), map));
				}
		}

		static bool Serialized(FieldInfo f)
		{
			// SerializeReference gets no special case here. A field of interface or abstract type
			// fails SerializableType, so it keeps whatever the new instance was built with,
			// whereas Unity copies such a value with its real type.
			return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && SerializableType(f.FieldType, true);
		}

		static bool SerializableType(Type t, bool allowContainer)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return allowContainer && t.GetArrayRank() == 1 && SerializableType(t.GetElementType(), false);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return allowContainer && SerializableType(t.GetGenericArguments()[0], false);
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
			return t.IsSerializable && (t.IsValueType || t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return Default(declared, depth);
			if (v is Object obj) return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Type et = declared.IsArray ? declared.GetElementType() : t.GetElementType();
				Array n = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), et, map, depth), i);
				return n;
			}
			if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = t.GetGenericArguments()[0];
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in list) n.Add(CopyValue(e, et, map, depth));
				return n;
			}
			if (t.IsValueType && (t.Namespace == "UnityEngine" || !t.IsSerializable)) return v;
			if (depth >= MaxDepth) return t.IsValueType ? v : null;
			Type make = !declared.IsAbstract && !declared.IsInterface && declared.IsAssignableFrom(t) && SerializableType(declared, false) ? declared : t;
			object copy = New(make);
			for (Type k = make; k != null && k != typeof(object) && k != typeof(ValueType); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(Declared))
					if (!f.IsStatic && !f.IsLiteral && Serialized(f)) f.SetValue(copy, CopyValue(f.GetValue(v), f.FieldType, map, depth + 1));
			return copy;
		}

		// what Unity's serializer makes of a null: "" for strings, empty arrays and lists, a new plain serializable object
		static object Default(Type t, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (depth < MaxDepth && !t.IsValueType && !typeof(Object).IsAssignableFrom(t) && SerializableType(t, false)) return New(t);
			return null;
		}

		static object New(Type t)
		{
			if (t.IsValueType) return Activator.CreateInstance(t);
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		// engine components keep their state in plain fields: copied, with arrays and lists copied and references remapped
		static object CopyRaw(object v, Dictionary<Object, Object> map)
		{
			if (v is Object obj) return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
			if (v is Array a && a.Rank == 1)
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(CopyRaw(n.GetValue(i), map), i);
				return n;
			}
			if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) n.Add(CopyRaw(e, map));
				return n;
			}
			return v;
		}
	}
}
