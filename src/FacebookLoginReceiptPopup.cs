/*
 * Each time it is enabled, sets the label to "+" and half the CREDITS total of the first "credits"
 * package, so 8000 shows "+4,000"; Collect does nothing.
 */
using UnityEngine;
using pririto.playerevents;

public class FacebookLoginReceiptPopup : MonoBehaviour
{
    [SerializeField] private UILabel creditsAmountLabel; 

    void OnEnable()
    {
		var p = PackagesManager.GetPackageByIndex("credits", 0);
		
		creditsAmountLabel.text = "+" + ((PackagesManager.GetTotalAmountByPackage(p, PackagesManager.CREDITS))/2).ToString("##,##0");	
	}
	
    //called from button
    private void Collect()
    {
    }
}
