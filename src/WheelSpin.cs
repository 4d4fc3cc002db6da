/*
 * Logs presses and rotates the object about z by the summed absolute drag, so every drag direction
 * turns it the same way.
 */
using UnityEngine;

public class WheelSpin : MonoBehaviour 
{
	void OnPress()
	{
		Debug.Log(name + " PRESSED.");
	}
	
	void OnDrag(Vector2 delta)
	{
		Debug.Log(name+" DRAGGED "+delta+" "+Input.mousePosition);
		float mag = 1.0f;
		
		float val = (Mathf.Abs(delta.x) + Mathf.Abs(delta.y))*mag;
		transform.Rotate(new Vector3(0,0,val));
	}
}
