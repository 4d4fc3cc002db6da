/*
 * On Awake, sets the shared current layout type to this object's orientation when the layouts
 * manager exists.
 */
using UnityEngine;

public class UISavedLayoutsSetter : MonoBehaviour
{
    public UISavedLayoutType orientation;

    void Awake()
    {
        if (UISavedLayoutsManager.Instance != null)
        {
            UISavedLayoutsManager.currentLayoutType = orientation;
        }
    }
}
