/*
 * Component with empty Start and Update; it has no behaviour.
 */
using UnityEngine;

public class DebugGamePanel : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
