using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class ConnectionlessPopupManager : MonoSingleton<ConnectionlessPopupManager> {

	string folder = "prefabs/MonolithWindows/";
	// I don't want to load all these windows up at awake so lets keep a dictionary of what belongs to the manager
	Dictionary<string, string> prefabs = new Dictionary<string, string>();

	public static T GetWindow<T>() where T : Component {

		if (Monolith.Instance == null) {
			D.LogClientError ("Monolith is missing");
		}

		if(!Instance.FindPrefab<T>()) {
			Instance.LoadPrefab<T>();
		}

		return Instance.DoGetWindow<T> ();
	}


	bool FindPrefab<T>() where T : Component {
		return prefabs.ContainsKey (typeof(T).ToString ());
	}


	void LoadPrefab<T>() where T : Component {

		string name = typeof(T).ToString ();
		GameObject go = Resources.Load<GameObject>(Path.Combine(folder, name));

		//if the prefab is null warn and return
		if(null == go) {
			D.LogClientError("CS :: No monolith window prefab found for type " + name + ". Skipping LoadPrefab and hoping it exists within some other window root. Check for other errors relating to type " + name + ". This might be OK.");
			return;
		}

		// if we already have a window with the expected name don't instantiate
		if(transform.Find(go.name)) {
			return;
		}

		GameObject window = NGUITools.AddChild(gameObject, go);
		OnLoadedAsset(window, go);

		if(window.activeSelf) {
			Debug.LogError("Prefab window " + go.name + " is marked active in the project. Active objects in path 'Resources/prefabs/MonolithWindows' will not obey the connectionless popup queue order and mess up the game visually. Please have all objects marked inactive in the project. Sincerely, Alex, Sam, and Robin");
		}

		// add this so we can find it in the connectionless popup manager later
		prefabs.Add (name, name);
	}
	void OnLoadedAsset(GameObject go, GameObject prefab) {
		
		Transform goTransform = go.transform;
		goTransform.localPosition = prefab.transform.localPosition;
		goTransform.localRotation = prefab.transform.localRotation;
		goTransform.localScale = prefab.transform.localScale;
		
		go.layer = transform.parent.gameObject.layer;
		go.name = prefab.name;
	}


	T DoGetWindow<T>() where T : Component {
		Component[] comps = gameObject.GetComponentsInChildren (typeof(T), true);
		Component found = null;

		if (comps.Length == 1) {
			found = comps [0];
		} else if (comps.Length > 1) {
			return comps [0] as T;
		}

		foreach (GameObject root in OtherWindowsManager.Instance.additionalRoots) {
			comps = root.GetComponentsInChildren (typeof(T), true);
			if (comps.Length == 1) {
				found = comps [0];
			} else if (comps.Length > 1) {
				return comps [0] as T;
			}
		}

		// if we couldn't find it return null
		if (false == found) {
			return null;
		}

		return found as T;
	}

	/// <summary>
	/// This could potentially leave orphaned windows laying around in the Monolith MonoBehaviour. We could no longer call
	/// EnableWindow<T>() and it would return us the wrong window but we would have an orphaned one laying around as clutter.
	/// </summary>
	/// <returns>The window.</returns>
	/// <param name="priority">Priority.</param>
	/// <param name="doQueue">If set to <c>true</c> do queue.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T EnableWindow<T>(int priority = 128, bool doQueue = true) where T : Component {

		if (Monolith.Instance == null) {
			D.LogClientError ("Monolith is missing");
		}
		if(!Instance.FindPrefab<T>()) {
			Instance.LoadPrefab<T>();
		}

		T comp = Instance.DoGetWindow<T> ();
		
		//if the component doesn't exist just bail
		if (null == comp) {
			return null;
		}
		
		if (doQueue) {
			OtherWindowsManager.Instance.ShowWindow(comp.gameObject, priority);
		} else {
			NGUITools.SetActive(comp.gameObject, true);
		}

		return comp;
	}
}
