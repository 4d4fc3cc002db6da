using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store window: one tab of package buttons at a time, for one kind of goods. OpenStore shows
/// it on a tab (ButtonOpenStore buttons also switch tabs) and posts OnStoreOpened; the close
/// button hides it and posts OnStoreClose. Until the player has had the free package, the credits
/// tab starts with it.
/// </summary>
public class StoreViewUI : MonoSingleton<StoreViewUI>
{
	[Tooltip("The store panel that opens and closes")]
	public GameObject window;
	[Tooltip("Holds the package buttons of the current tab")]
	public UIGrid grid;
	public StoreItemButton buttonPrefab;
	public ScratchCard scratchCard;

	private Consumable currentTab = Consumable.credits;
	private List<StoreItemButton> buttons = new List<StoreItemButton>();

	public static StoreViewUI GetInstance()
	{
		return Instance;
	}

	public void OpenStore(Consumable tab)
	{
		currentTab = tab;
		NGUITools.SetActive(window, true);
		RefreshTabs();
		NotificationCenter.DefaultCenter.PostNotification(this, "OnStoreOpened");
	}

	/// <summary>
	/// Fills the current tab's buttons from the catalogue, reusing the buttons made before.
	/// </summary>
	public void RefreshTabs()
	{
		List<PurchaseModel> packages = StoreController.TranslatePackages(currentTab) ?? new List<PurchaseModel>();
		if (currentTab == Consumable.credits && packages.Count > 0 && PlayerPrefs.GetInt(StoreController.FREE_ITEM_KEY, 0) == 0)
		{
			PurchaseModel free = StoreController.TranslatePackages(Consumable.credits)[0];
			free.Id = StoreController.FREE_PACKAGE_ID;
			free.SalePrice = 0f;
			packages.Insert(0, free);
		}

		for (int i = 0; i < packages.Count; i++)
		{
			if (i == buttons.Count)
			{
				buttons.Add(NGUITools.AddChild(grid.gameObject, buttonPrefab.gameObject).GetComponent<StoreItemButton>());
			}
			NGUITools.SetActive(buttons[i].gameObject, true);
			buttons[i].Setup(packages[i]);
		}
		for (int i = packages.Count; i < buttons.Count; i++)
		{
			NGUITools.SetActive(buttons[i].gameObject, false);
		}
		grid.Reposition();
	}

	/// <summary>
	/// Shows what the player was given, added up by kind, in the items-granted window.
	/// </summary>
	public void ShowReceipts(List<ConsumableAmountPair> rewards)
	{
		decimal credits = 0;
		int keys = 0, eggs = 0, powerups = 0;
		foreach (ConsumableAmountPair reward in rewards)
		{
			switch (reward.Key)
			{
				case Consumable.credits:
					credits += reward.Value;
					break;
				case Consumable.keys:
					keys += (int)reward.Value;
					break;
				case Consumable.eggs:
					eggs += (int)reward.Value;
					break;
				case Consumable.powerups:
					powerups += (int)reward.Value;
					break;
			}
		}
		ItemsGrantedWindow.Show((int)Math.Min(credits, int.MaxValue), keys, eggs, powerups);
	}

	//called from the close button
	private void CloseStore()
	{
		NGUITools.SetActive(window, false);
		NotificationCenter.DefaultCenter.PostNotification(this, "OnStoreClose");
	}
}
