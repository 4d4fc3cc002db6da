/*
 * Toggles a star's wild overlay. HideWild also hides the star's own object, so the star disappears
 * completely.
 */
using UnityEngine;

public class FiveStarFilledSprite : MonoBehaviour
{
	public Transform wildActivate;
	public Transform flyToPoint;
	void Start ()
	{
		
	}
	
	public void GoWild()
	{
		NGUITools.SetActive(wildActivate.gameObject,true);
	}
	public void HideWild()
	{
		NGUITools.SetActive(wildActivate.gameObject,false);
		NGUITools.SetActive(gameObject,false);
	}
}
