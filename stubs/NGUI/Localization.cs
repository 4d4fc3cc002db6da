// Part of the small working replacement for NGUI 2.x: the string table. It reads a plain "key = value" table, one
// key a line, from the TextAsset named after the language (Resources.Load<TextAsset>("English")); a language that
// has no table of its own, such as the project's "en", uses the English one. The project added Localize(key, fallback).
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	const string DefaultTable = "English";

	static Localization mInstance;

	public string startingLanguage = "en";
	public TextAsset[] languages;

	Dictionary<string, string> mDictionary = new Dictionary<string, string>();
	string mLanguage;

	/// <summary>The one Localization; made on its own object when the scene has none.</summary>
	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = Object.FindObjectOfType(typeof(Localization)) as Localization;
				if (mInstance == null)
				{
					GameObject go = new GameObject("_Localization");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<Localization>();
				}
			}
			return mInstance;
		}
	}

	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage == value) return;
			if (string.IsNullOrEmpty(value))
			{
				mLanguage = value;
				mDictionary.Clear();
				PlayerPrefs.DeleteKey("Language");
				return;
			}
			TextAsset asset = null;
			if (languages != null)
				foreach (TextAsset l in languages)
					if (l != null && l.name == value) asset = l;
			if (asset == null) asset = Resources.Load<TextAsset>(value);
			if (asset == null) asset = Resources.Load<TextAsset>(DefaultTable);
			mDictionary = Parse(asset != null ? asset.text : "");
			mLanguage = value;
			PlayerPrefs.SetString("Language", value);
			UIRoot.Broadcast("OnLocalize", this);
		}
	}

	void Awake()
	{
		if (mInstance == null || mInstance == this)
		{
			mInstance = this;
			DontDestroyOnLoad(gameObject);
			if (languages == null || languages.Length == 0)
			{
				TextAsset english = Resources.Load<TextAsset>(DefaultTable);
				languages = english != null ? new TextAsset[] { english } : new TextAsset[0];
			}
			currentLanguage = PlayerPrefs.GetString("Language", startingLanguage);
			if (string.IsNullOrEmpty(mLanguage) && languages.Length > 0) currentLanguage = languages[0].name;
		}
		else Destroy(gameObject);
	}

	void OnDestroy()
	{
		if (mInstance == this) mInstance = null;
	}

	static Dictionary<string, string> Parse(string text)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		foreach (string raw in text.Split('\n'))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("//")) continue;
			int eq = line.IndexOf('=');
			if (eq <= 0) continue;
			dict[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
		return dict;
	}

	/// <summary>The text for key in the current language, or the key itself when the table lacks it.</summary>
	public string Get(string key)
	{
		string val;
		if (key != null && mDictionary.TryGetValue(key, out val)) return val;
		return key;
	}

	public static string Localize(string key)
	{
		return instance != null ? instance.Get(key) : key;
	}

	/// <summary>The text for key, or fallback when the table lacks it.</summary>
	public static string Localize(string key, string fallback)
	{
		string val;
		if (instance != null && key != null && instance.mDictionary.TryGetValue(key, out val)) return val;
		return fallback;
	}
}
