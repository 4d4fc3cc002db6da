// The start: the slots game's scenes and Resources, as its Unity project held them: the lobby ("MainMenu"), the
// machine ("SlotsGame") and the mini-game ("MiniGame_Stairway"). Only the objects that the jobs need are built
// here by hand; Inspector fills the rest of their fields.
using System;
using System.Collections.Generic;
using System.Linq;
using EngineLoop;
using UnityEngine;
using Object = UnityEngine.Object;
using static Host.Build;

namespace Host
{
	public static class SlotsScenes
	{
		public const string Lobby = "MainMenu";
		public const string Game = "SlotsGame";
		public const string MiniGame = "MiniGame_Stairway";
		const string Folder = "game/SlotsLite/";

		// the windows that ConnectionlessPopupManager loads from prefabs/MonolithWindows by their type
		public static readonly Type[] Windows = {
			typeof(BigWinEffect), typeof(OutOfCreditsMessage), typeof(WaitForMiniGameComplete), typeof(WaitForBigWinComplete),
			typeof(ErrorPopup), typeof(RatingsFlow), typeof(ChooseBonusReward), typeof(BonusCollectPopUp), typeof(PostLoadCollectBonus),
			typeof(DailyGoalsWindow), typeof(WatchVideosPopupStandalone), typeof(ShareViralPopup), typeof(UpdateAppPrompt),
			typeof(TournamentWin), typeof(MoreGamesPopup), typeof(LimitedTimePackage), typeof(VIPGiftPopup), typeof(SaveProgressPopUp),
			typeof(SuccessProgressPopup), typeof(GameOfTheWeekWindow), typeof(WindowQueueOccupier), typeof(VipFeedbackPopup),
			typeof(UpdateProfilePopup), typeof(StoreQueuePlaceHolder), typeof(StoreClubReceiptDisplay), typeof(ItemsGrantedWindow),
			typeof(ItemsGrantedWithDescription), typeof(GeneralStoreMessagePopup), typeof(EmailCollectionPopUp),
			typeof(ConsolationAwardPopup), typeof(ConnectionlessDialogWindow), typeof(ClubsReceipt), typeof(BothBonusRewardReceipt),
			typeof(NewMachineUnlockedWindow), typeof(HappyHourPopup),
			typeof(SettingsWindow), typeof(RestoreProgressPopUp), typeof(QuitConfirmPopup)
		};

		// The app, kept across scenes, as the first scene holds it.
		public static void Boot()
		{
			SlotsSettings.Boot();
			SlotsProgression.Boot(Obj("SlotsApp_SlotsLite", null, typeof(SlotsApp)));
			SlotsStore.Boot();
		}

		// What some windows' prefabs hold beyond what Inspector fills.
		public static readonly Dictionary<Type, Action<GameObject>> WindowSetup = new Dictionary<Type, Action<GameObject>>
		{
			// the big win's panel is the window itself, which hides when the count-up has been shown
			{ typeof(BigWinEffect), w => w.GetComponent<BigWinEffect>().panel = w }
		};

		public static string Register()
		{
			Assets();
			Engine.RegisterScene(Lobby, BuildLobby);
			Engine.RegisterScene(Game, BuildGame);
			Engine.RegisterScene(MiniGame, BuildMiniGame);
			return Lobby;
		}

		// The assets and prefabs under Resources that the code loads by path.
		public static void Assets()
		{
			Inspector.Asset<ReelDisplayConfig>(Folder + "ReelDisplayConfig");
			Inspector.Asset<ReelAnimationConfiguration>(Folder + "ReelAnimationConfiguration");
			Inspector.Asset<GameColorTheme>(Folder + "GameColorTheme");
			CurrencyTheme(Folder);
			Inspector.Prefab<LevelManager>(Folder + "LevelManager_SlotsLite");
			// the free-spin windows that FreeSpinUI's PrefabsFromFolder puts under it; the star bar sits in a holder
			foreach (Type window in FreeSpinWindows)
				Inspector.Prefab<Transform>("prefabs/FreeSpins/" + window.Name, window == typeof(FreeSpinFlyingStarsPanel) || window == typeof(FreeSpinLockedSymbolsIndicator), w =>
				{
					w.gameObject.AddComponent(window);
					if (window == typeof(FreeSpinStartBar)) Button("SpinEm", w.gameObject, "SPIN'EM", typeof(FreeSpinSpinEmButton));
					SlotsFeatures.FreeSpinWindow(w.gameObject, window);
				});
			Inspector.Prefab<Transform>("prefabs/FreeSpins/FiveStarBar", false, holder => SlotsFeatures.FiveStarBar(Obj("fiveStarsFillBar", holder.gameObject, typeof(FiveStarFillBar))));
			Common();
		}

		static readonly Type[] FreeSpinWindows = {
			typeof(FreeSpinStartBar), typeof(FreeSpinStatusBar), typeof(FreeSpinResults), typeof(BirthdayPartyChoiceSelection),
			typeof(ChooseABonus), typeof(WinMessage), typeof(BonusStarsBar), typeof(AtlantisCityResults), typeof(FreeSpinFlyingStarsPanel),
			typeof(RespinStreakMessage), typeof(FreeSpinLockedSymbolsIndicator), typeof(UIBattleArena)
		};

		// The currency's look; its flat coin is what the win's coin stacks are made of.
		public static void CurrencyTheme(string folder)
		{
			Inspector.Asset<GameCurrencyTheme>(folder + "GameCurrencyTheme", theme =>
				Set(theme, "currencyFlatPrefab", Prefab("coinFlat", typeof(UISprite), typeof(FlyingCoin)).GetComponent<UISprite>()));
		}

		// The popup windows' home (Monolith, kept across scenes) and its windows; the blackjack app shares them.
		public static void Common()
		{
			SlotsProgression.Windows();
			SlotsStore.Windows();
			BlackjackScenes.Windows();
			DebugPanels.Register();
			SlotsSettings.Windows();
			Inspector.Companion(typeof(WinMessage), typeof(UIPanel));
			// the big win's coins are the scene's big-win stacks
			Inspector.Leave(typeof(BigWinEffect), "coinStackManager");
			Inspector.Prefab<Monolith>("prefabs/Monolith", true, m =>
			{
				GameObject popups = Obj("ConnectionlessPopupManager", m.gameObject, typeof(ConnectionlessPopupManager));
				popups.tag = "OtherWindows";
			});
			foreach (Type window in Windows)
				Engine.BuildAsset(() =>
				{
					GameObject go = Obj(window.Name, null, window);
					go.SetActive(false);
					if (WindowSetup.ContainsKey(window)) WindowSetup[window](go);
					Inspector.FillTree(go);
					Engine.RegisterResource("prefabs/MonolithWindows/" + window.Name, go);
					return go;
				});
		}

		// What every scene of the game holds: the UI root and its camera, the window queue, the popups' home.
		public static GameObject Root()
		{
			GameObject root = Obj("UI Root", null, typeof(UIRoot), typeof(Camera), typeof(UICamera));
			GameObject dims = Obj("Dims", root);
			OtherWindowsManager windows = Add<OtherWindowsManager>("OtherWindowsManager", root);
			GameObject full = Obj("backgroundFull", dims, typeof(UIPanel), typeof(TweenAlpha));
			GameObject banner = Obj("backgroundBanner", dims, typeof(UIPanel), typeof(TweenAlpha));
			GameObject stop = Obj("backgroundClickStop", dims, typeof(BoxCollider));
			foreach (GameObject dim in new[] { full, banner, stop }) dim.SetActive(false);
			Set(windows, "backgroundFull", full);
			Set(windows, "backgroundBanner", banner);
			Set(windows, "backgroundClickStop", stop);
			if (Monolith.Instance == null) Debug.LogError("No Monolith prefab");
			return root;
		}

		// The lobby: the machines' carousel, the credits and the level.
		static void BuildLobby()
		{
			GameObject root = Root();
			Object.Instantiate(Resources.Load(Folder + "LevelManager_SlotsLite")).name = "LevelManager";
			Obj("LevelAtlasLoader", root, typeof(LevelAtlasLoader));
			Obj("SlotsSounds", root, typeof(SlotsSounds));
			GameControlUI ui = Add<GameControlUI>("Lobby", root);
			Inspector.Leave(ui, "betPopupList", "linesLabel", "betTotal", "lastWinLabel", "maxBetButton", "powerSpinButton");
			Hud(ui);
			// the level and experience, shown anew at each visit of the lobby
			LobbyExpUpdater exp = Add<LobbyExpUpdater>("LobbyExpUpdater", ui.gameObject);
			exp.PlayerLevel = ui.levelLabel;
			exp.PlayerExperience = ui.expLabel = Label("expLabel", ui.gameObject);
			exp.ExpBar = ui.expSlider = Add<UISlider>("expSlider", ui.gameObject);
			BLLCreator creator = Add<BLLCreator>("BLLCreator", ui.gameObject);
			GameObject hinge = Obj("Hinge", creator.gameObject, typeof(HingeJoint), typeof(TweenRotation));
			creator.carousel = Add<UICarousel>("Machines", hinge);
			creator.carousel.hingeJoint = hinge.GetComponent<HingeJoint>();
			creator.carousel.hingeTween = hinge.GetComponent<TweenRotation>();
			// the hinge turns about the vertical; its arrows step it a tile: clockwise brings the next tile (s1 after s0) to the front
			creator.carousel.hingeJoint.axis = Vector3.up;
			foreach (bool ccw in new[] { false, true })
			{
				UICarouselArrowSpin arrow = Button(ccw ? "ArrowCCW" : "ArrowCW", ui.gameObject, ccw ? "<" : ">", typeof(UICarouselArrowSpin)).GetComponent<UICarouselArrowSpin>();
				arrow.carousel = creator.carousel;
				arrow.hinge = creator.carousel.hingeJoint;
				arrow.isCounterClockWise = ccw;
			}
			// the tiles' carousel parts are wired by BLLCreator
			Inspector.Leave(typeof(UICarouselItemTiltAngle), "carousel", "cam");
			Inspector.Leave(typeof(UICarouselDraggableItem), "carousel");
			Inspector.Leave(typeof(UICarouselItemAdditiveFade), "carousel");
			creator.menuItemPrefab = Engine.BuildAsset(() =>
			{
				ButtonLevelLoader tile = Add<ButtonLevelLoader>("Machine", null, typeof(BoxCollider));
				Inspector.Leave(tile, "levelTexture", "levelMesh", "targetButton");
				// the tile's press reaches the carousel (it snaps to the nearest stop as the finger lifts)
				tile.MCDraggable = tile.gameObject.AddComponent<UICarouselDraggableItem>();
				tile.unlockLevelLabel = Label("UnlockLevel", Obj("LockTag", tile.gameObject));
				tile.lockRoot = tile.unlockLevelLabel.transform.parent;
				tile.levelNeededRoot = tile.lockRoot;
				Inspector.FillTree(tile.gameObject);
				tile.MCAdditiveFade.targets = tile.GetComponentsInChildren<UIWidget>(true);
				SlotsProgression.Tile(tile);
				return tile;
			});
			SlotsProgression.Lobby(root, ui);
			SlotsFeatures.Lobby(root, ui);
			SlotsStore.Lobby(ui.gameObject);
			DebugPanels.Scene(root);
			SlotsSettings.Lobby(root, ui);
			Inspector.FillTree(root);
			HidePopups(ui);
		}

		// A machine: the reels, the spin and bet controls, the credits, the win.
		static void BuildGame()
		{
			GameObject root = Root();
			// the symbols' reference atlas, which the machine's atlas replaces, is an asset that the prefabs share
			Add<LevelAtlasLoader>("LevelAtlasLoader", root).symbolsReferenceAtlas = Engine.BuildAsset(() => Add<UIAtlas>("SymbolsReference", null));
			Obj("SlotsSounds", root, typeof(SlotsSounds));
			Obj("SlotsLiteGame", root, typeof(SlotsLiteGame));
			// the network bonus, as in the lobby: the out-of-credits store's close offers it
			Obj("MoreGamesBonusManager", root, typeof(MoreGamesBonusManager));
			ReelsManager reels = Add<ReelsManager>("ReelsManager", root, typeof(AudioSource));
			Inspector.Leave(reels, "backgroundTilePrefab");
			// the near-hit racer runs round the reel's border
			reels.borderTracerEffect = Add<LineRacer>("borderTracerEffect", reels.gameObject);
			reels.borderTracerEffect.pathPoints = new[] { "TopLeft", "TopRight", "BottomRight", "BottomLeft" }.Select(n => Obj(n, reels.borderTracerEffect.gameObject).transform).ToArray();
			Inspector.Read(Add<LinesManager>("LinesManager", root), Folder + "LinesManager");
			WinBoxes winBoxes = Add<WinBoxes>("WinBoxes", root);
			winBoxes.topSymbolPrefab = Engine.BuildAsset(() =>
			{
				ReelSymbol symbol = Add<ReelSymbol>("TopSymbol", null, typeof(TweenScale));
				// FiveStar's free-spin symbol turns over into its wild
				symbol.sprite = Add<UISprite>("sprite", symbol.gameObject);
				symbol.gameObject.AddComponent<AnimatedSwapReelSymbol>().symbolSprite = symbol.sprite;
				Obj("Particle System", symbol.gameObject, typeof(ParticleSystem));
				Obj("Particle Burst", symbol.gameObject, typeof(ParticleSystem));
				Inspector.FillTree(symbol.gameObject);
				return symbol;
			});
			Set(winBoxes, "winBoxPrefab", Engine.BuildAsset(() =>
			{
				WinBoxHighlighter box = Add<WinBoxHighlighter>("WinBox", null, typeof(UISprite));
				GameObject effect = Obj("BoxEffect", null);
				Obj("Particles", effect, typeof(WinBoxParticleEffect));
				Set(box, "boxEffectPrefab", effect);
				Inspector.FillTree(effect);
				return box;
			}));
			Inspector.Leave(typeof(FlyToTarget), "destinationReachedTarget");
			Set(winBoxes, "flyingStarPrefab", Prefab("FlyingStar", typeof(UISprite), typeof(FlyToTarget), typeof(DeactivateOnDestinationReached)));
			Set(winBoxes, "flyingPowerUpPrefab", Prefab("FlyingPowerUp", typeof(UISprite), typeof(FlyToTarget), typeof(DeactivateOnDestinationReached)));
			Inspector.Leave(Add<FreeSpinUI>("FreeSpinUI", root), "freeSpinStartBar", "freeSpinStatusBar", "freeSpinResults", "flyingStarParent",
				"chooseABonus", "additionalSpinsMessage", "bonusStarsBar", "fiveStarsFillBar", "atlantisCityResults", "birthdayPartyChoice",
				"respinStreakMessage", "respinLockedSymbolsIndicator", "battleArena");
			foreach (string tag in new[] { "PowerUpWinBox", "PowerUpParticleDestination", "CoinDestinationParticle" })
				Tagged(tag, root);

			GameControlUI ui = Add<GameControlUI>("Game", root);
			Hud(ui);
			// the big win shows its count-up over the same coin stacks
			ui.coinStacks = CoinStacks("CoinStacks", ui.gameObject);
			ui.coinStacks.tag = "BigWinCoinStack";
			GameObject spin = Button("Spin", ui.gameObject, null, typeof(UIButton), typeof(SpinButton));
			spin.GetComponent<SpinButton>().spinLabel = Label("Label", spin, "SPIN!");
			GameObject auto = Button("AutoSpin", ui.gameObject, "AUTO", typeof(UICheckbox), typeof(ButtonAutoSpin));
			auto.GetComponent<ButtonAutoSpin>().showWhenOn = Label("On", auto, "STOP AUTO").transform;
			auto.GetComponent<ButtonAutoSpin>().showWhenOff = Label("Off", auto, "AUTO SPIN").transform;
			Button("BetPlus", ui.gameObject, "+", ui.gameObject, "BetPlusButton");
			Button("BetMinus", ui.gameObject, "-", ui.gameObject, "BetMinusButton");
			ui.maxBetButton = Button("MaxBet", ui.gameObject, "MAX BET", ui.gameObject, "OnMaxBetPress").GetComponent<UIButton>();
			// BetPopupList before UIPopupList: a click fills the items before the list opens on them
			GameObject bet = Button("Bet", ui.gameObject, null, typeof(BetPopupList), typeof(UIPopupList));
			ui.betPopupList = bet.GetComponent<BetPopupList>();
			ui.betPopupList.betPopupLabel = bet.GetComponent<UIPopupList>().textLabel = Label("Label", bet);
			ButtonBackToMenu back = Button("Back", ui.gameObject, "LOBBY", typeof(ButtonBackToMenu)).GetComponent<ButtonBackToMenu>();
			back.level = Lobby;
			SlotsFeatures.Game(root, ui);
			SlotsStore.Game(ui);
			DebugPanels.Scene(root);
			SlotsSettings.Game(root, ui);
			Inspector.FillTree(root);
			HidePopups(ui);
		}

		// The mini-game's scene, loaded over the machine; its game is not in the code.
		static void BuildMiniGame()
		{
			SlotsFeatures.MiniGame();
		}

		// A win's coins: they fall in three stacks and fly to the credits (the stacks' coins are the currency's flat coin).
		public static GeneralCoinStackManager CoinStacks(string name, GameObject parent)
		{
			GeneralCoinStackManager coins = Add<GeneralCoinStackManager>(name, parent);
			coins.coinStacks = new[] { 0, 1, 2 }.Select(i => Add<GeneralCoinStack>("Stack" + i, coins.gameObject)).ToArray();
			Inspector.Leave(typeof(GeneralCoinStack), "coinPrefab", "cashOutTarget", "coinCollectedParticle");
			return coins;
		}

		// The HUD's popups and effects that show only when something happens.
		static void HidePopups(GameControlUI ui)
		{
			Hide(ui, "powerUpActivate", "powerupPurchaseSucceededWindow", "freeKeyEarnedWindow", "errorWindow", "doubleUpButton",
				"notCreditsMaxBetPrompt", "bonusSpinCount", "betChangedPanelActivate", "freeSpin2XLabel", "freeSpin3XLabel");
		}

		// The HUD that the lobby and the machines share: the credits and the level.
		static void Hud(GameControlUI ui)
		{
			Credits(ui.gameObject);
			ui.levelLabel = Label("Level", ui.gameObject);
		}

		// The player's credits, ticking up on the label of its tick-up counter.
		public static CurrencyStatView Credits(GameObject parent)
		{
			CurrencyStatView credits = Add<CurrencyStatView>("Credits", parent);
			credits.tag = "PlayerCreditsStatView";
			CurrencyStatView.UISetup ui = new CurrencyStatView.UISetup();
			ui.label = Label("Label", credits.gameObject);
			ui.tickLabel = ui.label.gameObject.AddComponent<TickUpLabel>();
			ui.moreButton = Button("More", credits.gameObject, "+", typeof(UIButton), typeof(ButtonOpenStore)).GetComponent<ButtonOpenStore>();
			ui.moreButton.button = ui.moreButton.GetComponent<UIButton>();
			ui.moreButton.button.tweenTarget = ui.moreButton.gameObject;
			Set(credits, "UI", ui);
			return credits;
		}
	}
}
