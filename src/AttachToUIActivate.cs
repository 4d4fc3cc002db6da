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
			Debug.LogError ("finding " + GameObject.FindGameObjectWithTag(activateObjectTag).name);
			getUIBtnAct.target = GameObject.FindGameObjectWithTag(activateObjectTag);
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
