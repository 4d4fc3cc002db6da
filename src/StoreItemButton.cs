/*
 * Renders one store package. Setup copies the purchase's prices, sale flag, name and contents into
 * labels and item displays, then switches to the free layout when the package has the free package
 * id. A non-bundle uses the single ItemDisplay; a bundle fills up to four bundle slots, one per
 * contained consumable, and lays them out again. ClickedItem redeems the free package through
 * StoreController or starts a purchase by package id.
 */
using UnityEngine;

public class StoreItemButton : MonoBehaviour {
	
	public enum IconSize
	{
		Default,
		Small,
		Large
	}
	
	public IconSize iconSize = IconSize.Default;

	public ItemDisplay itemDisplay;
	public UICenterableGrid bundleItemGrid;
	public Transform bundleItemRoot;
	public ItemDisplay[] bundleItemDisplay;

	public UILabel costLabel;

	public UILabel regLabel;
	public UILabel regPriceLabel;

	public Transform saleDisplayRoot;
	public UILabel saleLabel;
	public UILabel salePriceLabel;

	public UICheckbox selectedBox;
	
	private string textureName;

	private Consumable consumableType;
	
	private PurchaseModel purchaseItem;
	
	public bool isFreeItem = false;
	
	public GameObject freeDisplay;
	
	public GameObject priceAndSale;
	
	private string packageId = string.Empty;

	public void Setup(PurchaseModel purchase)
	{
		purchaseItem = purchase;
		packageId = purchase.Id;

		consumableType = purchase.PurchaseType;

		// The dollar sign is literal, so 1234.5 formats as $1,234.50.
		string format = "$#,##0.00";

		// price

		regPriceLabel.text = purchase.FalsePrice.ToString(format);
		salePriceLabel.text = purchase.SalePrice.ToString(format);
		NGUITools.SetActive(saleDisplayRoot.gameObject, purchase.IsSale);

		// The object is renamed from the purchase type and scale, and the click log shows that
		// name.
		name = "store_item_" + purchase.PurchaseType + "_" + purchase.PurchaseScale;

		if (consumableType != Consumable.bundles)
		{
			// for non bundles
			NGUITools.SetActive(bundleItemRoot.gameObject, false);
			itemDisplay.SetSprite(consumableType, purchase.PurchaseScale);
			itemDisplay.SetValue(purchase.Credits.ToString(Game.intFormat));
			// Each later positive amount overwrites the value label, so the last positive one
			// among keys, powerups and eggs replaces the credits text.
			if (purchase.Keys > 0)
			{
				itemDisplay.SetValue(purchase.Keys.ToString());
			}
			if (purchase.Powerups > 0)
			{
				itemDisplay.SetValue(purchase.Powerups.ToString());
			}
			if (purchase.Eggs > 0)
			{
				itemDisplay.SetValue(purchase.Eggs.ToString());
			}
		}
		// for bundles
		else if (consumableType == Consumable.bundles)
		{
			NGUITools.SetActive(bundleItemRoot.gameObject, true);
			NGUITools.SetActive(itemDisplay.gameObject, false);
			if (purchase.Credits > 0)
			{
				bundleItemDisplay[0].Show();
				bundleItemDisplay[0].SetValue(purchase.Credits.ToString(Game.intFormat));
				bundleItemDisplay[0].SetSprite(Consumable.credits, purchase.PurchaseScale);
			}
			else
			{
				bundleItemDisplay[0].Hide();
			}
			if (purchase.Keys > 0)
			{
				bundleItemDisplay[1].Show();
				bundleItemDisplay[1].SetValue(purchase.Keys.ToString());
				bundleItemDisplay[1].SetSprite(Consumable.keys, purchase.PurchaseScale);
			}
			else
			{
				bundleItemDisplay[1].Hide();
			}
			if (purchase.Powerups > 0)
			{
				bundleItemDisplay[2].Show();
				bundleItemDisplay[2].SetValue(purchase.Powerups.ToString());
				bundleItemDisplay[2].SetSprite(Consumable.powerups, purchase.PurchaseScale);
			}
			else
			{
				bundleItemDisplay[2].Hide();
			}
			if (purchase.Eggs > 0)
			{
				bundleItemDisplay[3].Show();
				bundleItemDisplay[3].SetValue(purchase.Eggs.ToString());
				bundleItemDisplay[3].SetSprite(Consumable.eggs, purchase.PurchaseScale);
			}
			else
			{
				bundleItemDisplay[3].Hide();
			}
			// The grid is laid out again after the slots' visibility has changed.
			bundleItemGrid.Reposition();
		}

		// The free package is recognized only by this id. The free layout hides the price and sale
		// group and shows the free display, each only when its reference is assigned.
		DisplayFree(purchase.Id == "FREE_PACKAGE_1");
	}
	
	private void DisplayFree(bool isFree)
	{
		isFreeItem = isFree;

		if (null != priceAndSale)
		{
			NGUITools.SetActive(priceAndSale, !isFree);
		}
		if (null != freeDisplay)
		{
			NGUITools.SetActive(freeDisplay, isFree);
		}
	}
	
	private void ClickedItem()
	{
		// watch for FREE package to bypass receipt logic
		if (purchaseItem.Id == "FREE_PACKAGE_1")
		{
			// The free package is redeemed directly and never reaches App.Purchases.
			MonoSingleton<StoreController>.Instance.RedeemFreePackage(purchaseItem);
			return;
		}
		
		Debug.LogWarning("CLICKED ITEM " + name + ". Purchasing " + purchaseItem.ToString() + " ...");
		App.Purchases.Purchase(packageId);
	}
	
	public string GetCurrencyTextureName()
	{
		return textureName;
	}

}
