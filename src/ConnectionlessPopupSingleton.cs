using UnityEngine;

/// <summary>
/// Base of a popup that lives under the connectionless popup manager; Instance is the one window
/// of type T that the manager holds, loading its prefab on first use.
/// </summary>
public class ConnectionlessPopupSingleton<T> : MonoBehaviour where T : Component
{
	public static T Instance
	{
		get
		{
			return ConnectionlessPopupManager.GetWindow<T>();
		}
	}
}
