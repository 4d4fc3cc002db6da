/*
 * Deactivates each GameObject listed in Partners when disable is called.
 */
using UnityEngine;
public class DisablePartners : MonoBehaviour
{ 
    public GameObject[] Partners;
    public void disable() {
        foreach (GameObject go in Partners)
        {
            go.SetActive(false);
        }
    }
}
