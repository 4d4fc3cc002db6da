/*
 * Stores the most recently selected pack in a static field and posts UpdateVipPreview so listeners
 * can refresh. Also opens the limited-time sale window.
 */
using UnityEngine;

public class VipPreviewer
{
	private static PurchaseModel selectedPack = null;
	
	public static PurchaseModel LastSelectedPack {
		get 
		{ 
			return selectedPack; 
		}
	}

	public static void NewPackSelected(PurchaseModel pack)
	{
		selectedPack = pack;
		NotificationCenter.DefaultCenter.PostNotification(null, "UpdateVipPreview");
	}
}

public class SaleWindowManager
{
	public static SaleWindowManager Instance
	{
		get
		{
			// Each access builds a fresh instance; the class holds no state.
			return new SaleWindowManager();
		}
	}

	public void SetSaleAndShow(string type)
	{
		if (type == "limited")
		{
			OtherWindowsManager.Instance.ClearQueueAndDisableCurrentWindow();
			ConnectionlessPopupManager.EnableWindow<LimitedTimePackage>();
		}
	}

}
