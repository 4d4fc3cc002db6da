/*
 * Keeps one copy of each store window under externalWindowsParent, so repeated requests for the
 * same window return the same instance.
 */
using UnityEngine;
using System.Collections.Generic;
	
public class ExternalStoreWindowControl : MonoBehaviour
{
    [SerializeField] private GameObject externalWindowsParent;

    private Dictionary<string, GameObject> windowDuplicates = new Dictionary<string, GameObject>();
	
    public GameObject GetDuplicateWindow(GameObject window)
    {
        string key = window.name;

        // Copies are keyed by the source window's name, so two different windows with the same
        // name share one copy.
        if (windowDuplicates.ContainsKey(key))
        {
            return windowDuplicates[key];
        }

        // Passing in a copy returns that copy unchanged instead of duplicating it again.
        if (windowDuplicates.ContainsValue(window))
        {
            Debug.LogError("You tried to make a duplicate of something that is already a duplicate, you sicko. :) It's okay. Not making a duplicate -- just returning your existing duplicate (" + window.name + ")");
            return window;
        }

        // We don't have an instance of this thing yet. Make one.
        GameObject obj = NGUITools.AddChild(externalWindowsParent, window);
        // The copy takes this controller's layer, not the source window's.
        NGUITools.SetLayer(obj, gameObject.layer);

        windowDuplicates.Add(key, obj);
        return obj;
    }
}
