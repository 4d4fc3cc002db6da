// Part of the plain stand-in for the Unity engine: PlayerPrefs, kept in PlayerPrefs.json in Engine.DataPath
// and written through on each change, so a restarted (or killed) game keeps them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using EngineLoop;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Engine.DataPath, "PlayerPrefs.json"); } }

		internal static void Reload() { values = null; }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return values;
				try
				{
					using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
						foreach (JsonProperty p in doc.RootElement.EnumerateObject())
						{
							JsonElement type = p.Value[0], v = p.Value[1];
							switch (type.GetString())
							{
								case "int": values[p.Name] = v.GetInt32(); break;
								case "float": values[p.Name] = (float)v.GetDouble(); break;
								default: values[p.Name] = v.GetString(); break;
							}
						}
				}
				catch (Exception e) { Debug.LogWarning("PlayerPrefs file unreadable: " + e.Message); }
				return values;
			}
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			// Each change rewrites the file at once, while Unity holds changes in memory until
			// Save or a normal quit.
			Save();
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		/// <summary>
		/// Unity uses the platform's own store; here it is one JSON object of [type, value] pairs,
		/// written to a .tmp file and then moved over the old one.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Engine.DataPath);
			string tmp = FilePath + ".tmp";
			using (FileStream fs = File.Create(tmp))
			using (Utf8JsonWriter w = new Utf8JsonWriter(fs, new JsonWriterOptions { Indented = true }))
			{
				w.WriteStartObject();
				foreach (KeyValuePair<string, object> p in Values)
				{
					w.WriteStartArray(p.Key);
					if (p.Value is int i) { w.WriteStringValue("int"); w.WriteNumberValue(i); }
					else if (p.Value is float f) { w.WriteStringValue("float"); w.WriteNumberValue(f); }
					else { w.WriteStringValue("string"); w.WriteStringValue((string)p.Value); }
					w.WriteEndArray();
				}
				w.WriteEndObject();
			}
			File.Move(tmp, FilePath, true);
		}
	}
}
