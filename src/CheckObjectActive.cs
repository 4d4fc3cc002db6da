/*
 * Moves targetObject to its next position while watchedObject is inactive, and resets it while
 * watchedObject is active. It does nothing if either reference is unset.
 */
using UnityEngine;

public class CheckObjectActive : MonoBehaviour
{
	#region Private Variables
	[SerializeField] private GameObject watchedObject;
	[SerializeField] private MoveToPosition targetObject;
	#endregion
	
	#region Private Functions
	
	void Awake()
	{
		
	}
	
	public void CalledWhenOnEnableInOtherObject()
	{
		if(watchedObject != null && targetObject != null)
		{
			if(!watchedObject.activeSelf)
			{				
				targetObject.ToNextPosition();
			}
			else
			{				
				targetObject.ResetToDefault();
			}
		}
	}
	
	void Update()
	{
		
	}	
	#endregion
}
