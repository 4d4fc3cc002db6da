/*
 * Moves every child up to this object's parent on Awake, then by default destroys this object.
 */
using UnityEngine;

public class UnparentChildrenOnAwake : MonoBehaviour
{
	public bool destroySelf = true;
	
	void Awake ()
	{
		while(transform.childCount > 0)
		{
			transform.GetChild(0).parent = transform.parent;
		}
		
		if(destroySelf)
			NGUITools.Destroy(this.gameObject);
	}
}
