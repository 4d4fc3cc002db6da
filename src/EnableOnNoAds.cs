/*
 * Sets the object active only once the player no longer sees ads, checking in Awake and on each
 * enable; the remove-ads purchase event handler deactivates it.
 */
using UnityEngine;

public class EnableOnNoAds : MonoBehaviour
{
    void Awake ()
    {
        NGUITools.SetActive(gameObject, !RemoveAdsPurchasedHandler.PlayerSeesAds);

        RemoveAdsPurchasedHandler.RemoveAdsPurchased += HandleRemoveAdsPurchased;
    }

    void HandleRemoveAdsPurchased(object sender, System.EventArgs e)
    {
        NGUITools.SetActive(gameObject, false);
    }
	
	void OnEnable ()
    {
        NGUITools.SetActive(gameObject, !RemoveAdsPurchasedHandler.PlayerSeesAds);
	}
	
}
