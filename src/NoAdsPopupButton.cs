/*
 * On click, starts the purchase whose product id the config holds under noAdsUpgrade.
 */
using UnityEngine;

public class NoAdsPopupButton : MonoBehaviour
{
	void OnClick()
	{
		App.Purchases.Purchase(App.Config.Key("noAdsUpgrade"));
	}
}
