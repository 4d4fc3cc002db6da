/*
 * Copies a chosen transform's local scale into this object's box collider size, once in Start and
 * then every frame unless runOnce is set, and disables itself when there is no box collider.
 */
using UnityEngine;

public class BoxColliderSetSizeToTransform : MonoBehaviour {
    [Tooltip("True: only runs on start\nFalse: run every frame")]
    [SerializeField] bool runOnce;
    [Tooltip("The box collider will match the local scale of this object")]
    [SerializeField] Transform transformToMatch;

    BoxCollider boxCollider;
	// Use this for initialization
	void Start () {
        boxCollider = GetComponent<BoxCollider>();
        if(boxCollider == null)
        {
            // Disabling stops Update, so Resize never runs on a missing collider.
            enabled = false;
        }
        else
        {
            Resize();
        }
	}
	
	// Update is called once per frame
	void Update () {
        if(!runOnce)
        {
            Resize();
        }
	}

    void Resize()
    {
        // A scale of (2,1,3) gives a size of (2,1,3), measured in this collider's own local units.
        boxCollider.size = transformToMatch.localScale;
    }
}
