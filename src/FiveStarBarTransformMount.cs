/*
 * Disables the GameObject's collider, if it has one, as the component wakes.
 */
using UnityEngine;

public class FiveStarBarTransformMount : MonoBehaviour {


	// Use this for initialization
	void Awake () {
		// only enable when it is filled
		if(collider) collider.enabled = false;
	}
}
