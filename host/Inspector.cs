// The start: what Unity's editor held for the game. Fill gives each empty serialized field of the game's scripts
// what a designer would have put there (a child object with the field's component, a blank art asset, the game's
// asset of the field's type); Asset and Prefab read an asset's fields from the JSON at its Resources path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using EngineLoop;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
	public static class Inspector
	{
		const int MaxDepth = 6;
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly game = typeof(App).Assembly;
		static readonly Dictionary<object, string[]> left = new Dictionary<object, string[]>(ReferenceEqualityComparer.Instance);
		static readonly Dictionary<Type, Type[]> companions = new Dictionary<Type, Type[]>();

		// Forgets the last program's scenes.
		public static void Clear()
		{
			left.Clear();
			companions.Clear();
		}

		// Fields that the scene leaves empty on that script (the part of a shared script that this scene doesn't use),
		// or on every script of that type (a reference that the code sets).
		public static void Leave(object scriptOrType, params string[] fields)
		{
			left[scriptOrType] = fields;
		}

		// Every script under root, and what filling them creates.
		public static void FillTree(GameObject root)
		{
			foreach (MonoBehaviour script in root.GetComponentsInChildren<MonoBehaviour>(true))
			{
				Require(script);
				Fill(script, script.gameObject, 0);
			}
		}

		// Components that the project's objects with that script always have beside it (a message's panel, which it fades).
		public static void Companion(Type script, params Type[] with)
		{
			companions[script] = with;
		}

		// A required component of an abstract type (UITweener) is one of its kinds; a companion is added too.
		static void Require(MonoBehaviour script)
		{
			Type[] with;
			if (companions.TryGetValue(script.GetType(), out with))
				foreach (Type c in with)
					if (script.GetComponent(c) == null) script.gameObject.AddComponent(c);
			foreach (RequireComponent need in script.GetType().GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type r in new[] { need.m_Type0, need.m_Type1, need.m_Type2 })
					if (r != null && r.IsAbstract && script.GetComponent(r) == null) script.gameObject.AddComponent(Concrete(r));
		}

		// A ScriptableObject of the game as the inspector saved it at that Resources path, registered there.
		public static T Asset<T>(string path, Action<T> setup = null) where T : ScriptableObject
		{
			T asset = ScriptableObject.CreateInstance<T>();
			asset.name = System.IO.Path.GetFileName(path);
			Read(asset, path);
			Engine.BuildAsset(() => { setup?.Invoke(asset); Fill(asset, null, 1); return asset; });
			Engine.RegisterResource(path, asset);
			return asset;
		}

		// A prefab: an object with the script T, its fields read from the JSON at path (if any) and filled; registered.
		public static T Prefab<T>(string path, bool active = true, Action<T> setup = null) where T : Component
		{
			T script = Engine.BuildAsset(() =>
			{
				GameObject go = new GameObject(System.IO.Path.GetFileName(path));
				go.SetActive(active);
				T c = go.GetComponent<T>() ?? go.AddComponent<T>();
				Read(c, path);
				setup?.Invoke(c);
				FillTree(go);
				return c;
			});
			Engine.RegisterResource(path, script.gameObject);
			return script;
		}

		// The fields saved in the JSON text asset at path.
		public static void Read(object target, string path)
		{
			TextAsset json = Resources.Load<TextAsset>(path);
			if (json == null) return;
			using (JsonDocument doc = JsonDocument.Parse(json.text))
				Apply(target, doc.RootElement);
		}

		static void Apply(object target, JsonElement values)
		{
			foreach (JsonProperty p in values.EnumerateObject())
			{
				FieldInfo f = Fields(target.GetType()).FirstOrDefault(x => x.Name == p.Name);
				if (f == null) throw new InvalidOperationException(target.GetType().Name + " has no field " + p.Name);
				f.SetValue(target, Value(p.Value, f.FieldType, f.GetValue(target)));
			}
		}

		static object Value(JsonElement e, Type t, object current)
		{
			if (t == typeof(string)) return e.GetString();
			if (t == typeof(bool)) return e.GetBoolean();
			if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt32());
			if (t == typeof(decimal)) return e.GetDecimal();
			if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t);
			if (t == typeof(Color)) { float[] c = Floats(e); return new Color(c[0], c[1], c[2], c.Length > 3 ? c[3] : 1f); }
			if (t == typeof(Vector2)) { float[] v = Floats(e); return new Vector2(v[0], v[1]); }
			if (t == typeof(Vector3)) { float[] v = Floats(e); return new Vector3(v[0], v[1], v[2]); }
			if (t.IsArray)
			{
				Array a = Array.CreateInstance(t.GetElementType(), e.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in e.EnumerateArray()) a.SetValue(Value(item, t.GetElementType(), null), i++);
				return a;
			}
			if (typeof(IList).IsAssignableFrom(t) && t.IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (JsonElement item in e.EnumerateArray()) list.Add(Value(item, t.GetGenericArguments()[0], null));
				return list;
			}
			object o = current;
			if (o == null)
			{
				o = typeof(ScriptableObject).IsAssignableFrom(t) ? ScriptableObject.CreateInstance(t) : Activator.CreateInstance(t, true);
				if (o is ScriptableObject so && e.TryGetProperty("levelName", out JsonElement n)) so.name = n.GetString();
			}
			Apply(o, e);
			return o;
		}

		static float[] Floats(JsonElement e) { return e.EnumerateArray().Select(x => x.GetSingle()).ToArray(); }

		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared)) yield return f;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(HideInInspector))) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField));
		}

		// Fills the empty fields of a script (or of a serializable class it holds); new objects go under owner.
		static void Fill(object target, GameObject owner, int depth)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				if (f.DeclaringType.Assembly != game || !Serialized(f) || Left(target, f.Name)) continue;
				Type t = f.FieldType;
				object value = f.GetValue(target);
				if (t == typeof(string)) { if (value == null) f.SetValue(target, ""); continue; }
				if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
				{
					Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
					IList list = (IList)value;
					if (list == null) f.SetValue(target, list = t.IsArray ? Array.CreateInstance(et, Art(et) ? 1 : 0) : (IList)Activator.CreateInstance(t));
					for (int i = 0; i < list.Count; i++)
						if (list[i] == null || (list[i] is Object o && o == null)) list[i] = Make(et, f.Name + i, owner, depth, f.Name);
						else if (Plain(et) && depth < MaxDepth) Fill(list[i], owner, depth + 1);
					continue;
				}
				if (value is Object uo ? uo != null : value != null)
				{
					if (Plain(t) && depth < MaxDepth) Fill(value, owner, depth + 1);
					continue;
				}
				object made = Make(t, f.Name, owner, depth, f.Name);
				if (made != null) f.SetValue(target, made);
			}
		}

		static bool Left(object target, string field)
		{
			string[] fields;
			return (left.TryGetValue(target, out fields) || left.TryGetValue(target.GetType(), out fields)) && fields.Contains(field);
		}

		static bool Plain(Type t) { return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.Assembly == game && t.IsDefined(typeof(SerializableAttribute), false); }
		static bool Art(Type t) { return t == typeof(AudioClip) || t == typeof(Texture) || t == typeof(Texture2D); }

		static object Make(Type t, string name, GameObject owner, int depth, string field)
		{
			if (Art(t)) return t == typeof(AudioClip) ? (object)new AudioClip { name = name } : new Texture2D(1, 1) { name = name };
			if (Plain(t) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object o = Activator.CreateInstance(t);
				if (depth < MaxDepth) Fill(o, owner, depth + 1);
				return o;
			}
			if (typeof(ScriptableObject).IsAssignableFrom(t))
				return Resources.FindObjectsOfTypeAll(t).FirstOrDefault();
			if (depth >= MaxDepth || (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))) return null;
			if (t.IsAbstract) t = Concrete(t);
			if (t == null || t.IsGenericType) return null;
			// a field that names a singleton points at the scene's one
			if (Singleton(t) && Object.FindObjectOfType(t) is Component single) return single;
			bool prefab = field.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 && owner != null;
			Func<Object> build = () =>
			{
				GameObject go = new GameObject(prefab ? t.Name : name);
				if (!prefab && owner != null) go.transform.parent = owner.transform;
				if (t == typeof(GameObject)) return go;
				if (t == typeof(Transform)) return go.transform;
				Component c = go.GetComponent(t) ?? go.AddComponent(t);
				foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
				{
					Require(script);
					Fill(script, go, depth + 1);
				}
				return c;
			};
			return prefab ? Engine.BuildAsset(build) : build();
		}

		// the first kind (by name) of an abstract component type
		static Type Concrete(Type t)
		{
			return game.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).Where(x => t.IsAssignableFrom(x) && !x.IsAbstract && !x.IsGenericType).OrderBy(x => x.Name).FirstOrDefault();
		}

		static bool Singleton(Type t)
		{
			for (Type b = t.BaseType; b != null; b = b.BaseType)
				if (b.IsGenericType && b.Name.StartsWith("MonoSingleton")) return true;
			return false;
		}
	}
}
