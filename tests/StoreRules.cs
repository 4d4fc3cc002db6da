using System;
using System.Linq;
using Host;
using Xunit;

// The rules under the store's jobs: the packs' amounts with the VIP extra and the first-purchase bonus, the
// purchase handler's routing by SKU, the scratch card's prize.
public class StoreRules
{
	[Theory]
	[InlineData("blackjack_credits3", Consumable.credits)]
	[InlineData("slots_keys2", Consumable.keys)]
	[InlineData("slots_eggs4", Consumable.eggs)]
	[InlineData("slots_powerups1", Consumable.powerups)]
	[InlineData("slots_powerspin3", Consumable.powerspins)]
	[InlineData("blackjack_bundle2", Consumable.bundles)]
	[InlineData("slots_coupon_bogo", Consumable.coupons)]
	[InlineData("slots_chest1", Consumable.chest)]
	[InlineData("removeads", Consumable.special)]
	public void ASkuIsRoutedByTheKindItNames(string sku, Consumable kind)
	{
		Assert.Equal(kind, PurchasesHandler.DeterminePackageType(sku));
	}
}

[Collection("Jobs")]
public class StorePlayerRules
{
	// The credit packs follow the timed bonus (200 for a new player): each 5 points above 100 add 1 % to the pack.
	[Theory]
	[InlineData(0, 3600, 1440000)]
	public void TheCreditPacksScaleWithTheTimedBonus(int bonusChange, int smallest, int largest)
	{
		using (Play play = new Play("slots"))
		{
			GeneralBonusCollectWindow.hackedBonusCollect = true;
			GeneralBonusCollectWindow.hackedBonusAmount = bonusChange;
			try
			{
				var packs = StoreController.TranslatePackages(Consumable.credits);
				Assert.Equal(smallest, packs.First().Credits);
				Assert.Equal(largest, packs.Last().Credits);
			}
			finally
			{
				GeneralBonusCollectWindow.hackedBonusCollect = false;
				StoreController.TranslatePackages(Consumable.credits);
			}
		}
	}

	// The VIP extra on a pack of 11,000 credits and 10 keys at $4.99: twice the pack on a first purchase, else the
	// VIP level's share; the VIP points are the price's, plus the level's share of them.
	[Theory]
	[InlineData(0f, 0, 22000, 20, 455)]
	[InlineData(10f, 1376, 2200, 2, 464)]
	public void APackGetsTheVipExtraAndTwiceItselfOnTheFirstPurchase(float spent, int vipPoints, int extraCredits, int extraKeys, int pointsEarned)
	{
		using (Play play = new Play("slots"))
		{
			App.Player.TotalPurchase = spent;
			App.Player.VipPonts = vipPoints;
			PurchaseModel pack = new PurchaseModel { PurchaseType = Consumable.credits, Credits = 11000, Keys = 10, SalePrice = 4.99f };
			VipHandler.Instance.ProcessPurchase(ref pack);
			Assert.True(pack.VipApplied);
			Assert.Equal(extraCredits, pack.VipAddedCredits);
			Assert.Equal(extraKeys, pack.VipAddedKeys);
			Assert.Equal(vipPoints + pointsEarned, App.Player.VipPonts);
		}
	}

	// The offers steer a player by their last purchase: the limited-time bundle is the first meant for that spend,
	// and the upsell shows the credit packs around the one at that price.
	[Theory]
	[InlineData(0f, "blackjack_bundle1", "blackjack_credits1")]
	[InlineData(9.99f, "blackjack_bundle2", "blackjack_credits2")]
	[InlineData(500f, "blackjack_bundle5", "blackjack_credits5")]
	public void TheOffersFollowThePlayersLastPurchase(float lastPurchase, string bundle, string firstUpsell)
	{
		using (Play play = new Play("slots"))
		{
			App.Player.LastPurchasePrice = lastPurchase;
			Assert.Equal(bundle, StoreController.GetTargetPackageToPrice(Consumable.bundles, lastPurchase).Id);
			Assert.Equal(firstUpsell, StoreController.GetDisplayPurchases(Consumable.credits, 3, PackagePreference.TARGET)[0].Id);
		}
	}

	// A paid SKU is handled by its kind: a credit pack and a bundle add their credits (with the first purchase's
	// extra), the special remove-ads purchase stops the ads.
	[Theory]
	[InlineData("blackjack_credits1", 3600 * 3, false)]
	[InlineData("blackjack_bundle1", 45000 * 3, false)]
	[InlineData("removeads", 0, true)]
	public void APaidSkuGivesTheGoodsOfItsKind(string sku, int credits, bool noAds)
	{
		using (Play play = new Play("slots"))
		{
			NativeBillingBridge.StoreCharges = s => true;
			try
			{
				App.Purchases.Purchase(sku);
				play.Session.Wait(1f);
			}
			finally
			{
				NativeBillingBridge.StoreCharges = null;
			}
			Assert.Equal(1000m + credits, App.Player.credits);
			Assert.Equal(sku, App.Player.MaxItemPurchased);
			Assert.Equal(noAds, RemoveAdsPurchasedHandler.PurchasedRemoveAds);
		}
	}

	// A paid credit pack's scratch card hides 10, 25 or 50 % of the pack or the jackpot; other goods and the free
	// pack earn none.
	[Fact]
	public void ACreditPacksScratchCardHidesAShareOfThePackOrTheJackpot()
	{
		using (Play play = new Play("slots"))
		{
			ScratchCardHandler.toggleIter = true;
			try
			{
				foreach (var prize in new[] { (ScratchCardType.FREE_CREDITS_10, 1100), (ScratchCardType.FREE_CREDITS_25, 2750),
					(ScratchCardType.FREE_CREDITS_50, 5500), (ScratchCardType.JACKPOT, 4500000) })
				{
					PurchaseModel pack = new PurchaseModel { PurchaseType = Consumable.credits, Credits = 11000, SalePrice = 4.99f };
					ScratchCardHandler.Instance.ProcessPurchase(ref pack);
					Assert.Equal(prize.Item1, pack.TypeOfScratchcard);
					Assert.Equal(prize.Item2, pack.ScratchCardAmount);
				}
			}
			finally
			{
				ScratchCardHandler.toggleIter = false;
			}
			PurchaseModel keys = new PurchaseModel { PurchaseType = Consumable.keys, Keys = 16, SalePrice = 4.99f };
			ScratchCardHandler.Instance.ProcessPurchase(ref keys);
			PurchaseModel free = new PurchaseModel { PurchaseType = Consumable.credits, Credits = 3600, SalePrice = 0f };
			ScratchCardHandler.Instance.ProcessPurchase(ref free);
			Assert.Equal(ScratchCardType.NONE, keys.TypeOfScratchcard);
			Assert.Equal(ScratchCardType.NONE, free.TypeOfScratchcard);
		}
	}
}
