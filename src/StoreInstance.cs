/*
 * Unity component whose Start and Update hooks are empty, adding no behavior.
 */
using UnityEngine;

public class StoreInstance : MonoBehaviour {
	
	void Start () {

	}

	void Update ()  {
	
	}
}
