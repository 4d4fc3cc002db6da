using UnityEngine;

/// <summary>
/// A singleton component that lives on a prefab: when Instance is asked for and the scene has none,
/// it instantiates the prefab at Resources "prefabs/&lt;type name&gt;" (as StoreRoot's is loaded).
/// While that prefab wakes up, Instance answers null, so its Awake can tell it is the first.
/// </summary>
public class MonoSingletonInstantiateFromResources<T> : MonoBehaviour where T : MonoBehaviour
{
	public const string PREFAB_FOLDER = "prefabs/";

	private static T instance;
	private static bool instantiating = false;

	public static T Instance
	{
		get
		{
			if (instance == null && !instantiating)
			{
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null)
				{
					GameObject prefab = Resources.Load(PREFAB_FOLDER + typeof(T).Name, typeof(GameObject)) as GameObject;
					if (prefab == null)
					{
						D.LogClientError("No prefab for " + typeof(T).Name + " at Resources/" + PREFAB_FOLDER + typeof(T).Name);
						return null;
					}
					instantiating = true;
					GameObject go = (GameObject)Instantiate(prefab);
					instantiating = false;
					go.name = typeof(T).Name;
					instance = go.GetComponent<T>();
				}
			}
			return instance;
		}
	}
}
