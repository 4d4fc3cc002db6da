// Part of the small working replacement for NGUI 2.x: sets the label (or sprite) on its object from the string
// table when it starts, each time it is enabled and when the language changes; an empty key means the object's name.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string key;

	string mLanguage;
	bool mStarted = false;

	void Start()
	{
		mStarted = true;
		Localize();
	}

	void OnEnable()
	{
		if (mStarted) Localize();
	}

	void OnLocalize(Localization loc)
	{
		if (enabled && mLanguage != loc.currentLanguage) Localize();
	}

	public void Localize()
	{
		Localization loc = Localization.instance;
		if (loc == null) return;
		mLanguage = loc.currentLanguage;
		string val = loc.Get(string.IsNullOrEmpty(key) ? gameObject.name : key);
		UILabel lbl = GetComponent<UILabel>();
		if (lbl != null)
		{
			lbl.text = val;
			return;
		}
		UISprite sp = GetComponent<UISprite>();
		if (sp != null) sp.spriteName = val;
	}
}
