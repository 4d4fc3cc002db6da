/*
 * Keeps the object active only while the player still sees ads, checking on each enable and hiding
 * it when the remove-ads purchase event fires.
 */
using UnityEngine;

public class DisableOnNoAds : MonoBehaviour
{

    void Awake ()
    {
        RemoveAdsPurchasedHandler.RemoveAdsPurchased += HandleRemoveAdsPurchased;
    }

    void HandleRemoveAdsPurchased(object sender, System.EventArgs e)
    {
        NGUITools.SetActive(gameObject, false);
    }
	
	void OnEnable ()
    {
        NGUITools.SetActive(gameObject, RemoveAdsPurchasedHandler.PlayerSeesAds);
	}
	
}
