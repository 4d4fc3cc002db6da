// Part of the small working replacement for NGUI 2.x: the helpers the code calls (children, activation, layers,
// hierarchy names, the sound volume setting; no sound is played).
using UnityEngine;

public static class NGUITools
{
	static bool mLoaded = false;
	static float mGlobalVolume = 1f;

	/// <summary>The UI sound volume, kept in PlayerPrefs ("Sound").</summary>
	public static float soundVolume
	{
		get
		{
			if (!mLoaded)
			{
				mLoaded = true;
				mGlobalVolume = PlayerPrefs.GetFloat("Sound", 1f);
			}
			return mGlobalVolume;
		}
		set
		{
			if (mLoaded && mGlobalVolume == value) return;
			mLoaded = true;
			mGlobalVolume = value;
			PlayerPrefs.SetFloat("Sound", value);
		}
	}

	/// <summary>A new empty child of parent, at its origin and on its layer.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		Attach(go, parent, true);
		return go;
	}

	/// <summary>A copy of prefab as a child of parent, at its origin and on its layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab) { return AddChild(parent, prefab, true); }

	/// <summary>A copy of prefab as a child of parent; resetTransform false keeps the prefab's local position,
	/// rotation and scale.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab, bool resetTransform)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null) Attach(go, parent, resetTransform);
		return go;
	}

	/// <summary>A new child of parent named after T, holding a new T.</summary>
	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = typeof(T).Name;
		return go.AddComponent<T>();
	}

	static void Attach(GameObject go, GameObject parent, bool resetTransform)
	{
		if (parent == null) return;
		Transform t = go.transform;
		Vector3 pos = t.localPosition;
		Quaternion rot = t.localRotation;
		Vector3 scale = t.localScale;
		t.parent = parent.transform;
		t.localPosition = resetTransform ? Vector3.zero : pos;
		t.localRotation = resetTransform ? Quaternion.identity : rot;
		t.localScale = resetTransform ? Vector3.one : scale;
		go.layer = parent.layer;
	}

	/// <summary>Destroys obj at the end of the frame, taking a GameObject out of its parent at once. A Transform
	/// stands for its GameObject (Unity refuses to destroy a Transform alone).</summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		if (obj is Transform) obj = ((Transform)obj).gameObject;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>The topmost object above go (go itself when it has no parent).</summary>
	public static GameObject GetRoot(GameObject go)
	{
		Transform t = go.transform;
		while (t.parent != null) t = t.parent;
		return t.gameObject;
	}

	/// <summary>The object's path from its root, in quotes, e.g. "UI Root/Panel/Button".</summary>
	public static string GetHierarchy(GameObject obj)
	{
		string path = obj.name;
		for (Transform t = obj.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return "\"" + path + "\"";
	}

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i) SetLayer(t.GetChild(i).gameObject, layer);
	}

	public static void SetActiveSelf(GameObject go, bool state) { go.SetActive(state); }

	/// <summary>Activates or deactivates go. As in NGUI 2.x, activating an object whose children are all inactive
	/// activates them too, all the way down.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		for (int i = 0; i < t.childCount; ++i)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; ++i) Activate(t.GetChild(i));
	}
}
