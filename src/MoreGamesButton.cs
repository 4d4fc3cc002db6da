/*
 * Opens the more-games popup on click and triggers a bonus recount on start and on click. A static
 * flag, set from the BonusCollectShownPreviously notification, is passed to the popup so that
 * closing it can reopen the bonus-collect popup.
 */
using UnityEngine;

public class MoreGamesButton : MonoBehaviour
{
    private static bool bonusPopupIsShown = false;
    
    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "BonusCollectShownPreviously");
    }

    void Start()
	{	
		MoreGamesBonusManager.Instance.OpportuneRefresh();
	}
	
	void OnClick() 
	{   
        ConnectionlessPopupManager.EnableWindow<MoreGamesPopup>(128,true).showFromBonusCollect = bonusPopupIsShown;	
        if (MoreGamesBonusManager.Instance)
        {
            MoreGamesBonusManager.Instance.OpportuneRefresh();
        }
	}

    private void BonusCollectShownPreviously(Notification n)
    {
        bonusPopupIsShown = (bool)n.data["ShownPopup"];
    }
}
