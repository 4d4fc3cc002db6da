// The start: what the slots game's scenes and prefabs hold for the store and money: the store (its prefab
// "prefabs/StoreRoot", which the first scene's StoreRootOnDemand instantiates, with the purchase handlers, the
// out-of-credits flow, the tabs, the packs, the upsell, the remove-ads offer, the scratch card and the purchase-failed
// window), the receipt, store message, out-of-credits, consolation, limited-time offer and watch-video windows, the
// lobby's remove-ads button and the machine's low-credits slide.
using System.Linq;
using EngineLoop;
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class SlotsStore
	{
		// The store's tabs, as its prefab lists them.
		static readonly Consumable[] Tabs = { Consumable.credits, Consumable.keys, Consumable.eggs, Consumable.powerups };

		// The store's prefab, registered as the app is placed.
		public static void Boot()
		{
			Inspector.Prefab<StoreRoot>("prefabs/StoreRoot", true, root => BuildStore(root.gameObject));
		}

		static void BuildStore(GameObject root)
		{
			root.AddComponent<StoreController>();
			Obj("PurchasesHandler", root, typeof(PurchasesHandler));
			Obj("OOCFlow", root, typeof(OOCFlow), typeof(ConsolationAward), typeof(StoreClosedContextHandler));
			StoreViewUI view = root.AddComponent<StoreViewUI>();
			view.window = Obj("Store", root);
			view.window.SetActive(false);
			foreach (Consumable tab in Tabs)
				Button("Tab_" + tab, view.window, tab.ToString().ToUpper(), typeof(ButtonOpenStore)).GetComponent<ButtonOpenStore>().storeTab = tab;
			view.grid = Add<UIGrid>("Packs", view.window);
			view.buttonPrefab = PackButton();
			Button("Close", view.window, "CLOSE", root, "CloseStore");

			// the upsell row: the packs around the one the player is steered to
			ScaledUpsell upsell = Add<ScaledUpsell>("Upsell", view.window);
			Set(upsell, "buttonPrefab", view.buttonPrefab);
			Set(upsell, "displayNode", Add<UIGrid>("Packs", upsell.gameObject));
			Set(upsell, "consumableType", Consumable.credits);
			Set(upsell, "upsellTargetPreference", PackagePreference.TARGET);

			// the special offer: remove ads (the game's no-ads product), shown while the player sees them
			GameObject noAds = Button("RemoveAds", view.window, "REMOVE ADS", typeof(SpecialPurchaseButton), typeof(DisableOnNoAds));
			Set(noAds.GetComponent<SpecialPurchaseButton>(), "PackageName", "removeads");

			view.scratchCard = ScratchCard(view.window);

			GameObject failed = Obj("PurchaseFailed", root);
			failed.SetActive(false);
			Label("Message", failed, "Purchase failed");
			Close(Button("OK", failed, "OK"), failed);

			// the special purchases' handlers before their manager, which gathers them when it wakes; the bonus
			// doubler's windows are the lobby's
			GameObject special = Obj("SpecialPurchaseManager", root, typeof(GeneralPurchaseFailedHandler), typeof(RemoveAdsPurchasedHandler),
				typeof(LevelUpDualRewardHandler), typeof(HalfBonusTimePurchasedHandler), typeof(ChestHandler), typeof(SpecialPurchaseManager));
			Set(special.GetComponent<GeneralPurchaseFailedHandler>(), "_purchaseFailedWindow", failed);
			Inspector.Leave(typeof(HalfBonusTimePurchasedHandler), "_BonusDoublerWindow", "_BonusDoubledReceipt");
		}

		// A pack's button: its amount, its price (and its regular price when on sale) or "FREE"; a touch buys it.
		static StoreItemButton PackButton()
		{
			return Engine.BuildAsset(() =>
			{
				StoreItemButton pack = Add<StoreItemButton>("StoreItemButton", null, typeof(BoxCollider), typeof(UIButtonMessage));
				pack.GetComponent<UIButtonMessage>().functionName = "ClickedItem";
				pack.itemDisplay = Add<ItemDisplay>("Item", pack.gameObject);
				Set(pack.itemDisplay, "itemValue", Label("Amount", pack.itemDisplay.gameObject));
				pack.priceAndSale = Obj("Price", pack.gameObject);
				pack.salePriceLabel = Label("Price", pack.priceAndSale);
				pack.saleDisplayRoot = Obj("Sale", pack.priceAndSale).transform;
				pack.regPriceLabel = Label("RegularPrice", pack.saleDisplayRoot.gameObject);
				pack.freeDisplay = Label("Free", pack.gameObject, "FREE").gameObject;
				pack.bundleItemRoot = Obj("Bundle", pack.gameObject).transform;
				pack.bundleItemDisplay = new[] { "Credits", "Keys", "Powerups", "Eggs" }.Select(n => Add<ItemDisplay>(n, pack.bundleItemRoot.gameObject)).ToArray();
				Inspector.FillTree(pack.gameObject);
				return pack;
			});
		}

		// The scratch card that a purchase earns: a touch on its layer (or the scratch button) reveals the prize, collect
		// adds it.
		static ScratchCard ScratchCard(GameObject parent)
		{
			ScratchCard card = Add<ScratchCard>("ScratchCard", parent, typeof(TweenPosition));
			card.gameObject.SetActive(false);
			card.cardTweenPos = card.GetComponent<TweenPosition>();
			card.cardTweenPos.duration = 0.5f;
			card.uiTexture = Add<UITexture>("ScratchLayer", card.gameObject, typeof(BoxCollider));
			card.scratchSounds = new[] { new AudioClip { name = "scratch0" }, new AudioClip { name = "scratch1" } };
			card.scratchButton = Button("Scratch", card.gameObject, "SCRATCH", card.gameObject, "OnClickScratchButton");
			card.closeButton = Button("Collect", card.gameObject, null, card.gameObject, "RewardAnimateOut");
			card.closeButtonLabel = Label("Label", card.closeButton);
			card.newCardButton = Button("NewCard", card.gameObject, "NEW CARD", card.gameObject, "RewarAndNewScratchCard");
			card.prizeGroup = new[] { "10", "25", "50", "Jackpot", "Upsell" }.Select(n => Obj("Prize" + n, card.gameObject)).ToArray();
			card.animationGroup = new[] { "10", "25", "50", "Jackpot", "Upsell" }.Select(n => Obj("Animation" + n, card.gameObject)).ToArray();
			card.rewardLabel = Label("Reward", card.gameObject);
			card.instantUpsellButton = Button("InstantUpsell", card.prizeGroup[4], "BUY");
			foreach (GameObject group in card.prizeGroup.Concat(card.animationGroup)) group.SetActive(false);
			return card;
		}

		// What these windows' prefabs hold beyond what Inspector fills.
		public static void Windows()
		{
			SlotsScenes.WindowSetup[typeof(ItemsGrantedWindow)] = w =>
			{
				ItemsGrantedWindow granted = w.GetComponent<ItemsGrantedWindow>();
				Set(granted, "Window", w);
				Set(granted, "GroupPositions", new[] { new Vector3(0, 60, 0), new Vector3(0, 20, 0), new Vector3(0, -20, 0), new Vector3(0, -60, 0) });
				Set(granted, "_MessageLabel", Label("Message", w));
				foreach (string kind in new[] { "Credits", "Keys", "Eggs", "Powerups" })
					Set(granted, "_" + kind + "Label", Label("Amount", Obj(kind, w)));
				Set(granted, "_VipNotification", Label("Vip", w, "VIP BONUS INCLUDED").gameObject);
				Set(granted, "_FreeEggNotification", Label("FreeEgg", w, "FREE EGG").gameObject);
				GameObject collect = Close(Button("Collect", w, null, w, "CollectButtonPressed"), w);
				Set(granted, "_ButtonLabel", Label("Label", collect, "COLLECT"));
			};
			SlotsScenes.WindowSetup[typeof(GeneralStoreMessagePopup)] = w =>
			{
				Set(w.GetComponent<GeneralStoreMessagePopup>(), "messageLabel", Label("Message", w));
				Set(w.GetComponent<GeneralStoreMessagePopup>(), "buttonOk", Close(Button("OK", w, "OK"), w));
				Set(w.GetComponent<GeneralStoreMessagePopup>(), "buttonClose", Close(Button("Close", w, "CLOSE"), w));
			};
			SlotsScenes.WindowSetup[typeof(OutOfCreditsMessage)] = w =>
			{
				w.GetComponent<OutOfCreditsMessage>().header = Label("Header", w);
				EarnMoreBuyMoreManager more = Add<EarnMoreBuyMoreManager>("GetMore", w);
				more.BuyMoreButton = Button("BuyMore", more.gameObject, "BUY MORE", typeof(ButtonOpenStore));
				more.EarnMoreButton = Button("EarnMore", more.gameObject, "EARN MORE", typeof(ConnectionlessPopupButton));
				Set(more.EarnMoreButton.GetComponent<ConnectionlessPopupButton>(), "windowType", ConnectionlessWindowType.WatchVideosPopupStandalone);
				Set(more, "showBuyMoreForNonPurchasers", true);
				Obj("AdWindow", w, typeof(DisplayAdWindow));
			};
			SlotsScenes.WindowSetup[typeof(ConsolationAwardPopup)] = w =>
			{
				Set(w.GetComponent<ConsolationAwardPopup>(), "creditsGrantedLabel", Label("Credits", w));
				Button("Collect", w, "COLLECT", w, "collectButtonPressed");
			};
			SlotsScenes.WindowSetup[typeof(LimitedTimePackage)] = w =>
			{
				OnClickDispatchEvent buy = Button("Buy", w, "BUY NOW", typeof(OnClickDispatchEvent)).GetComponent<OnClickDispatchEvent>();
				Set(buy, "eventName", "buyLimitedTimePackage");
				Set(buy, "local", false);
				Close(Button("Close", w, "CLOSE"), w);
			};
			SlotsScenes.WindowSetup[typeof(WatchVideosPopupStandalone)] = w =>
			{
				Button("Watch", w, "WATCH", typeof(WatchVideoButton));
				Close(Button("Close", w, "CLOSE"), w);
			};
		}

		// The lobby's remove-ads button, shown while the player sees ads; the game's object, as in the machine's scene,
		// which loads the game's look (the scratch card's art); the first time, the object that instantiates the store
		// and keeps it across scenes (its purchase handler listens to the app's purchases, which the app has set up
		// by then).
		public static void Lobby(GameObject lobby)
		{
			Obj("SlotsLiteGame", lobby.transform.parent.gameObject, typeof(SlotsLiteGame));
			if (Object.FindObjectOfType<StoreRootOnDemand>() == null) Obj("StoreRootOnDemand", null, typeof(StoreRootOnDemand));
			Button("NoAds", lobby, "REMOVE ADS", typeof(NoAdsPopupButton), typeof(DisableOnNoAds));
		}

		// The machine's low-credits slide, which offers the store; it is there when the scene wakes and hides itself.
		public static void Game(GameControlUI ui)
		{
			ui.lowCreditsSlideDownPrompt = Obj("LowCredits", ui.gameObject, typeof(DisableOnAwake));
			Label("Message", ui.lowCreditsSlideDownPrompt, "Running low on credits!");
			Button("Buy", ui.lowCreditsSlideDownPrompt, "BUY CREDITS", typeof(ButtonOpenStore));
			Close(Button("Close", ui.lowCreditsSlideDownPrompt, "CLOSE"), ui.lowCreditsSlideDownPrompt);
		}
	}
}
