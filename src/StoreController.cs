using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using pririto.storage;

/// <summary>
/// The store's logic. Packages come from PackagesManager's catalogue, translated into
/// PurchaseModels. Buying one goes through App.Purchases; PurchasesHandler processes the answer
/// and hands the result to HandlePurchased or HandlePurchaseFailed here.
/// </summary>
public class StoreController : MonoSingleton<StoreController>
{
	/// <summary>
	/// The kinds that the catalogue lists; their names are also the catalogue's type names.
	/// </summary>
	private static readonly Consumable[] cataloguedKinds = { Consumable.credits, Consumable.keys, Consumable.eggs, Consumable.powerups, Consumable.bundles, Consumable.special };

	/// <summary>
	/// Set once the player has had the free package, here or from the server.
	/// </summary>
	public const string FREE_ITEM_KEY = "player_got_free_item";
	public const string FREE_PACKAGE_ID = "FREE_PACKAGE_1";

	public static StoreController GetInstance()
	{
		return Instance;
	}

	#region Store window
	/// <summary>
	/// Opens the store on the tab of the given kind; context names the place it was opened from.
	/// </summary>
	public void ShowBuyWindow(Consumable type, string context)
	{
		Debug.Log("StoreController: opening the " + type + " store (" + context + ")");
		StoreViewUI.Instance.OpenStore(type);
	}

	public void ShowNotification(string message, PromptType prompt, bool messageIsLocalizationKey)
	{
		ShowMessage(message, prompt, messageIsLocalizationKey);
	}

	/// <summary>
	/// The free package is granted once, without going through billing.
	/// </summary>
	public void RedeemFreePackage(PurchaseModel package)
	{
		if (PlayerPrefs.GetInt(FREE_ITEM_KEY, 0) > 0)
		{
			return;
		}
		PlayerPrefs.SetInt(FREE_ITEM_KEY, 1);
		PlayerPrefs.Save();

		App.Player.AddCredits(package.Credits);
		App.Player.SaveState();
		ItemsGrantedWindow.Show((int)Math.Min(package.Credits, int.MaxValue));
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		UpdateStore();
	}

	private static void ShowMessage(string message, PromptType prompt, bool messageIsLocalizationKey)
	{
		GeneralStoreMessagePopup popup = ConnectionlessPopupManager.EnableWindow<GeneralStoreMessagePopup>(WindowDepths.DEPTH_128, true);
		if (popup != null)
		{
			popup.Setup(message, prompt, messageIsLocalizationKey);
		}
	}

	/// <summary>
	/// Rebuilds the open store's tab, after prices or the player's standing changed.
	/// </summary>
	public static void UpdateStore()
	{
		if (StoreViewUI.Instance != null)
		{
			StoreViewUI.Instance.RefreshTabs();
		}
	}
	#endregion

	#region Purchase results
	/// <summary>
	/// Called once a purchase has been processed and its goods given: the clubs points are
	/// contributed, the receipt (and a won scratch card) is shown, and the store and HUD refresh.
	/// Special packages show their own receipts.
	/// </summary>
	public static void HandlePurchased(PurchaseModel purchase)
	{
		if (purchase.ClubsApplied)
		{
			ClubsBonusHandler.ServerValidatedPurchase(ref purchase);
		}

		if (purchase.PurchaseType != Consumable.special)
		{
			ItemsGrantedWindow.Show((int)Math.Min(purchase.Credits + purchase.VipAddedCredits, int.MaxValue),
			                        purchase.Keys + purchase.VipAddedKeys,
			                        purchase.Eggs + purchase.VipAddedEggs,
			                        purchase.Powerups + purchase.VipAddedPowerups,
			                        purchase.VipApplied, false);
		}

		if (purchase.TypeOfScratchcard != ScratchCardType.NONE && StoreViewUI.Instance != null && StoreViewUI.Instance.scratchCard != null)
		{
			StoreViewUI.Instance.scratchCard.SetUpScratcher(purchase, purchase.TypeOfScratchcard);
			StoreWindowManager.Instance.Add(StoreViewUI.Instance.scratchCard.gameObject);
		}

		NotificationCenter.DefaultCenter.PostNotification(null, "OnPurchaseCompleted");
		NotificationCenter.DefaultCenter.PostNotification(null, "UpdatePlayerStats");
		UpdateStore();
	}

	/// <summary>
	/// The special purchase handlers show the failure when the scene has them; otherwise a store
	/// message does.
	/// </summary>
	public static void HandlePurchaseFailed(NativePurchase purchase)
	{
		if (MonoSingleton<SpecialPurchaseManager>.Instance != null)
		{
			MonoSingleton<SpecialPurchaseManager>.Instance.ErrorInPurchase(purchase.RawError);
		}
		else
		{
			ShowMessage("purchase_failed", PromptType.OK, true);
		}
	}

	/// <summary>
	/// The package of the player's last purchase, or null when it is not in the catalogue.
	/// </summary>
	public static PurchaseModel FindLastPurchase()
	{
		string id = App.Player.MaxItemPurchased;
		foreach (Consumable kind in cataloguedKinds)
		{
			List<PurchaseModel> packages = TranslatePackages(kind);
			PurchaseModel found = packages != null ? packages.Find(p => p.Id == id) : null;
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
	#endregion

	#region Catalogue
	/// <summary>
	/// The packages of a kind in catalogue order (ascending price), or null when the catalogue has
	/// no list for that kind.
	/// </summary>
	public static List<PurchaseModel> TranslatePackages(Consumable type)
	{
		if (Array.IndexOf(cataloguedKinds, type) < 0)
		{
			return null;
		}
		List<JsonDictionary> packs = PackagesManager.GetPackagesByType(type.ToString());
		if (packs == null)
		{
			return null;
		}

		List<PurchaseModel> packages = new List<PurchaseModel>();
		for (int i = 0; i < packs.Count; i++)
		{
			packages.Add(Translate(type, packs[i], i + 1));
		}
		return packages;
	}

	private static PurchaseModel Translate(Consumable type, JsonDictionary pack, int scale)
	{
		PurchaseModel package = new PurchaseModel();
		package.Id = pack.getString("id", string.Empty);
		package.PurchaseType = type;
		package.PurchaseScale = scale;
		package.SalePrice = pack.getFloat(PackagesManager.PRICE, 0f);
		package.FalsePrice = pack.getFloat("regular_price", package.SalePrice);
		package.Credits = pack.getInt(PackagesManager.CREDITS, 0);
		package.Keys = pack.getInt(PackagesManager.KEYS, 0);
		package.Eggs = pack.getInt(PackagesManager.EGGS, 0);
		package.Powerups = pack.getInt(PackagesManager.POWERUPS, 0);
		return package;
	}

	/// <summary>
	/// The count packages whose sale prices are closest to the price, closest first.
	/// </summary>
	public static List<PurchaseModel> GetNearestPackagesToPrice(Consumable type, float price, int count = 1)
	{
		List<PurchaseModel> packages = TranslatePackages(type) ?? new List<PurchaseModel>();
		return packages.OrderBy(p => Math.Abs(p.SalePrice - price)).Take(count).ToList();
	}

	/// <summary>
	/// The package to steer a player to whose purchases reached the price: the first whose
	/// highest_purchase bound (its own sale price when it has none) covers the price, else the
	/// dearest; null when the kind has no packages.
	/// </summary>
	public static PurchaseModel GetTargetPackageToPrice(Consumable type, float price)
	{
		List<PurchaseModel> packages = TranslatePackages(type);
		if (packages == null || packages.Count == 0)
		{
			return null;
		}
		return packages[TargetIndex(type, price)];
	}

	private static int TargetIndex(Consumable type, float price)
	{
		List<JsonDictionary> packs = PackagesManager.GetPackagesByType(type.ToString());
		for (int i = 0; i < packs.Count; i++)
		{
			if (packs[i].getFloat("highest_purchase", packs[i].getFloat(PackagesManager.PRICE, 0f)) >= price)
			{
				return i;
			}
		}
		return packs.Count - 1;
	}

	/// <summary>
	/// The count packages an upsell shows: the cheapest, the dearest, or those around the player's
	/// target package (see GetTargetPackageToPrice), in catalogue order.
	/// </summary>
	public static List<PurchaseModel> GetDisplayPurchases(Consumable type, int count, PackagePreference preference)
	{
		List<PurchaseModel> packages = TranslatePackages(type) ?? new List<PurchaseModel>();
		if (packages.Count <= count)
		{
			return packages;
		}

		int first;
		switch (preference)
		{
			case PackagePreference.LOWEST:
				first = 0;
				break;
			case PackagePreference.HIGHEST:
				first = packages.Count - count;
				break;
			default:
				first = TargetIndex(type, App.Player.LastPurchasePrice) - count / 2;
				break;
		}
		first = Mathf.Clamp(first, 0, packages.Count - count);
		return packages.GetRange(first, count);
	}
	#endregion
}
