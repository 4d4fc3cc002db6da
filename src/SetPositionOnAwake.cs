/*
 * Sets the object's position once in Awake, in parent-local space by default or in world space
 * when localPosition is false.
 */
using UnityEngine;

public class SetPositionOnAwake : MonoBehaviour {
	
	public bool localPosition = true;	
	public Vector3 position = new Vector3(0, 0, 0);
	
	void Awake () {
		if (localPosition)
		{
			transform.localPosition = position;
		}
		else
		{
			transform.position = position;
		}
	}
}
