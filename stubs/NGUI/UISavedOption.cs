// Part of the small working replacement for NGUI 2.x: keeps the state of the checkbox on its object in PlayerPrefs
// under keyName (1 checked, 0 not): saved at each change, given back to the checkbox each time it is enabled.
using UnityEngine;

public class UISavedOption : MonoBehaviour
{
	public string keyName;

	UICheckbox mCheck;

	string key { get { return string.IsNullOrEmpty(keyName) ? "NGUI State: " + name : keyName; } }

	void Awake()
	{
		mCheck = GetComponent<UICheckbox>();
		if (mCheck != null) mCheck.onStateChange += SaveState;
	}

	void OnDestroy()
	{
		if (mCheck != null) mCheck.onStateChange -= SaveState;
	}

	void OnEnable()
	{
		if (mCheck != null) mCheck.isChecked = PlayerPrefs.GetInt(key, 1) != 0;
	}

	void SaveState(bool state)
	{
		PlayerPrefs.SetInt(key, state ? 1 : 0);
		PlayerPrefs.Save();
	}
}
