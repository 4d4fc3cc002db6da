/*
 * Plays the store and its money flows the way a player would, through a Play whose Session clicks
 * controls by path and reads their text, then checks App.Player and the engine log. PlayerAt saves
 * a player at a chosen level into a new folder, and a later Play opens that folder. Machine enters
 * a slot machine from the lobby. Paid switches the static billing answer to "charged" for the
 * length of a using block. The tests share static state such as StoreCharges, the current culture
 * and Engine.Log, so they sit in the "Jobs" collection, which xUnit never runs in parallel with
 * itself.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using EngineLoop;
using Host;
using Xunit;

// The store and money, played from the start as a player would. The billing stand-in answers
// unpaid; a test that buys makes it charge (Paid), and sets it back.
[Collection("Jobs")]
public class StoreJobs
{
	// The billing service charges the player for every purchase until disposed.
	sealed class Paid : IDisposable
	{
		/// <summary>
		/// StoreCharges is static, so the delegate answers true for every SKU in every Play until
		/// Dispose clears it.
		/// </summary>
		public Paid() { NativeBillingBridge.StoreCharges = sku => true; }
		/// <summary>
		/// Putting null back gives the unpaid answer that the other tests expect, where a purchase
		/// ends in "Purchase failed".
		/// </summary>
		public void Dispose() { NativeBillingBridge.StoreCharges = null; }
	}

	// The interstitials and prestitials asked for so far (the ad stand-in has none to show).
	static int AdsAsked()
	{
		// Engine.Log keeps earlier entries, so callers usually compare a count taken before and
		// after, as in ads + 1, rather than trusting an absolute number.
		return Engine.Log.Count(l => l == "AdsWrapper: no interstitial available");
	}

	// A player saved at that level, in a new folder (which the caller removes).
	static string PlayerAt(int level)
	{
		// Disposing the Play before returning means SaveState has finished writing, so the next
		// Play opened on this folder loads the player at that level.
		string folder = Play.NewFolder();
		using (new Play("slots", folder))
		{
			App.Player.level = level;
			App.Player.SaveState();
		}
		return folder;
	}

	/// <summary>
	/// Clicks the first machine button, "s" plus level index 0 (the same naming InMachine uses),
	/// and waits two seconds for the machine to load; the returned Session is the one the Play
	/// already holds.
	/// </summary>
	static Session Machine(Play play)
	{
		Session s = play.Session;
		s.Click("s0");
		s.Wait(2f);
		return s;
	}

	[Fact]
	public void TheStoreOpensOnItsTabsAndPacksAndAnUnpaidPurchaseFails()
	{
		using (Play play = new Play("slots"))
		{
			Session s = play.Session;
			s.Click("More");
			// Checks the tab captions in this order: id "credits" must show "CREDITS", and so on.
			Assert.Equal(new[] { "CREDITS", "KEYS", "EGGS", "POWERUPS" }, new[] { "credits", "keys", "eggs", "powerups" }.Select(t => s.Text("Tab_" + t)));
			// Only a player who has never claimed the free pack sees "FREE";
			// TheFreePackIsANewPlayersOnce shows the label turning into a price.
			Assert.Equal("FREE", s.Text("Store/Packs/store_item_credits_1/Free"));
			Assert.Equal("11,000", s.Text("Store/Packs/store_item_credits_2/Item/Amount"));
			Assert.Equal("$4.99", s.Text("Store/Packs/store_item_credits_2/Price/Price"));
			Assert.Equal("$199.99", s.Text("Store/Packs/store_item_credits_7/Price/Price"));

			// No Paid is active, so billing refuses, the failure popup appears, and the starting
			// 1,000 credits stay the same.
			s.Click("Store/Packs/store_item_credits_2");
			s.Wait(1f);
			Assert.Equal("Purchase failed", s.Text("PurchaseFailed/Message"));
			Assert.Equal("1,000", s.Text("Lobby/Credits"));
			s.Click("PurchaseFailed/OK");
			s.Click("Store/Close");
			Assert.Null(s.Find("Store/Packs"));
		}
	}

	[Fact]
	public void APaidPackAddsItsCreditsAndVipExtraShowsTheReceiptAndItsScratchCardPays()
	{
		string folder = PlayerAt(8);
		using (Play play = new Play("slots", folder))
		using (new Paid())
		{
			Session s = play.Session;
			// The points are read before buying so the check below tests only what this purchase
			// adds.
			int vipPoints = App.Player.VipPonts;
			s.Click("More");
			s.Click("Store/Packs/store_item_credits_2");
			s.Wait(1f);
			// the first purchase's VIP extra is twice the pack
			Assert.Contains("ItemsGrantedWindow", s.Windows());
			// This is the player's first purchase, so the VIP extra is twice the pack: 11,000 +
			// 22,000 = 33,000.
			Assert.Equal("+33000", s.Text("ItemsGrantedWindow/Credits/Amount"));
			Assert.Equal("VIP BONUS INCLUDED", s.Text("ItemsGrantedWindow/Vip"));
			Assert.Equal(1000m + 33000m, App.Player.credits);
			Assert.Equal(vipPoints + VipHandler.CalculateVIPPointsFromPrice(4.99f), App.Player.VipPonts);
			Assert.Equal(5 * ClubManager.ClubPointsEarned_PurchaseMultiplier, UnityEngine.PlayerPrefs.GetInt("club_points_contributed"));
			s.Click("ItemsGrantedWindow/Collect");
			s.Wait(3f);
			// The lobby shows 1,000 + 33,000 = 34,000 once the window is collected.
			Assert.Equal("34,000", s.Text("Lobby/Credits"));

			s.Click("ScratchCard/ScratchLayer");
			s.Wait(3.2f);
			string prize = s.Text("ScratchCard/Reward");
			// The scratch card here gives 10 % of the 11,000 pack, which is 1,100.
			Assert.Equal("+1,100", prize);
			s.Click("ScratchCard/Collect");
			s.Wait(3f);
			Assert.Null(s.Find("ScratchCard"));
			// 34,000 + 1,100 = 35,100.
			Assert.Equal("35,100", s.Text("Lobby/Credits"));
		}
		Play.Delete(folder);
	}

	[Fact]
	public void APaidPackAddsTheSameCreditsOnAPhoneThatWritesDecimalsWithAComma()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE groups thousands with a period, so the amount label reads "11.000", yet the
		// credits added must still be 33,000.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			using (Play play = new Play("slots"))
			using (new Paid())
			{
				Session s = play.Session;
				s.Click("More");
				Assert.Equal("11.000", s.Text("Store/Packs/store_item_credits_2/Item/Amount"));
				s.Click("Store/Packs/store_item_credits_2");
				s.Wait(1f);
				Assert.Equal(1000m + 33000m, App.Player.credits);
			}
		}
		finally
		{
			// CurrentCulture belongs to the thread, so it is restored in finally to keep later
			// tests in English formatting.
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void OutOfCreditsShowsTheMessageAndAnAdThenTheStoreAndClosingItOffersTheOtherGamesAndAVideo()
	{
		string folder = PlayerAt(5);
		using (Play play = new Play("slots", folder))
		{
			Session s = Machine(play);
			int ads = AdsAsked();
			// Five credits are too few for a spin, so clicking Spin opens the out-of-credits
			// message and asks for one interstitial.
			PlayerScore.Instance.SetCredits(5);
			s.Click("Spin");
			s.Wait(1f);
			Assert.Equal(new[] { "OutOfCreditsMessage" }, s.Windows());
			Assert.Equal("Out of credits", s.Text("OutOfCreditsMessage/Header"));
			Assert.Equal("BUY MORE", s.Text("OutOfCreditsMessage/GetMore/BuyMore"));
			Assert.Null(s.Find("EarnMore"));
			Assert.Equal(ads + 1, AdsAsked());

			// After six seconds the message has closed itself and the store is open with no popup
			// window in front.
			s.Wait(6f);
			Assert.Empty(s.Windows());
			Assert.Equal("11,000", s.Text("Store/Packs/store_item_credits_2/Item/Amount"));
			s.Click("Store/Close");
			s.Wait(1f);
			// Closing the store offers the other games, closing that offers a video, and closing
			// that leaves no window, with the balance still at 5.
			Assert.Equal(new[] { "MoreGamesPopup" }, s.Windows());
			Assert.Null(s.Find("Store/Packs"));
			s.Click("MoreGamesPopup/Close");
			s.Wait(1f);
			Assert.Equal(new[] { "WatchVideosPopupStandalone" }, s.Windows());
			s.Click("WatchVideosPopupStandalone/Close");
			s.Wait(1f);
			Assert.Empty(s.Windows());
			Assert.Equal("5", s.Text("Game/Credits"));
			Assert.DoesNotContain(Engine.Errors, l => l.StartsWith("Exception"));
		}
		Play.Delete(folder);
	}

	[Fact]
	public void AWhaleOutOfCreditsIsGivenAQuarterOfTheirLastPack()
	{
		using (Play play = new Play("slots"))
		using (new Paid())
		{
			Session s = play.Session;
			// A total of 100 marks the player as a big spender, which makes the consolation award
			// possible.
			App.Player.TotalPurchase = 100f;
			s.Click("More");
			s.Click("Store/Packs/store_item_credits_2");
			s.Wait(1f);
			s.Click("ItemsGrantedWindow/Collect");
			s.Click("Store/Close");

			Machine(play);
			PlayerScore.Instance.SetCredits(5);
			s.Click("Spin");
			s.Wait(7f);
			Assert.Equal(new[] { "ConsolationAwardPopup" }, s.Windows());
			// 2,750 is a quarter of the last pack's 11,000 base credits; the VIP extra does not
			// count.
			Assert.Equal("2,750", s.Text("ConsolationAwardPopup/Credits"));
			s.Click("ConsolationAwardPopup/Collect");
			s.Wait(1f);
			// The award adds to the 5 credits that were left: 5 + 2,750.
			Assert.Equal(5m + 2750m, App.Player.credits);
		}
	}

	[Fact]
	public void LowCreditsAfterASpinShowTheSlideThatOffersTheStore()
	{
		using (Play play = new Play("slots"))
		{
			Session s = Machine(play);
			App.Player.level = 8;
			// enough for the highest bet under 100, which leaves less than the low-credits threshold
			PlayerScore.Instance.SetCredits(100);
			Assert.Null(s.Find("LowCredits"));
			s.Click("Spin");
			s.Wait(6f);
			Assert.True(App.Player.credits <= GameControlUI.Instance.lowCreditsThreshold);
			Assert.Equal("Running low on credits!", s.Text("LowCredits/Message"));
			s.Click("LowCredits/Buy");
			Assert.Equal("$4.99", s.Text("Store/Packs/store_item_credits_2/Price/Price"));
		}
	}

	[Fact]
	public void RemoveAdsIsOfferedToPlayersWhoSeeAdsAndOncePaidHidesTheAdsAndItsOffers()
	{
		string folder = PlayerAt(9);
		using (Play play = new Play("slots", folder))
		{
			Session s = play.Session;
			s.Click("More");
			// The remove-ads purchase fails unpaid, so interstitials stay enabled.
			s.Click("Store/RemoveAds");
			s.Wait(1f);
			Assert.Equal("Purchase failed", s.Text("PurchaseFailed/Message"));
			Assert.True(AdsWrapper.InterstitialAdsEnabled());
			s.Click("PurchaseFailed/OK");
			s.Click("Store/Close");

			// the lobby shows its button once the player's data is in
			Machine(play);
			s.Click("Back");
			s.Wait(3f);
			// Billing charges only while the lobby's NoAds button is clicked.
			using (new Paid())
			{
				s.Click("NoAds");
				s.Wait(1f);
			}
			Assert.Equal(new[] { "GeneralStoreMessagePopup" }, s.Windows());
			Assert.Equal("You will no longer see ads.", s.Text("GeneralStoreMessagePopup/Message"));
			// After the paid purchase the interstitials are off, both offers are hidden, and
			// credits are unchanged because remove-ads grants none.
			Assert.False(AdsWrapper.InterstitialAdsEnabled());
			Assert.Null(s.Find("NoAds"));
			s.Click("More");
			Assert.Null(s.Find("Store/RemoveAds"));
			Assert.Equal("1,000", s.Text("Lobby/Credits"));
		}
		Play.Delete(folder);
	}

	[Fact]
	public void TheLimitedTimeOfferFollowsTheBonusWithTheBundleForThePlayerAndItsBuyButtonBuysIt()
	{
		using (Play play = new Play("slots"))
		{
			Session s = play.Session;
			s.Click("Bonus");
			s.Wait(2f);
			s.Click("BonusCollectPopUp/Collect");
			s.Wait(5f);
			Assert.Contains("LimitedTimePackage", s.Windows());
			// The first bundle that TranslatePackages gives for this player is the one the offer
			// shows; its credits are formatted with grouping to match the label.
			PurchaseModel bundle = StoreController.TranslatePackages(Consumable.bundles)[0];
			Assert.Equal(bundle.Credits.ToString("#,##0"), s.Text("LimitedTimePackage/creditsLabel"));
			Assert.Equal("$6.99", s.Text("LimitedTimePackage/priceLabel"));
			Assert.Equal("$25 value", s.Text("LimitedTimePackage/falsePriceLabel"));
			// two hours from the offer's start in real time, which has gone on while the game played its seconds
			Assert.Matches(@"^01:59:5\d$", s.Text("LimitedTimePackage/expirationTimeLabel"));

			s.Click("LimitedTimePackage/Buy");
			s.Wait(1f);
			// The log line "NativeBillingBridge: purchase of <sku> …" splits on spaces into
			// "NativeBillingBridge:", "purchase", "of" and the SKU, so index 3 is the SKU.
			Assert.Equal("blackjack_bundle1", Engine.Log.Last(l => l.StartsWith("NativeBillingBridge: purchase of")).Split(' ')[3]);
			Assert.Equal("Purchase failed", s.Text("PurchaseFailed/Message"));
		}
	}

	[Fact]
	public void TheFreePackIsANewPlayersOnceAndTheUpsellOffersThePacksAroundTheLastPurchase()
	{
		using (Play play = new Play("slots"))
		{
			Session s = play.Session;
			s.Click("More");
			Assert.Equal(new[] { "$1.99", "$4.99", "$9.99" }, Enumerable.Range(1, 3).Select(i => s.Text("Upsell/Packs/store_item_credits_" + i + "/Price/Price")));
			// The free pack needs no Paid and no wait: it grants 3,600 at once with no
			// first-purchase extra, and afterwards the pack shows its $1.99 price.
			s.Click("Store/Packs/store_item_credits_1");
			Assert.Equal("+3600", s.Text("ItemsGrantedWindow/Credits/Amount"));
			Assert.Equal(1000m + 3600m, App.Player.credits);
			Assert.Null(s.Find("Store/Packs/store_item_credits_1/Free"));
			Assert.Equal("$1.99", s.Text("Store/Packs/store_item_credits_1/Price/Price"));
			s.Click("ItemsGrantedWindow/Collect");
			s.Click("Store/Close");

			// A last purchase of $19.99 moves the upsell to packs 3 to 5, centred on the one at
			// that price.
			App.Player.LastPurchasePrice = 19.99f;
			s.Click("More");
			Assert.Equal(new[] { "$9.99", "$19.99", "$49.99" }, Enumerable.Range(3, 3).Select(i => s.Text("Upsell/Packs/store_item_credits_" + i + "/Price/Price")));
			s.Click("Upsell/Packs/store_item_credits_4");
			s.Wait(1f);
			Assert.Equal("blackjack_credits4", Engine.Log.Last(l => l.StartsWith("NativeBillingBridge: purchase of")).Split(' ')[3]);
			Assert.Equal("Purchase failed", s.Text("PurchaseFailed/Message"));
		}
	}

	[Fact]
	public void AdsAreAskedForAtStartAndAVideoThatNoNetworkHasPaysNothing()
	{
		using (Play play = new Play("blackjack"))
		{
			Session s = play.Session;
			// A new Play counts from its own start, so exactly one interstitial request comes from
			// starting the blackjack game.
			Assert.Equal(1, AdsAsked());
			Assert.False(AdsWrapper.VideoRewardsAvailable());

			// the debug panel's forced video: the offer opens, the network has no video to show, and nothing is paid
			AdsWrapper.ForceVideoAdsToShow();
			try
			{
				ConnectionlessPopupManager.EnableWindow<WatchVideosPopupStandalone>();
				s.Wait(1f);
				decimal credits = App.Player.credits;
				s.Click("WatchVideosPopupStandalone/Watch");
				s.Wait(1f);
				Assert.Contains("AppLovinWrapper: no rewarded video to show", Engine.Log);
				Assert.Equal(credits, App.Player.credits);
			}
			finally
			{
				// The forced-video switch is static, so it is undone in finally whatever the
				// asserts do.
				AdsWrapper.RestoreAdsLogic();
			}
		}
	}

	[Fact]
	public void OnATStoreBuildAPurchaseGoesToTheTStoresNativeSideWhichAnswersNothing()
	{
		using (Play play = new Play("slots"))
		{
			Session s = play.Session;
			// the T store build's settings, as its components start
			IDictionary keys = (IDictionary)typeof(Config).GetField("keys", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(App.Config);
			keys["billingStore"] = "tstore";
			new PurchasesComponent("SlotsLite", "NativeCallbacks").initializeOnMainThread();
			Assert.IsType<TStorePurchaseBridge>(App.Purchases.Bridge);

			s.Click("More");
			s.Click("Store/Packs/store_item_credits_2");
			s.Wait(2f);
			// That bridge reports the request as sent, but nothing answers back, so no failure
			// popup appears, no window opens and the credits stay at 1,000.
			Assert.Contains("TStorePurchaseBridge: PurchaseRequestSucceeded! 0910029568", Engine.Log);
			Assert.Null(s.Find("PurchaseFailed"));
			Assert.Empty(s.Windows());
			Assert.Equal("1,000", s.Text("Lobby/Credits"));
		}
	}
}
