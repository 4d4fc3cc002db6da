// Part of the plain stand-in for the Unity engine: Resources (what Engine.RegisterResource registered, and text
// files under Engine.ResourceRoots as TextAssets) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using EngineLoop;

namespace UnityEngine
{
	public sealed class Resources
	{
		static readonly string[] textExtensions = { "", ".txt", ".json", ".bytes", ".csv", ".xml" };
		static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>(StringComparer.OrdinalIgnoreCase);

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (Engine.resources.TryGetValue(path, out Object o) && !Object.IsNull(o))
				return Match(o, systemTypeInstance);
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return LoadText(path);
			return null;
		}

		static Object Match(Object o, Type type)
		{
			if (type.IsInstanceOfType(o)) return o;
			if (o is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
			return null;
		}

		static TextAsset LoadText(string path)
		{
			if (texts.TryGetValue(path, out TextAsset cached)) return cached;
			foreach (string root in Engine.ResourceRoots)
				foreach (string ext in textExtensions)
				{
					string file = Path.Combine(root, path + ext);
					if (!File.Exists(file)) continue;
					TextAsset t = new TextAsset(File.ReadAllBytes(file));
					t.name = Path.GetFileNameWithoutExtension(path);
					return texts[path] = t;
				}
			return null;
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string prefix = path.TrimEnd('/');
			List<Object> found = new List<Object>();
			foreach (KeyValuePair<string, Object> p in Engine.resources)
			{
				if (!(p.Key.Equals(prefix, StringComparison.OrdinalIgnoreCase) || prefix.Length == 0 || p.Key.StartsWith(prefix + "/", StringComparison.OrdinalIgnoreCase))) continue;
				Object o = Object.IsNull(p.Value) ? null : Match(p.Value, systemTypeInstance);
				if (o != null) found.Add(o);
			}
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				foreach (string root in Engine.ResourceRoots)
				{
					string dir = Path.Combine(root, prefix);
					if (!Directory.Exists(dir)) continue;
					foreach (string file in Directory.GetFiles(dir))
					{
						string rel = (prefix.Length > 0 ? prefix + "/" : "") + Path.GetFileNameWithoutExtension(file);
						if (Engine.resources.ContainsKey(rel)) continue;
						TextAsset t = LoadText(rel);
						if (t != null && !found.Contains(t)) found.Add(t);
					}
				}
			return Runtime.Typed(found, systemTypeInstance);
		}

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> found = Runtime.FindObjects(type, false);
			foreach (Object o in Engine.resources.Values)
				if (!Object.IsNull(o) && type.IsInstanceOfType(o) && !found.Contains(o)) found.Add(o);
			return Runtime.Typed(found, type);
		}

		/// <summary>
		/// Frees nothing and returns an operation that is already done, while Unity unloads assets
		/// nothing refers to before its operation completes.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
	}

	public class TextAsset : Object
	{
		readonly byte[] data;

		public TextAsset() { data = new byte[0]; }
		internal TextAsset(byte[] bytes) { data = bytes; }

		public string text { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
		public override string ToString() { return text; }
	}
}
