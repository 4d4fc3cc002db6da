/*
 * Finds a component of type T with FindObjectOfType and can show its object, either queued in
 * AbstractWindowsManager by priority or activated at once. If no component is found, the call does
 * nothing.
 */
using UnityEngine;

public class ConnectionlessObjectFinder : MonoSingleton<ConnectionlessObjectFinder> {

	public static T GetConnectionlessComponent<T>() where T : Component {
		return Instance.DoGetComponent<T> ();
	}

	T DoGetComponent<T>() where T : Component {
		T found = GameObject.FindObjectOfType(typeof(T)) as T;
		return found;
	}

	public static void EnableConnectionlessComponent<T>(int priority = 128, bool doQueue = true) where T : Component {
		T comp = Instance.DoGetComponent<T> ();

		//if the component doesn't exist just bail
		if (null == comp) {
			return;
		}
			
		if(doQueue) {
			AbstractWindowsManager.Instance.AddToQueue(comp.gameObject, priority);
		} else {
			NGUITools.SetActive(comp.gameObject, true);
		}
	}

}
