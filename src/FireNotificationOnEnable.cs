/*
 * Re-runs the linked CheckObjectActive's check both when this object is enabled and whenever the
 * saved-layouts manager raises its layout-changed event.
 */
using UnityEngine;
using Com.EpixCode.Util.Events;

public class FireNotificationOnEnable : MonoBehaviour
{
    [SerializeField] CheckObjectActive checkingObj;

    // Use this for initialization
    void Awake()
    {
        this.AddEventListener("RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, (obj) => ActivateThisObjective(obj), 1);
    }

    void ActivateThisObjective(IEventObject obj)
    {
        OnEnable();
    }

    void OnEnable()
    {
        // Does nothing when no checker is assigned.
        if (checkingObj != null)
        {
            checkingObj.CalledWhenOnEnableInOtherObject();
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
