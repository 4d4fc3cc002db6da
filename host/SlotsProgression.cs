// The start: what the slots game's scenes and windows hold for progression and rewards: the level-up reward
// choice and the new-machine window, the feature locks and their popups, the timed bonus and the bonus doubler's
// offer, the Friday gift and the player card, happy hour, the network bonus and game of the week, achievements,
// and a locked machine's unlock dialog.
using System;
using System.Linq;
using EngineLoop;
using UnityEngine;
using static Host.Build;

namespace Host
{
	/// <summary>
	/// Builds the slots game's progression and reward parts out of plain objects. Boot puts the
	/// feature locker, its popup prefab and the Friday recognition on the app object. Windows does
	/// not build anything itself: it stores one setup delegate per window script type in
	/// SlotsScenes.WindowSetup, and each delegate adds labels and buttons to the window object it
	/// is handed and wires them into that script. Lobby adds the lobby's bonus, happy hour,
	/// more-games, doubler, VIP and achievement buttons, and Tile gives a machine's tile its unlock
	/// dialog and lock fade. Opens, Shows, Locked and Vapor are shared helpers for these builders.
	/// </summary>
	public static class SlotsProgression
	{
		/// <summary>
		/// Joined with "FeatureLocker" in Boot, this gives "game/SlotsLite/FeatureLocker", the path
		/// that Inspector.Read loads the locker's values from.
		/// </summary>
		const string Folder = "game/SlotsLite/";

		// What the app's object holds, kept across scenes with it: the feature locks and the Friday gift's schedule.
		public static void Boot(GameObject app)
		{
			FeatureLocker locker = Add<FeatureLocker>("FeatureLocker", app);
			Inspector.Read(locker, Folder + "FeatureLocker");
			// These fields are left for Inspector not to fill. The second call names the field
			// through the nested LockedFeature type rather than through one object.
			Inspector.Leave(locker, "featureTimeLine");
			Inspector.Leave(typeof(FeatureLocker.LockedFeature), "spriteAtlas");
			locker.featurePopUpPrefab = Engine.BuildAsset(() =>
			{
				// A null parent makes the popup a root of its own inside the built asset.
				FeaturePopUp popUp = Add<FeaturePopUp>("FeaturePopUp", null);
				popUp.mainMessage = Obj("Message", popUp.gameObject);
				popUp.titleLabel = Label("Title", popUp.mainMessage);
				popUp.infoLabel = Label("Info", popUp.mainMessage);
				popUp.featureIcon = Add<UISprite>("Icon", popUp.mainMessage);
				// OK sends DestroyPopUp to the popup's own object. The Go button sends
				// LaunchFeature there too.
				Button("OK", popUp.mainMessage, "OK", popUp.gameObject, "DestroyPopUp");
				popUp.optionGroup = Obj("Options", popUp.gameObject);
				// The Go button's caption starts empty. Only its label is kept, as buttonLabel.
				popUp.buttonLabel = Button("Go", popUp.optionGroup, "", popUp.gameObject, "LaunchFeature").GetComponentInChildren<UILabel>();
				// Runs after the explicit assignments above, so Inspector meets those fields
				// already set.
				Inspector.FillTree(popUp.gameObject);
				return popUp.gameObject;
			});
			Inspector.FillTree(locker.gameObject);
			Add<VipRecognitionFriday>("VipRecognitionFriday", app);
		}

		// What these windows' prefabs hold beyond what Inspector fills.
		public static void Windows()
		{
			// Each delegate receives the window's object w. Assigning through the indexer replaces
			// any earlier setup stored for the same type.
			SlotsScenes.WindowSetup[typeof(ChooseBonusReward)] = w =>
			{
				ChooseBonusReward choice = w.GetComponent<ChooseBonusReward>();
				// The choice's parentWindow is the window object itself.
				Set(choice, "parentWindow", w);
				choice.coinRewardLabel = Label("Reward", w);
				choice.coinIncreaseFromLabel = Label("BonusFrom", w);
				choice.coinIncreaseToLabel = Label("BonusTo", w);
				choice.priceLabel = Label("Price", w);
				// The colliders are kept in button order: Collect, Increase, Both.
				choice.buttonColliders = new[] {
					Button("Collect", w, "COLLECT", w, "CollectReward"),
					Button("Increase", w, "RAISE BONUS", w, "CollectIncrease"),
					Button("Both", w, "GET BOTH", w, "CollectBoth") }.Select(b => b.GetComponent<Collider>()).ToArray();
			};
			SlotsScenes.WindowSetup[typeof(BothBonusRewardReceipt)] = w => Close(w, "OK");
			SlotsScenes.WindowSetup[typeof(NewMachineUnlockedWindow)] = w =>
			{
				NewMachineUnlockedWindow window = w.GetComponent<NewMachineUnlockedWindow>();
				window.gameName = "SlotsLite";
				window.subtitleLabel = Label("Subtitle", Obj("Title", w));
				window.gameTexture = Add<UITexture>("Logo", w);
				window.playNowButton = Button("PlayNow", w, "PLAY NOW", typeof(UIButton));
				Button("Later", w, "LATER", w, "OnFinished");
			};
			SlotsScenes.WindowSetup[typeof(BonusCollectPopUp)] = w =>
			{
				BonusCollectPopUp bonus = w.GetComponent<BonusCollectPopUp>();
				GameObject text = Obj("Text", w);
				bonus.welcomeBanner = Obj("Welcome", text);
				bonus.loginGroup = Obj("Login", text);
				bonus.loginBonusAmountLabel = Label("Amount", bonus.loginGroup);
				// This countdown keeps its default kind. Only the more-games timer below is given
				// MoreGamesBonus.
				bonus.loginBonusTimerLabel = Add<DynamicCountdownLabel>("LoginTimer", text, typeof(UILabel));
				bonus.VIPGroup = Obj("VIP", text);
				bonus.VIPLevelLabel = Label("Level", bonus.VIPGroup);
				bonus.VIPBonusAmountLabel = Label("Amount", bonus.VIPGroup);
				bonus.moreGamesInstallLabel = Label("Installs", text);
				bonus.moreGamesGroup = Obj("MoreGames", text);
				bonus.moreGamesBonusAmountLabel = Label("Amount", bonus.moreGamesGroup);
				bonus.moreGamesBonusTimerLabel = Add<DynamicCountdownLabel>("MoreGamesTimer", text, typeof(UILabel));
				bonus.moreGamesBonusTimerLabel.countdown = DynamicCountdownLabel.Countdown.MoreGamesBonus;
				bonus.tapBonusGroup = Obj("Tap", text);
				bonus.tapBonusAmountLabel = Label("Amount", bonus.tapBonusGroup);
				bonus.totalBonusAmountLabel = Label("Total", text);
				GameObject collect = Button("Collect", w, "COLLECT", w, "CollectBonus");
				Button("Close", w, "CLOSE", w, "DeactivateWindow");
				bonus.loginBonusAnimation = Add<LoginBonusCloseAnimation>("CloseAnimation", w);
				// The close animation is given the text group and the collect button, so it can
				// take them away before the background.
				Vapor(bonus.loginBonusAnimation, w, text, collect);
			};
			SlotsScenes.WindowSetup[typeof(VIPGiftPopup)] = w =>
			{
				VIPGiftPopup gift = w.GetComponent<VIPGiftPopup>();
				w.AddComponent<StatViewReplicator>();
				GameObject text = Obj("Text", w);
				Set(gift, "giftAmountLabel", Label("Gift", text));
				Set(gift, "vipAmountLabel", Label("VIP", text));
				Set(gift, "totalAmountLabel", Label("Total", text));
				Set(gift, "vipDescLabel", Label("VIPLevel", text));
				GameObject collect = Button("Collect", w, "COLLECT", w, "CollectReward");
				// The same PopupCloseAnimation is prepared by Vapor and then stored as the gift's
				// closeAnimator.
				PopupCloseAnimation close = w.AddComponent<PopupCloseAnimation>();
				Vapor(close, w, text, collect);
				Set(gift, "closeAnimator", close);
			};
			SlotsScenes.WindowSetup[typeof(MoreGamesPopup)] = w =>
			{
				MoreGamesPopup more = w.GetComponent<MoreGamesPopup>();
				Set(more, "moreGamesGrid", Add<UIGrid>("Games", w));
				Set(more, "moreGamesItemPrefab", Engine.BuildAsset(() =>
				{
					MoreGamesItem item = Add<MoreGamesItem>("MoreGamesItem", null);
					item.gameTitle = Label("Title", item.gameObject);
					item.texture = Add<UITexture>("Icon", item.gameObject);
					item.comingSoon = Label("ComingSoon", item.gameObject, "COMING SOON").gameObject;
					item.playButtonUI = Button("Play", item.gameObject, "PLAY", item.gameObject, "OnButtonClick");
					item.installButtonUI = Button("Install", item.gameObject, "INSTALL", item.gameObject, "OnButtonClick");
					// MCDraggable and colliderObject are excluded from filling before FillTree
					// runs on the item.
					Inspector.Leave(item, "MCDraggable", "colliderObject");
					Inspector.FillTree(item.gameObject);
					return item.gameObject;
				}));
				UIMoreGamesBonus bonus = Add<UIMoreGamesBonus>("NetworkBonus", w);
				bonus.amountLabel = Label("Amount", bonus.gameObject);
				bonus.installedLabel = Label("Installed", bonus.gameObject);
				bonus.collectButton = Button("Collect", bonus.gameObject, "COLLECT", typeof(UIButton));
				bonus.increaseButton = Button("Increase", bonus.gameObject, "INSTALL MORE", typeof(UIButton));
				// Unlike the other windows, this Close call gets the close button first and then
				// the window.
				Close(Button("Close", w, "CLOSE", w, "ClosePopup"), w);
			};
			SlotsScenes.WindowSetup[typeof(GameOfTheWeekWindow)] = w =>
			{
				GameOfTheWeekWindow week = w.GetComponent<GameOfTheWeekWindow>();
				Set(week, "gameNameLabel", Label("Game", w));
				Set(week, "rewardLabel", Label("Reward", w));
				Set(week, "assetIconTexture", Add<UITexture>("Icon", w));
				OnClickDispatchEvent install = Button("Install", w, "INSTALL", typeof(OnClickDispatchEvent)).GetComponent<OnClickDispatchEvent>();
				// Clicking Install dispatches "installGameOfTheWeek" with local set to false.
				Set(install, "eventName", "installGameOfTheWeek");
				Set(install, "local", false);
				Close(w, "CLOSE");
			};
			SlotsScenes.WindowSetup[typeof(HappyHourPopup)] = w =>
			{
				UICalendar calendar = Add<UICalendar>("Calendar", w);
				calendar.table = Add<UITable>("Days", calendar.gameObject);
				// Each calendar day built from this prefab has day and special labels and a
				// "TODAY" marker object.
				calendar.dayPrefab = Engine.BuildAsset(() =>
				{
					UICalendarDay day = Add<UICalendarDay>("Day", null);
					day.dayLabel = Label("Day", day.gameObject);
					day.detailLabel = Label("Special", day.gameObject);
					day.marker = Label("Today", day.gameObject, "TODAY").gameObject;
					return day.gameObject;
				});
				Close(w, "CLOSE");
			};
		}

		// A reward window's close: the texts and the collect button go, then the background.
		static void Vapor(VaporCloseAnimation close, GameObject window, GameObject text, GameObject collect)
		{
			// The background carries its own TweenScale. bgScale is that same component, not a
			// second one.
			close.background = Obj("Background", window, typeof(TweenScale));
			close.bgScale = close.background.GetComponent<TweenScale>();
			close.textContents = text;
			close.collectButton = collect;
		}

		// The lobby's buttons for the bonuses, happy hour, the network bonus, VIP and achievements.
		public static void Lobby(GameObject root, GameControlUI ui)
		{
			GameObject lobby = ui.gameObject;
			Obj("MoreGamesBonusManager", root, typeof(MoreGamesBonusManager));
			// Bonus and HappyHour open their windows through ConnectionlessPopupButton and its
			// windowType, not through UIButtonActivate.
			GameObject bonus = Opens("Bonus", lobby, "BONUS", ConnectionlessWindowType.BonusCollect);
			Add<DynamicCountdownLabel>("Timer", bonus, typeof(UILabel));

			GameObject happyHour = Opens("HappyHour", lobby, "HAPPY HOUR", ConnectionlessWindowType.HappyHour);
			// FeatureCreeper matches this name, and "BONUS BONUS" below, against a feature of the
			// locker, so each string must match that feature's name.
			Locked(happyHour, "HAPPY HOUR");
			HappyHourTextSetter special = Add<HappyHourTextSetter>("Special", happyHour, typeof(UILabel));
			special.happyHourLabel = special.GetComponent<UILabel>();

			GameObject moreGames = Button("MoreGames", lobby, "MORE GAMES", typeof(MoreGamesButton));
			moreGames.tag = "MoreGamesButton";
			Locked(moreGames, "BONUS BONUS");

			// the bonus doubler's offer
			GameObject doubler = Obj("BonusDoubler", lobby);
			doubler.SetActive(false);
			// The doubler's Buy button carries the package name "blackjack_doubler1" in the slots
			// lobby.
			Set(Button("Buy", doubler, "BUY", typeof(SimpleInAppPurchaseButton)).GetComponent<SimpleInAppPurchaseButton>(), "PackageName", "blackjack_doubler1");
			Close(doubler, "CLOSE");
			// The doubler starts inactive. Pressing "DOUBLE BONUS" activates it, and its CLOSE
			// button is added through Close.
			Shows(Button("Doubler", lobby, "DOUBLE BONUS"), doubler);

			// the player card, with the VIP tiers by dollars spent
			GameObject card = Obj("PlayerCard", lobby);
			card.SetActive(false);
			UIPlayerCard playerCard = card.AddComponent<UIPlayerCard>();
			playerCard.progressBar = Add<UISlider>("Bar", card);
			playerCard.totalSpentLabel = Label("Spent", card);
			playerCard.currentBonus = Label("Bonus", card);
			// Six tier colours, ordered from gray up to yellow.
			playerCard.tierColors = new[] { Color.gray, Color.green, Color.cyan, Color.blue, Color.magenta, Color.yellow };
			// One label is made for each entry of the card's totalAmounts and bonusPercents, so
			// those arrays must already be non-null here; for example, four amounts give Amount0
			// to Amount3.
			playerCard.amountLabels = playerCard.totalAmounts.Select((a, i) => Label("Amount" + i, card)).ToArray();
			playerCard.percentLabels = playerCard.bonusPercents.Select((p, i) => Label("Percent" + i, card)).ToArray();
			Inspector.Leave(playerCard, "background");
			Close(card, "CLOSE");
			Shows(Button("VIP", lobby, "VIP"), card);

			GameObject achievements = Button("Achievements", lobby, "ACHIEVEMENTS", typeof(UIAchievementButton));
			// The button is its own group, and its UIButtonMessage sends ButtonClicked back to the
			// same object.
			achievements.GetComponent<UIAchievementButton>().buttonGroup = achievements;
			UIButtonMessage message = achievements.AddComponent<UIButtonMessage>();
			message.target = achievements;
			message.functionName = "ButtonClicked";
		}

		/// <summary>
		/// Makes a captioned button whose ConnectionlessPopupButton is set to open the given window
		/// type.
		/// </summary>
		static GameObject Opens(string name, GameObject parent, string caption, ConnectionlessWindowType window)
		{
			GameObject button = Button(name, parent, caption, typeof(ConnectionlessPopupButton));
			Set(button.GetComponent<ConnectionlessPopupButton>(), "windowType", window);
			return button;
		}

		/// <summary>
		/// Pressing the button activates target through UIButtonActivate.
		/// </summary>
		static void Shows(GameObject button, GameObject target)
		{
			button.AddComponent<UIButtonActivate>().target = target;
		}

		// A feature's button shows a lock until the player reaches the feature's level.
		static void Locked(GameObject button, string feature)
		{
			// The lock sprite is a child of the button itself, and creeper.lockObject holds it.
			FeatureCreeper creeper = button.AddComponent<FeatureCreeper>();
			creeper.featureName = feature;
			creeper.lockObject = Add<UISprite>("Lock", button).gameObject;
			creeper.lockObject.GetComponent<UISprite>().spriteName = "lock";
		}

		// A machine's tile: the dialog that offers it for credits while it is locked, and the lock's fade when it
		// unlocks.
		public static void Tile(ButtonLevelLoader tile)
		{
			tile.lockRoot.gameObject.AddComponent<UIPanel>();
			// Only to is set; from keeps the tween's default. The fade starts disabled, so it is
			// idle until something enables it.
			TweenAlpha fade = tile.lockRoot.gameObject.AddComponent<TweenAlpha>();
			fade.to = 0f;
			fade.enabled = false;
			tile.unlockTweens = new UITweener[] { fade };
			GameObject dialog = Obj("UnlockDialog", tile.gameObject);
			// The dialog starts hidden under the tile, and its CANCEL button comes from Close.
			dialog.SetActive(false);
			UnlockLocationDialog unlock = dialog.AddComponent<UnlockLocationDialog>();
			unlock.gameLogoSprite = Add<UISprite>("Logo", dialog);
			unlock.priceLabel = Label("Price", dialog);
			unlock.unlockLevelLabel = Label("Level", dialog);
			unlock.centerOnTarget = Add<UICenterOnTarget>("CenterOnTarget", dialog);
			Button("Unlock", dialog, "UNLOCK", dialog, "OnUnlockButtonPress");
			Close(dialog, "CANCEL");
			// The tile gets the dialog's script only after all of its labels and buttons exist.
			tile.unlockLocationDialog = unlock;
		}
	}
}
