using UnityEngine;

public class DeactivateParentWhenAllChildrenAreInactive : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
		int childCount = 0;
		for(int i=0; i< this.transform.childCount; i++)
		{
			if(this.transform.GetChild(i).gameObject.activeSelf)
			{
				childCount++;
			}
		}
		
		if(childCount == 0)
		{
			//deactivate ourselves
			NGUITools.SetActive(this.transform.parent.gameObject, false);
		}
	}
}
