// The start: what the slots game's scenes and prefabs hold for the machines' features: the free-spin windows'
// buttons and picks, the mini-game's scene, the power bar, the double-up table, the full-screen reels with their
// help pages, the high-roller toggle and the tournament's entry.
using System;
using System.Linq;
using EngineLoop;
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class SlotsFeatures
	{
		// The buttons and parts of a free-spin window's prefab (w holds the window's script) beyond what Inspector fills.
		public static void FreeSpinWindow(GameObject w, Type window)
		{
			// the bar goes when the free spins that Spin'em starts start
			if (window == typeof(FreeSpinStartBar))
				w.AddComponent<HideOnSpinStart>().hideType = HideOnSpinStart.HideType.HideByActive;
			else if (window == typeof(FreeSpinStatusBar))
				// the bar's panel, which Casino's streak message fades out
				w.AddComponent<UIPanel>();
			else if (window == typeof(FreeSpinResults))
				w.GetComponent<FreeSpinResults>().continueButton = Button("Continue", w, "CONTINUE", typeof(UIButton)).GetComponent<UIButton>();
			else if (window == typeof(BonusStarsBar))
				// the stars that the free spins' free-spin symbols fly to
				w.GetComponent<BonusStarsBar>().stars = Enumerable.Range(0, 3).Select(i =>
				{
					UISprite star = Add<UISprite>("Star" + i, w);
					star.spriteName = "star";
					return star.gameObject;
				}).ToArray();
			else if (window == typeof(RespinStreakMessage))
				// a burst over each reel after the first, as the streak locks it
				w.GetComponent<RespinStreakMessage>().reelParticles = Enumerable.Range(1, 4).Select(i => Add<ParticleSystem>("Reel" + i, w)).ToArray();
			else if (window == typeof(AtlantisCityResults))
				w.GetComponent<AtlantisCityResults>().continueButton = Button("Continue", w, "CONTINUE", typeof(UIButton)).GetComponent<UIButton>();
			else if (window == typeof(ChooseABonus))
			{
				// the five stars' multiplier, picked from three falling boxes
				w.GetComponent<ChooseABonus>().chooseButtons = Enumerable.Range(1, 3).Select(i =>
				{
					ChooseBonusButton box = Add<ChooseBonusButton>("Box" + i, w);
					box.button = Button("Pick" + i, box.gameObject, "?", typeof(UIButton)).GetComponent<UIButton>();
					box.resultRoot = Obj("Result", box.gameObject).transform;
					box.resultLabel = Label("Mult", box.resultRoot.gameObject);
					return box;
				}).ToArray();
			}
			else if (window == typeof(BirthdayPartyChoiceSelection))
			{
				BirthdayPartyChoiceSelection choice = w.GetComponent<BirthdayPartyChoiceSelection>();
				choice.choiceButtons = new[] { "20 SPINS x1", "10 SPINS x2", "5 SPINS x4" }.Select((c, i) => Button("Choice" + i, w, c)).ToList();
				choice.randomPick = Button("RandomPick", w, "SURPRISE ME", typeof(UIButton)).GetComponent<UIButton>();
			}
			else if (window == typeof(UIBattleArena))
			{
				// each pick's chests lie in a grid in its group; a chest is a button that opens itself
				UIBattleArena arena = w.GetComponent<UIBattleArena>();
				arena.prizeGroup = Obj("Prizes", w);
				arena.oddsGroup = Obj("Odds", w);
				arena.spinGroup = Obj("Spins", w);
				arena.prizeGrid = Add<UICenterableGrid>("PrizeGrid", arena.prizeGroup);
				arena.oddsGrid = Add<UICenterableGrid>("OddsGrid", arena.oddsGroup);
				arena.spinGrid = Add<UICenterableGrid>("SpinGrid", arena.spinGroup);
				arena.arenaChestPrefab = Engine.BuildAsset(() =>
				{
					UIArenaChest chest = Add<UIArenaChest>("Chest", null, typeof(BoxCollider), typeof(UIButtonMessage));
					chest.GetComponent<UIButtonMessage>().functionName = "ButtonClick";
					chest.buttonCollider = chest.GetComponent<BoxCollider>();
					chest.chestSprite = Add<UISprite>("Chest", chest.gameObject);
					chest.chestSprite.spriteName = "chest";
					chest.numberLabel = Label("Number", chest.gameObject);
					return chest.gameObject;
				});
			}
		}

		// The five stars' bar (in its holder): a star for each reel, lit while its reel's star is locked, and its wild.
		public static GameObject FiveStarBar(GameObject bar)
		{
			bar.GetComponent<FiveStarFillBar>().filledStars = Enumerable.Range(0, 5).Select(i =>
			{
				FiveStarFilledSprite star = Add<FiveStarFilledSprite>("Star" + i, bar, typeof(UISprite));
				star.GetComponent<UISprite>().spriteName = "star";
				UISprite wild = Add<UISprite>("Wild", star.gameObject);
				wild.spriteName = "star_wild";
				wild.gameObject.SetActive(false);
				star.wildActivate = wild.transform;
				return star;
			}).ToArray();
			return bar;
		}

		// What a machine's scene holds for its features, beside the controls that SlotsScenes builds.
		public static void Game(GameObject root, GameControlUI ui)
		{
			GameObject game = ui.gameObject;
			// the controls hide (their panels fade out) while features play and in the full-screen view
			ui.hideSpinControlsTweens = new[] { "Spin", "AutoSpin", "BetPlus", "BetMinus", "MaxBet", "Bet" }.Select(c => Hides(game, c, HideSpinControlsTween.ControlsType.SpinControls))
				.Concat(new[] { "Credits", "Level", "Back" }.Select(c => Hides(game, c, HideSpinControlsTween.ControlsType.TopStatusBar))).ToArray();

			// the power bar fills when the credits count up; when full it asks whether to start the power spins
			ui.powerUpSlider = Add<UISlider>("PowerBar", game, typeof(ActivateOnCreditsCountingUp), typeof(HideIfPowerSpinsDisabled));
			ui.powerUpSlider.GetComponent<ActivateOnCreditsCountingUp>().gameObjectToActivate = ui.powerUpSlider.gameObject;
			ui.powerUpChargingLabel = Label("Charging", ui.powerUpSlider.gameObject, "CHARGING");
			ui.powerUpActivate = Add<PowerSpinActivateChoice>("PowerSpinChoice", game);
			Label("Title", ui.powerUpActivate.gameObject, "POWER SPINS READY!");
			Button("Activate", ui.powerUpActivate.gameObject, "ACTIVATE x2", ui.powerUpActivate.gameObject, "OnActivate");
			Button("Later", ui.powerUpActivate.gameObject, "LATER", ui.powerUpActivate.gameObject, "OnLater");
			ui.powerSpinButton = Button("PowerSpin", game, "POWER SPINS", game, "ShowPowerUpActivate").GetComponent<UIButton>();
			ui.powerSpinButton.gameObject.SetActive(false);

			DoubleUp(root, ui);
			FullScreen(root, game);
			ExpandingWilds(root.GetComponentInChildren<ReelsManager>(), root.GetComponentInChildren<LevelAtlasLoader>().symbolsReferenceAtlas);
		}

		// Starburst's expanding wilds: a grow effect for each reel, its panel clipping the reel's wilds (drawn from the
		// symbols' atlas), which rise in it, over its energy background.
		static void ExpandingWilds(ReelsManager reels, UIAtlas symbols)
		{
			Set(reels, "expandingWildHandlerPrefab", Engine.BuildAsset(() =>
			{
				ExpandingWildHandler wilds = Add<ExpandingWildHandler>("ExpandingWilds", null);
				wilds.growEffect = Enumerable.Range(0, 5).Select(reel =>
				{
					FullSymbolGrowEffect grow = Add<FullSymbolGrowEffect>("Grow" + reel, wilds.gameObject, typeof(UIPanel));
					grow.targetPanel = grow.GetComponent<UIPanel>();
					grow.targetTweenPos = Add<TweenPosition>("Wilds", grow.gameObject);
					grow.wildSprites = Enumerable.Range(0, 3).Select(row =>
					{
						UISprite wild = Add<UISprite>("Wild" + row, grow.targetTweenPos.gameObject);
						wild.atlas = symbols;
						return wild;
					}).ToArray();
					grow.energyBG = Add<UISprite>("EnergyBG", grow.gameObject).gameObject;
					grow.gameObject.SetActive(false);
					return grow;
				}).ToArray();
				Inspector.FillTree(wilds.gameObject);
				return wilds;
			}));
		}

		// A control whose panel fades out when the controls of its kind hide.
		static HideSpinControlsTween Hides(GameObject game, string control, HideSpinControlsTween.ControlsType kind)
		{
			GameObject go = game.transform.Find(control).gameObject;
			go.AddComponent<UIPanel>();
			TweenAlpha fade = go.AddComponent<TweenAlpha>();
			fade.from = 0f;
			fade.to = 1f;
			fade.duration = 0.3f;
			fade.enabled = false;
			HideSpinControlsTween hides = go.AddComponent<HideSpinControlsTween>();
			Set(hides, "controlsType", kind);
			return hides;
		}

		// The double-up table: the win at stake with its doubled and quadrupled amounts, the dealt cards, a button for
		// each colour and suit, and collect. The double-up button opens it.
		static void DoubleUp(GameObject root, GameControlUI ui)
		{
			DoubleUpManager table = Add<DoubleUpManager>("DoubleUp", root);
			GameObject t = table.gameObject;
			table.winningLabel = Label("Winnings", t);
			CountUpLabel countUp = table.winningLabel.gameObject.AddComponent<CountUpLabel>();
			Set(countUp, "uiLabel", table.winningLabel);
			Set(countUp, "countUpOnEnable", false);
			table.twoTimesWinningLabel = Label("TwoTimes", t);
			table.fourTimesWinningLabel = Label("FourTimes", t);
			table.showLost = Label("Lost", t, "YOU LOST").gameObject;
			table.showWin = Label("Won", t, "YOU WON").gameObject;
			table.winGlow = Obj("Glow", t, typeof(UISprite), typeof(TweenAlpha));
			table.cardParent = Obj("Cards", t);
			foreach (string choice in new[] { "Red", "Black", "Spade", "Heart", "Club", "Diamond" })
				Button(choice, t, choice.ToUpper(), t, "choose" + choice);
			Button("Collect", t, "COLLECT", t, "takeWinnings");
			table.cardPrefab = Engine.BuildAsset(() =>
			{
				// a drawn card is dealt face down (its perspective view) and turns over when the deal's animation ends;
				// the cards laid out at the start show their suits at once
				DoubleUpCard card = Add<DoubleUpCard>("Card", null);
				card.perspectiveCard = Obj("Perspective", card.gameObject);
				card.cardFront = Add<UISprite>("Front", card.perspectiveCard);
				AnimationEventAt deal = card.perspectiveCard.AddComponent<AnimationEventAt>();
				deal.time = 0.5f;
				deal.function = "PlayFlipAnimation";
				card.tiltedCard = Obj("Tilted", card.gameObject);
				card.tiltedCard.SetActive(false);
				card.cardBG = Add<UISprite>("Back", card.tiltedCard);
				card.suits = new[] { Add<UISprite>("Suit", card.tiltedCard) };
				card.anim = card.gameObject.AddComponent<Animation>();
				card.anim.clip = new AnimationClip { name = "flip", length = 0.5f };
				Inspector.FillTree(card.gameObject);
				return card.gameObject;
			});
			t.SetActive(false);
			ui.doubleUpButton = Button("DoubleUpButton", ui.gameObject, "DOUBLE UP", typeof(UIButtonActivate));
			ui.doubleUpButton.GetComponent<UIButtonActivate>().target = t;
		}

		// The full-screen view: the help button shrinks the reels, hides the controls and shows the help pages (the
		// machine's paytable and its lines); pressed again, it brings all back.
		static void FullScreen(GameObject root, GameObject game)
		{
			FullScreenManager full = Add<FullScreenManager>("FullScreen", root);
			GameObject help = Obj("Help", full.gameObject, typeof(FullScreenHelpUIRoot));
			full.fullScreenHelpRoot = help.transform;
			full.fullScreenHelpControls = Obj("HelpControls", full.gameObject).transform;
			Obj("Viewport", help, typeof(UIViewport));
			Tagged("ViewportTopLeft", help);
			Tagged("ViewportBottomRight", help);
			PaytableFactory paytable = Add<PaytableFactory>("Paytable", help);
			paytable.prefab = Engine.BuildAsset(() =>
			{
				PaytableSpriteCluster row = Add<PaytableSpriteCluster>("Row", null);
				row.reelSymbol = Add<ReelSymbol>("Symbol", row.gameObject);
				row.count = Label("Count", row.gameObject);
				row.prize = Label("Prize", row.gameObject);
				Inspector.FillTree(row.gameObject);
				return row;
			});
			LineHelpFactory lines = Add<LineHelpFactory>("Lines", help);
			lines.lineBlockPrefab = Engine.BuildAsset(() =>
			{
				// a line's block: a square for each reel and row, lit where the line runs
				LineHelpBlock block = Add<LineHelpBlock>("Line", null);
				for (int reel = 0; reel < 6; reel++)
					for (int row = 0; row < 5; row++)
						Add<UISprite>("square" + reel + row, block.gameObject).spriteName = "square";
				foreach (Transform square in block.transform)
					square.gameObject.SetActive(false);
				return block;
			});
			help.SetActive(false);
			Button("Help", game, "?", typeof(UIButton), typeof(ButtonFullScreenHelpToggle));
		}

		// The lobby's high-roller toggle and what it shows (the top bet's price, or the high-roller room's sign and
		// "NO LIMIT"), and the tournament's entry.
		public static void Lobby(GameObject root, GameControlUI ui)
		{
			// the lobby's machines turn on the carousel that BLLCreator fills, not on a MenuCarousel
			Inspector.Leave(Add<HighRollerManager>("HighRollerManager", root), "menuCarousel");
			Button("HighRoller", ui.gameObject, "HIGH ROLLER", typeof(ButtonToggleHighRoller));
			foreach (bool highRoller in new[] { true, false })
			{
				ActivateBasedOnHighRoller sign = Add<ActivateBasedOnHighRoller>(highRoller ? "HighRollerSign" : "Sign", ui.gameObject);
				sign.state = highRoller;
				sign.target = Obj("Shown", sign.gameObject);
				if (highRoller) Label("Room", sign.target, "HIGH ROLLER ROOM");
				Add<GamePriceLabel>("TopBet", sign.target, typeof(UILabel));
			}
			// the tournament on the first machine: its buy-in and its spins
			TournamentEntry tournament = Button("Tournament", ui.gameObject, "TOURNAMENT", typeof(TournamentEntry)).GetComponent<TournamentEntry>();
			tournament.levelName = "ReelsOne";
			tournament.buyIn = 100;
			tournament.spins = 10;
			Label("BuyIn", tournament.gameObject, "100");
		}

		// The mini-game's scene, loaded over the machine.
		public static void MiniGame()
		{
			StairwayMiniGame stairway = Add<StairwayMiniGame>("Stairway", null, typeof(UIPanel));
			GameObject s = stairway.gameObject;
			stairway.stepLabel = Label("Step", s);
			stairway.totalLabel = Label("Total", s);
			stairway.doors = Enumerable.Range(1, 4).Select(i => Button("Door" + i, s, "?", s, "Open").GetComponentInChildren<UILabel>()).ToArray();
			stairway.resultLabel = Label("Result", s);
		}
	}

	// What an animation clip's event does: when its object has been shown for the clip's time, the event's function
	// is sent to the scripts above it.
	public class AnimationEventAt : MonoBehaviour
	{
		public float time;
		public string function;

		void OnEnable()
		{
			StartCoroutine(Fire());
		}

		System.Collections.IEnumerator Fire()
		{
			yield return new WaitForSeconds(time);
			SendMessageUpwards(function, SendMessageOptions.DontRequireReceiver);
		}
	}
}
