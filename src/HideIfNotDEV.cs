/*
 * Always deactivates its game object on start; Update is empty.
 */
using UnityEngine;

public class HideIfNotDEV : MonoBehaviour {

	void Start()
	{
		NGUITools.SetActive(this.gameObject, false);
	}
	

	void Update () {
	
	}
}
