/*
 * Pins the object's local scale every frame to a cached value, taken from the transform at Start
 * or set by hand when manualScale is on.
 */
using UnityEngine;

public class FreezeScale : MonoBehaviour {

	public bool manualScale = false;
	public Vector3 cachedScale = Vector3.zero;
	public bool fitInLimits = true;
	// Use this for initialization
	void Start () {
		if (!manualScale) 
			cachedScale = this.transform.localScale;
		if (fitInLimits)
			FitToLimit ();
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.localScale = cachedScale;
	}
	
	/// <summary>
	/// Keeps one axis of cachedScale and scales the other by the transform's aspect. Example:
	/// localScale (4,2,1) with a manual cachedScale of (2,?,1) gives y = 2 * 2 / 4 = 1.
	/// </summary>
	void FitToLimit () {
		if (this.transform.localScale.x >= this.transform.localScale.y) {
			cachedScale.y = this.transform.localScale.y * cachedScale.x / this.transform.localScale.x;
		} else {
			cachedScale.x = this.transform.localScale.x * cachedScale.y / this.transform.localScale.y;
		}
	}

	public void Rescale()
	{
		Start ();
	}
}
