using UnityEngine;

/// <summary>
/// Puts a copy of every prefab in a Resources folder under this object, once, on Awake; FreeSpinUI
/// then finds its windows among the children. Awake is public so that a component that needs the
/// children during its own Awake can run it first.
/// </summary>
public class PrefabsFromFolder : MonoBehaviour
{
	public string folder = "prefabs/FreeSpins";

	[HideInInspector]
	public bool initalized = false;

	public void Awake()
	{
		if (initalized)
		{
			return;
		}
		initalized = true;
		foreach (Object prefab in Resources.LoadAll(folder, typeof(GameObject)))
		{
			GameObject child = NGUITools.AddChild(gameObject, prefab as GameObject);
			child.name = prefab.name;
		}
	}
}
