using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DropDownButtonList : MonoBehaviour 
{
	public GameObject backgroundOuter ;
	public GameObject backgroundInner ;
	public UITable table ;
	public GameObject scaleNode ;
	public float yOffset = 20.0f ;
	private List<Collider> colliders = new List<Collider>() ;
	private List<GameObject> activeButtons = new List<GameObject>() ;



	void OnEnable()
	{
		StartCoroutine(FitBackground()) ;
	}
	
	private void InitializedList()
	{
		activeButtons.Clear() ;
		int childCount = table.transform.childCount ;
		if (childCount > 0)
		{
			for (int index=0; index<childCount; index++)
			{
				GameObject go = table.transform.GetChild(index).gameObject ;
				
				// is it active
				if (go.activeSelf)
				{
					activeButtons.Add(go) ;
					continue ;
				}
			}
		}
	}

	// gets the first collider it finds in the button's hierarchy
	private Collider GetColliderInButton(Transform t)
	{
		colliders.Clear() ;		// empty the array by default
		GetColliderRecursively(t) ;	// search recursively for a collider anywhere in the hierarchy for the game object passed in
		
		Collider collider = null ;
		
		if (colliders.Count > 0)
		{

			Debug.Log("Found " + colliders.Count + " collider(s) in hierarchy of " + t.name) 
;			collider = colliders[0] ;
		}
		else
		{
			Debug.Log("No colliders were found in hierarchy of " + t.name) ;
		}
		
		return collider ;
	}
	
	private void GetColliderRecursively( Transform t )
	{
		// get all the components in its hierarchy
		Collider collider = t.GetComponent<Collider>() ;
		
		// maintain list
		if (collider != null)
		{
			colliders.Add(collider) ;
		}
		
		
		if (t.childCount > 0)
		{
			foreach (Transform child in t)
			{
				GetColliderRecursively(child) ;
			}
		}
		
	}

	
	public IEnumerator FitBackground() 
	{
		Debug.LogWarning("FITBACKGROUND!!!!!!!!!!!") ;
		yield return new WaitForEndOfFrame() ;
		
		// set up the table and figure out which ones are active
		InitializedList() ;
		
		
		// this will sort out the spacing and center the objects
		table.Reposition() ;
		
		// resort after positions are calculated
		activeButtons.Sort(delegate(GameObject go1, GameObject go2)
       					{
      							return go1.name.CompareTo(go2.name) ;
						});
  
		
		if (backgroundOuter != null && backgroundInner != null && scaleNode != null)
		{
						
		    // first figure out where the bottom-most item in this table is
			GameObject go = GetLastButton() ;
			Debug.LogWarning(go.name) ;
			scaleNode.transform.position = go.transform.position ;
								
			float trueOffset = yOffset + GetColliderInButton(go.transform).bounds.size.y/transform.root.localScale.y ;
			backgroundOuter.transform.localScale = new Vector3(backgroundOuter.transform.localScale.x, Mathf.Abs(scaleNode.transform.localPosition.y) + trueOffset, backgroundOuter.transform.localScale.z) ;
			backgroundInner.transform.localScale = new Vector3(backgroundInner.transform.localScale.x, backgroundOuter.transform.localScale.y - 10.0f, backgroundInner.transform.localScale.z) ;
		}
	}
	
	private GameObject GetLastButton()
	{
		GameObject go = activeButtons[activeButtons.Count - 1]; 
		for (int index=0; index<activeButtons.Count; index++)
		{			
			if (go.activeSelf)
			{						
				go = activeButtons[index] ;
			}
		}	
		
		Debug.Log("Last button is " + go.name) ;
		return go ;
	}
}
