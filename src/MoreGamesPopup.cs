/*
 * Fills a grid of promoted-game items from InstalledAppsPlugin.PackagesToCheck and opens a game
 * when one of its items is clicked. On the first enable with at least one package, it builds a
 * fixed pool of items. After that, each enable or OnDataReady rebinds the pool to the current
 * package list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoreGamesPopup : MonoBehaviour
{
	#region Inspector

	[SerializeField]
	private UIGrid moreGamesGrid;
	
	[SerializeField]
	private GameObject moreGamesItemPrefab;
	
	private List<MoreGamesItem> itemsToGenerate;
	
	#endregion
	
	/// <summary>
	/// Pool size: at most this many packages are shown.
	/// </summary>
	private int moreGameSize = 10;
	[HideInInspector] public bool showFromBonusCollect;

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "MoreGamesItemClick");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
	}
	
	void OnEnable()
	{
		if (pririto.plugins.InstalledAppsPlugin.PackagesToCheck.Length <= 0)
		{
			return;
		}
		
		if (itemsToGenerate == null)
		{
			CreateMoreGameItems();
		}

		RefreshItems();
	}
	
	void OnDataReady()
	{
		RefreshItems();
	}
	
	private void CreateMoreGameItems()
	{
		itemsToGenerate = new List<MoreGamesItem>();
		
		for(int i = 0; i < moreGameSize; i++)
		{
			GameObject moreGamesItemObject = (GameObject)Instantiate(moreGamesItemPrefab);
			
			// Zero-pads one-digit indices: i = 3 gives "MoreGamesItem03".
			moreGamesItemObject.name = "MoreGamesItem" + (i < 10 ? "0" : string.Empty) + i.ToString();
			
			moreGamesItemObject.transform.parent = moreGamesGrid.transform;
			moreGamesItemObject.transform.localPosition = new Vector3(0, 0, -10);
			moreGamesItemObject.transform.localScale = new Vector3(1,1,1);
			moreGamesGrid.repositionNow = true;
			
			MoreGamesItem moreGamesItemClass = moreGamesItemObject.GetComponent<MoreGamesItem>();
			
			// Only instances that carry a MoreGamesItem join the pool; others stay in the grid but
			// are never refreshed.
			if (moreGamesItemClass != null)
			{
				itemsToGenerate.Add(moreGamesItemClass);
			}
		}
		
	}

    private void MoreGamesItemClick(Notification n)
    {
        string packageName = (string)n.data["packageName"];

        pririto.plugins.InstalledAppsPlugin.OpenApp(packageName, "utm_source=networkbonus");
    }

	private void RefreshItems()
	{
		if (itemsToGenerate == null)
		{
			return;
		}

		for (int i = 0; i < itemsToGenerate.Count; i++)
		{
			itemsToGenerate[i].gameObject.SetActive(true);
			
			// Example: with six packages, items 0 to 5 are bound and shown and items 6 to 9 are
			// hidden.
			if(i < pririto.plugins.InstalledAppsPlugin.PackagesToCheck.Length)
			{
				itemsToGenerate[i].SetParams(pririto.plugins.InstalledAppsPlugin.PackagesToCheck[i]);
			}
			else
			{
				itemsToGenerate[i].gameObject.SetActive(false);
			}
		}
	}

	#region Button Event
	
	private void ClosePopup()
	{	   
		// Set by MoreGamesButton and cleared here, so the bonus-collect popup is reopened once for
		// each opening that came from it.
		if(showFromBonusCollect)
		{
			showFromBonusCollect = false;
			ConnectionlessPopupManager.EnableWindow<BonusCollectPopUp>(128, true);
		}
	}
	
	#endregion
}
