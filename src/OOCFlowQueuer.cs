/*
 * Starts the OOC flow through OOCFlow.Show each time it is enabled. It then deactivates itself 0.3
 * seconds after OnStoreClose arrives. The observer is added in OnEnable and removed in OnDisable.
 */
using UnityEngine;

public class OOCFlowQueuer : MonoBehaviour
{
    void OnEnable()
    {
        OOCFlow.Show();
        NotificationCenter.DefaultCenter.AddObserver(this, "OnStoreClose");
    }

    void OnStoreClose()
    {
        Invoke("Disable", 0.3f);
    }

    public void Disable()
    {
        NGUITools.SetActive(gameObject, false);
    }

    void OnDisable()
    {
        NotificationCenter.DefaultCenter.RemoveObserver(this, "OnStoreClose");
    }
}
