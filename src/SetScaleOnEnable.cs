/*
 * Resets the local scale to the configured vector whenever the object is enabled.
 */
using UnityEngine;

public class SetScaleOnEnable : MonoBehaviour {
	
	public Vector3 scale =  new Vector3(1, 1, 1);

	public void OnEnable () {
		this.transform.localScale = scale;
	}
	
	public void Update () {
	}
}
