/*
 * Captures the local position in Awake. After each frame's updates, it restores the frozen axes to
 * that position and leaves the other axes free to move.
 */
using UnityEngine;

public class FreezeLocalPosition : MonoBehaviour
{
	public bool freezeX;
	public bool freezeY;
	public bool freezeZ;
	
	private Vector3 mStartPosition = Vector3.zero;
	
	void Awake()
	{
		mStartPosition = transform.localPosition;
	}
	
	void LateUpdate()
	{
		if (transform.localPosition != mStartPosition)
		{
			transform.localPosition = new Vector3(freezeX ? mStartPosition.x : transform.localPosition.x, freezeY ? mStartPosition.y : transform.localPosition.y, freezeZ ? mStartPosition.z : transform.localPosition.z);
		}
	}
}
