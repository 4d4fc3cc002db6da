/*
 * Switches between a free item button and a normal item button based on the GotFreeItemAlready
 * player preference. ActivatedFreeItem saves the flag and switches to the normal button, so the
 * free offer shows only until it is claimed.
 */
using UnityEngine;

public class GeneralFreeItemOffer : MonoBehaviour
{
	public GameObject freeItem;
	public GameObject normalItem;
	
	int gotFreeAlready = 1;

	// Use this for initialization
	void Start ()
	{
		// GetInt returns 0 for a missing key, so a new player sees the free item. The field's
		// initial value of 1 matters only before Start runs.
		gotFreeAlready = PlayerPrefs.GetInt("GotFreeItemAlready");
		SetFreeItemButtonState ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public bool isFreeOfferAvailable()
	{
		if (gotFreeAlready == 1)
		{
			Debug.Log ("Free offer has been spent...");
			return false;
		}
		
		Debug.Log ("Free offer available!");
		
		return true;
	}
	
	public void ActivatedFreeItem()
	{
		PlayerPrefs.SetInt("GotFreeItemAlready", 1);
		gotFreeAlready = 1;
		SetFreeItemButtonState ();
	}
	
	void SetFreeItemButtonState()
	{
		if (gotFreeAlready == 1)
		{
			NGUITools.SetActive(normalItem, true);
			NGUITools.SetActive(freeItem, false);
		}
		else
		{
			NGUITools.SetActive(freeItem, true);
			NGUITools.SetActive(normalItem, false);
		}
	}
}
