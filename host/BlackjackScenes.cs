// The start: the blackjack app's scene ("Blackjack") as its Unity project held it: the app, the table's HUD
// (credits, level and experience, the timed bonus, the rank-up popup, the personal-best board), the daily goals'
// button, the tournaments (their panel, details, HUD, results and history), the chips' and hands' places on the
// table, the debug trigger, and the popup windows that it shares with the slots game. The table's game itself
// (dealing, hands, the tournament's opponents) is not in the code.
using System.Linq;
using EngineLoop;
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class BlackjackScenes
	{
		public const string Table = "Blackjack";
		const string Folder = "game/Blackjack/";

		public static string Register()
		{
			Inspector.Asset<GameColorTheme>(Folder + "GameColorTheme");
			SlotsScenes.CurrencyTheme(Folder);
			SlotsScenes.Common();
			Engine.RegisterScene(Table, BuildTable);
			return Table;
		}

		// The app, kept across scenes, as the first scene holds it, with the features' locks (at the levels that their
		// callers give) and the Friday gift's schedule; the layouts' manager; the store that the slots game shares.
		public static void Boot()
		{
			GameObject app = Obj(BlackjackApp.GAME_OBJECT_NAME, null, typeof(BlackjackApp));
			Add<FeatureLocker>("FeatureLocker", app);
			Inspector.Leave(typeof(FeatureLocker), "featureTimeLine", "featurePopUpPrefab");
			Add<VipRecognitionFriday>("VipRecognitionFriday", app);
			Obj("UISavedLayoutsManager", null, typeof(UISavedLayoutsManager));
			SlotsStore.Boot();
		}

		// What the shared windows' prefabs hold for the blackjack app's parts (Common calls this for both programs; the
		// slots game's tournament shows its results in the same window).
		public static void Windows()
		{
			SlotsScenes.WindowSetup[typeof(DailyGoalsWindow)] = GoalsWindow;
			SlotsScenes.WindowSetup[typeof(TournamentWin)] = w => TournamentResults(w, true);
		}

		static void BuildTable()
		{
			GameObject root = SlotsScenes.Root();
			Blackjack table = Add<Blackjack>("Table", root);
			ResourceManager hud = Add<ResourceManager>("HUD", root);
			Inspector.Read(hud, Folder + "ResourceManager");
			hud.expLevel = Label("Level", hud.gameObject);
			hud.expProgress = Label("Experience", hud.gameObject);
			hud.expBar = Add<UISlider>("ExpBar", hud.gameObject);
			// the coins of a tournament's winnings fly to the credits
			Tagged("CoinDestinationParticle", SlotsScenes.Credits(hud.gameObject).gameObject);
			BonusCollectEffect bonus = Add<BonusCollectEffect>("Bonus", hud.gameObject);
			GameObject collect = Button("Collect", bonus.gameObject, null, bonus.gameObject, "collectBonus");
			bonus.buttonCollider = collect.GetComponent<Collider>();
			bonus.collectButtonLabel = Label("Label", collect);
			bonus.topCollectButtonLabel = Label("Timer", bonus.gameObject);
			bonus.amountLabel = Label("Amount", bonus.gameObject);
			hud.rankUpEffect = RankUp(hud.gameObject);
			// the level-up's slide counts up its reward, which its button collects
			hud.levelUpEffect = Add<LevelupFrictionless>("LevelUp", hud.gameObject);
			hud.levelUpEffect.amountLabel = Label("Amount", hud.levelUpEffect.gameObject);
			Button("Collect", hud.levelUpEffect.gameObject, "Collect", hud.levelUpEffect.gameObject, "RewardAndClose");
			hud.personalBestManager = Add<PersonalBestManager>("PersonalBest", hud.gameObject);
			Set(hud.personalBestManager, "TopScoreLabels", new[] { 1, 2, 3 }.Select(i => Label("Best" + i, hud.personalBestManager.gameObject)).ToArray());
			hud.chipScoreEffect = Obj("ChipScore", hud.gameObject);
			hud.chipScoreLabel = Label("Label", hud.chipScoreEffect);
			UIAtlas atlas = ChipsAtlas();
			hud.chipScoreSprite = Chip("Chip", hud.chipScoreEffect, atlas).GetComponent<SpriteChange>();
			GameObject goals = Button("Goals", hud.gameObject, "Daily Goals", typeof(ConnectionlessPopupButton));
			Set(goals.GetComponent<ConnectionlessPopupButton>(), "windowType", ConnectionlessWindowType.DailyGoals);
			Tournaments(root, table, goals);
			// the first time, the object that instantiates the shared store and keeps it across scenes
			if (Object.FindObjectOfType<StoreRootOnDemand>() == null) Obj("StoreRootOnDemand", null, typeof(StoreRootOnDemand));
			Felt(root, atlas);
			DebugPanels.Blackjack(root);
			Inspector.FillTree(root);
			Hide(hud, "rankUpEffect", "sideBetPanel", "insurancePanel", "sideBetEffectPanel", "insuranceWinEffectPanel", "chipScoreEffect",
				"topUpChipsSlideDown", "levelUpEffect", "clubFrctionless", "InviteGroupPopup");
			Hide(bonus, "loginBonusWindow");
		}

		// The rank-up popup: "+N", counted down by its collect button.
		static RankUpEffect RankUp(GameObject parent)
		{
			RankUpEffect rankUp = Add<RankUpEffect>("RankUp", parent, typeof(TweenScale));
			rankUp.tweenScale = rankUp.GetComponent<TweenScale>();
			rankUp.expLabel = Label("Amount", rankUp.gameObject);
			rankUp.buttonCollider = Button("Collect", rankUp.gameObject, "Collect", rankUp.gameObject, "CountDown").GetComponent<Collider>();
			return rankUp;
		}

		// A chip: its sprite from the chips' atlas.
		static GameObject Chip(string name, GameObject parent, UIAtlas atlas)
		{
			SpriteChange chip = Add<SpriteChange>(name, parent, typeof(UISprite));
			chip.sprite = chip.GetComponent<UISprite>();
			chip.sprite.atlas = atlas;
			return chip.gameObject;
		}

		// the chips' sprites, one for each colour
		static UIAtlas ChipsAtlas()
		{
			return Engine.BuildAsset(() =>
			{
				UIAtlas atlas = Add<UIAtlas>("Chips", null);
				atlas.spriteList = System.Enum.GetValues(typeof(ChipLayout.E_CHIP_COLOR)).Cast<ChipLayout.E_CHIP_COLOR>()
					.Select(c => new UIAtlas.Sprite { name = ChipLayout.getChipSpriteName(c) }).ToList();
				return atlas;
			});
		}

		// The table's felt: the player's chips (and where they come from and go to) and the player's two hands.
		static void Felt(GameObject root, UIAtlas atlas)
		{
			GameObject felt = Obj("Felt", root);
			ChipLayout chipLayout = Add<ChipLayout>("Chips", felt);
			chipLayout.testPrefab = Engine.BuildAsset(() => Chip("Chip", null, atlas));
			chipLayout.chipAmount = Label("Amount", chipLayout.gameObject);
			Set(chipLayout, "newChipPositionOffset", new Vector3(0f, 5f, 0f));
			HandLayout right = Add<HandLayout>("Hand", felt);
			HandLayout left = Add<HandLayout>("SplitHand", felt);
			GameObject card = Prefab("Card", typeof(PlayingCard));
			foreach (HandLayout hand in new[] { right, left })
			{
				hand.testPrefab = card;
				hand.otherHand = hand == right ? left : right;
				hand.sayBox = Obj("SayBox", hand.gameObject);
				hand.winLose = Label("WinLose", hand.sayBox);
				hand.handScore = Label("Score", hand.gameObject);
			}
			left.isMoveableHand = true;
		}

		// The tournaments: the lobby's button opens the panel of tournaments (or duels), which its close button shuts; a
		// plate shows its details, whose play button enters it and close button shuts them; the HUD ranks the player
		// while it runs; the results and the history.
		static void Tournaments(GameObject root, Blackjack table, GameObject goals)
		{
			TournamentManager manager = Add<TournamentManager>("TournamentManager", root);
			GameObject button = Button("Tournaments", root, "Tournaments", manager.gameObject, "OnClick");
			GameObject setup = Obj("TournamentSetup", root);
			TournamentPanel panel = Add<TournamentPanel>("Panel", setup);
			panel.grid = Add<UIGrid>("Tournaments", panel.gameObject);
			panel.duelsGrid = Add<UIGrid>("Duels", panel.gameObject);
			panel.platePrefab = Engine.BuildAsset(() =>
			{
				TournamentPlate plate = Add<TournamentPlate>("Plate", null, typeof(BoxCollider));
				plate.buyInGroup = Obj("BuyIn", plate.gameObject);
				plate.buyInLabel = Label("Amount", plate.buyInGroup);
				plate.totalPrizeLabel = Label("Prize", plate.gameObject);
				plate.totalExpLabel = Label("XP", plate.gameObject);
				plate.tip = Label("Tip", plate.gameObject, "Not enough chips").gameObject;
				// the panel hands each plate its details
				Inspector.Leave(plate, "TD");
				Inspector.FillTree(plate.gameObject);
				return plate.gameObject;
			});
			TournamentDetails details = Add<TournamentDetails>("Details", setup);
			details.blackjack = table;
			details.nameLabel = Label("Name", details.gameObject);
			details.buyinLabel = Label("BuyIn", details.gameObject);
			details.playersLabel = Label("Players", details.gameObject);
			for (int i = 0; i < details.displayCount; i++)
			{
				GameObject prize = Obj("Prize", Obj("Place" + (i + 1), details.gameObject));
				details.creditLabels[i] = Label("Credits", prize);
				details.xpLabels[i] = Label("XP", prize);
			}
			Button("Play", details.gameObject, "Play", details.gameObject, "PlayTournament");
			Close(details.gameObject, "Close");
			details.tournamentPanelUI = panel.gameObject;
			panel.detailWindow = details;
			details.gameObject.SetActive(false);
			manager.duelModebtn = Button("DuelsTab", setup, "Duels", typeof(DuelModeButton)).GetComponent<DuelModeButton>();
			Button("TournamentsTab", setup, "Tournaments", typeof(DuelModeButton)).GetComponent<DuelModeButton>().isDuelButton = false;
			TournamentHistory history = Add<TournamentHistory>("History", setup);
			history.grid = Add<UIGrid>("Grid", history.gameObject);
			history.historyPrefab = Prefab("Entry", typeof(HistoryPlate));
			Close(setup, "Close");
			manager.tournamentSetup = setup;
			setup.SetActive(false);

			TournamentHUD hud = Add<TournamentHUD>("TournamentHUD", root);
			hud.grid = Add<UIGrid>("Players", hud.gameObject);
			hud.holderPrefab = Prefab("Player", typeof(TournamentPlayerHolder));
			hud.handsLabel = Label("Hands", hud.gameObject);
			hud.chipsLabel = Label("Chips", hud.gameObject);
			hud.placeRankLabel = Label("Place", hud.gameObject);
			hud.ordinalLabel = Add<Ordinal>("Ordinal", hud.gameObject);
			hud.ordinalLabel.ordinalLabel = hud.ordinalLabel.gameObject.AddComponent<UILabel>();
			manager.tournamentHUD = hud.gameObject;
			hud.gameObject.SetActive(false);

			manager.tournamentWin = TournamentResults(Obj("TournamentWin", root), false);
			manager.tournamentWin.gameObject.SetActive(false);
			// while a tournament runs, the lobby's buttons and the tournaments' panel make way for its HUD
			manager.otherUI = new[] { button, goals, setup };
			details.tournamentWin = manager.tournamentWin;
		}

		// A tournament's or duel's results: the header, the place (and its ordinal), the winnings and XP, the coins,
		// and the button that takes the winnings and goes back to the tournaments. The duels' window (a popup) has its
		// header localized until the server's answer is awaited.
		static TournamentWin TournamentResults(GameObject w, bool localized)
		{
			TournamentWin win = w.GetComponent<TournamentWin>() ?? w.AddComponent<TournamentWin>();
			win.header = localized ? Add<UILabel>("Header", w, typeof(UILocalize)) : Label("Header", w);
			win.ordinalLabel = Add<Ordinal>("Ordinal", w);
			win.ordinalLabel.ordinalLabel = win.ordinalLabel.gameObject.AddComponent<UILabel>();
			win.placeLabel = Label("Place", w);
			win.winningsLabel = Label("Winnings", w);
			win.expLabel = Label("XP", w);
			win.coinStackManager = SlotsScenes.CoinStacks("Coins", w);
			Button("Collect", w, "Collect", w, "ExitTournament");
			return win;
		}

		// The daily goals' window: a row for each of the day's three goals (its text, or the button of its action,
		// and its check mark), the collect (or continue) button with the reward, and the time left in the day.
		static void GoalsWindow(GameObject w)
		{
			DailyGoalsWindow window = w.GetComponent<DailyGoalsWindow>();
			for (int i = 0; i < 3; i++)
			{
				UIGoal goal = Add<UIGoal>("Goal" + i, w);
				goal.goalIndex = i;
				goal.description = Label("Description", goal.gameObject);
				goal.checkbox = Obj("Done", goal.gameObject);
				goal.goalButton = Button("Action", goal.gameObject, null, goal.gameObject, "goalButtonClick");
				goal.buttonDescription = Label("Label", goal.goalButton);
				goal.background = Add<UISprite>("Background", goal.goalButton);
			}
			GameObject collect = Button("Collect", w, null, w, "collectReward");
			window.collectButton = collect.GetComponent<UIButton>();
			window.collectButtonLabel = Label("Label", collect);
			window.collectButtonLabelAmount = Label("Reward", collect);
			window.timerLabel = Label("Timer", w);
		}
	}
}
