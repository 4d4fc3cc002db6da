/*
 * On enable, sets the target of the UIButtonActivate on this object to the object found by the
 * configured tag. After the first enable, the target is only replaced when a tagged object is
 * actually found.
 */
using UnityEngine;

public class AttachToUIActivate : MonoBehaviour
{
	public string activateObjectTag;
	UIButtonActivate getUIBtnAct;

	void OnEnable()
	{
		if( getUIBtnAct == null )
		{
			getUIBtnAct = gameObject.GetComponent<UIButtonActivate>();
			if(getUIBtnAct != null )
			{
				getUIBtnAct.target = GameObject.FindGameObjectWithTag(activateObjectTag);
			}
		}
		else
		{
			GameObject foundTarget = GameObject.FindGameObjectWithTag(activateObjectTag);
			if( foundTarget != null )
			{
				Debug.LogError ("finding " + foundTarget.name);
				getUIBtnAct.target = foundTarget;
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
