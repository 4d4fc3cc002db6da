/*
 * Each time it is enabled, shows "+" and half of the CREDITS total of the first "credits" package
 * with thousands separators, so a total of 25000 shows "+12,500". Close deactivates the popup.
 */
using UnityEngine;
using pririto.services;

using pririto.playerevents;

public class FacebookLoginPopup : MonoBehaviour
{
    [SerializeField] private UILabel creditsAmountLabel; 

    void OnEnable()
    {
		var p = PackagesManager.GetPackageByIndex("credits", 0);
		
		creditsAmountLabel.text = "+" + ((PackagesManager.GetTotalAmountByPackage(p, PackagesManager.CREDITS))/2).ToString("##,##0");
    }
    public FacebookLoginPopup()
    {
    }

    void Connect()
    {
    }

    private void Close()
    {
        NGUITools.SetActive(gameObject, false);
    }
}
