using System;
using System.Linq;
using EngineLoop;
using Host;
using Xunit;
using static Machines;

// Playing a machine in the tests: getting in, waiting for it, spinning it out, fixing its reels.
public static class Machines
{
	// The tile of a machine in the lobby's carousel (BLLCreator names them s0, s1… in the catalogue's order).
	public static string Tile(string machine)
	{
		return "s" + Array.FindIndex(LevelManager.Instance.levels, l => l.levelName == machine);
	}

	// Into a machine: its lobby tile turned into sight with the carousel's arrows and tapped; a machine above the
	// player's level as a tile's click does it.
	public static Session Enter(Play play, string machine)
	{
		Session s = play.Session;
		if (Array.Find(LevelManager.Instance.levels, l => l.levelName == machine).unlockLevel > App.Player.level)
		{
			LevelManager.Instance.SetCurrentLevel(machine);
			LevelManager.Instance.StartTransitionToLevel();
		}
		else
		{
			Turn(s, Tile(machine));
			Assert.True(s.Click(Tile(machine)));
		}
		s.Wait(2f);
		return s;
	}

	// Turns the lobby's carousel with its arrows, the shorter way round, until the tile shows.
	public static void Turn(Session s, string tile)
	{
		int count = LevelManager.Instance.levels.Length;
		string arrow = int.Parse(tile.Substring(1)) > count / 2 ? "ArrowCCW" : "ArrowCW";
		for (int step = 0; step < count && s.Find(tile) == null; step++)
		{
			s.Click(arrow);
			s.Wait(1f);
		}
	}

	// Plays on in steps of game time until done, at most seconds.
	public static bool Until(Session s, Func<bool> done, float seconds = 30f)
	{
		for (float t = 0f; !done(); t += 0.25f)
		{
			if (t > seconds) return false;
			s.Wait(0.25f);
		}
		return true;
	}

	// The lowest bet, chosen with the bet-down button (fewer credits spent, so no level-up window comes in between).
	public static void LowestBet(Session s)
	{
		for (int bets = SlotsLiteConstants.getBetCount(); bets > 0 && SlotsEngine.Instance.betLevelSelection > SlotsLiteConstants.getBet(0); bets--)
			s.Click("BetMinus");
		Assert.Equal(SlotsLiteConstants.getBet(0), SlotsEngine.Instance.betLevelSelection);
	}

	// The reels have stopped and the spin is settled.
	public static bool Stopped()
	{
		return SlotsEngine.Instance.IsIdle() && ReelsManager.Instance.GetSpinState() == ReelsManager.SpinState.Idle;
	}

	// The machine waits for the next paid spin: no spin, feature or window under way.
	public static bool Idle(Session s)
	{
		return Stopped() && SlotsEngine.Instance.machine.NextToken() == SlotMachine.SpinType.NONE && !SlotsLiteGame.playing_miniGame && s.Windows().Count == 0;
	}

	// One spin, and whatever it starts played out as a player would (Spin'em, the stairway's first door, continue);
	// look is called at each step.
	public static void SpinOut(Session s, Action look = null)
	{
		s.Click("Spin");
		Assert.True(Until(s, () =>
		{
			look?.Invoke();
			foreach (string button in new[] { "SpinEm", "Door1", "Continue" })
				if (s.Find(button) != null) s.Click(button);
			return Idle(s);
		}, 120f));
	}

	// The next spin lands the given symbols on the first line, as the debug panel's fixed results do.
	public static void Fix(params string[] symbols)
	{
		SlotsEngine.Instance.debugFixedResults = symbols;
		SlotsEngine.Instance.debugForceFixed = true;
	}
}

// The machines' features, played from the start as a player would. Luck is replaced by the game's
// own debug means: forced free spins or mini-game, fixed reels, a forced power charge, the double-up cheat.
[Collection("Jobs")]
public class MachineFeatureJobs
{
	static string Credits(decimal amount)
	{
		return amount.ToString("#,##0");
	}

	static void NoException()
	{
		string ex = string.Join("\n----\n", Engine.Errors.Where(l => l.StartsWith("Exception")));
		Assert.True(ex.Length == 0, ex);
	}

	[Fact]
	public void FreeSpinSymbolsOpenTheFreeSpinsWhichPlayDownAndPayTheirTotal()
	{
		using (Play play = new Play("slots"))
		{
			Session s = Enter(play, "ReelsOne");
			SlotMachine machine = SlotsEngine.Instance.machine;
			// a second round in the same session is paid and continued as the first
			for (int round = 0; round < 2; round++)
			{
				SlotsEngine.Instance.debugForceFreespin = true;
				s.Click("Spin");
				SlotsEngine.Instance.debugForceFreespin = false;
				Assert.True(Until(s, () => s.Find("SpinEm") != null));
				Assert.Equal("You earned 10 bonus spins!", s.Text("spinsStartLabel"));
				decimal before = App.Player.credits;
				s.Wait(0.5f);
				// a free-spin symbol in a free spin flies to the bonus stars' bar
				Fix(SlotMachine.SYMBOL_FREESPIN, "01", "02", "03", "04");
				s.Click("SpinEm");
				Assert.Null(s.Find("SpinEm"));
				s.Wait(1f);
				SlotsEngine.Instance.debugForceFixed = false;
				Assert.Equal("9", s.Text("spinsRemainingLabel"));
				Assert.True(Until(s, () => s.Find("FreeSpinResults") != null, 120f));
				Assert.Equal("You won " + Credits(machine.totalFreespinPayout) + " credits!", s.Text("spinsResultsLabel"));
				Assert.Equal(before + machine.totalFreespinPayout, App.Player.credits);
				Assert.True(s.Click("Continue"));
				s.Wait(3f);
				Assert.Equal(Credits(App.Player.credits), s.Text("Game/Credits"));
				Assert.Equal("SPIN!", s.Text("Spin"));
			}
			NoException();
		}
	}

	[Fact]
	public void FiveStarsLightTheStarBarAndTheirFreeSpinsEndInAMultiplierPick()
	{
		using (Play play = new Play("slots"))
		{
			Session s = Enter(play, "FiveStar");
			FiveStarSlotMachine machine = (FiveStarSlotMachine)SlotsEngine.Instance.machine;
			LowestBet(s);
			// the stars lock reel by reel over the spins until all five are lit
			SlotsEngine.Instance.debugForceFreespin = true;
			Assert.True(Until(s, () =>
			{
				if (Idle(s)) s.Click("Spin");
				return s.Find("SpinEm") != null;
			}, 60f));
			SlotsEngine.Instance.debugForceFreespin = false;
			Assert.Equal("You earned 5 bonus spins!", s.Text("spinsStartLabel"));
			Assert.All(Enumerable.Range(0, 5), i => Assert.NotNull(s.Find("fiveStarsFillBar/Star" + i)));
			decimal before = App.Player.credits;
			s.Wait(0.5f);
			s.Click("SpinEm");
			Assert.True(Until(s, () => s.Find("Pick2") != null, 60f));
			Assert.Equal(Credits(machine.totalFreespinPayout) + " x", s.Text("ChooseABonus/winAmount"));
			s.Click("Pick2");
			s.Wait(1f);
			Assert.Equal(machine.freespinTotalMult.ToString(), s.Text("Box2/Result/Mult"));
			Assert.True(Until(s, () => s.Find("FreeSpinResults") != null));
			decimal total = machine.totalFreespinPayout * machine.freespinTotalMult;
			Assert.Equal("You won " + Credits(total) + " credits!", s.Text("spinsResultsLabel"));
			Assert.Equal(before + total, App.Player.credits);
			NoException();
		}
	}

	// Starburst's wild on a middle reel grows over its reel, which stays wild for a respin; Casino's win locks its last
	// reel as wild for a respin, with the streak's message. Either plays out to the next paid spin.
	[Theory]
	[InlineData("Starburst", 1, "Grow1", "01", "wi", "02", "03", "04")]
	[InlineData("Casino", 4, "RespinStreakMessage", "08", "08", "08", "08", "01")]
	public void AWildOrAWinLocksAReelForARespin(string name, int reel, string shown, params string[] symbols)
	{
		using (Play play = new Play("slots"))
		{
			Session s = Enter(play, name);
			LowestBet(s);
			Fix(symbols);
			s.Click("Spin");
			SlotsEngine.Instance.debugForceFixed = false;
			Assert.True(Until(s, () => SlotsEngine.Instance.machine.reelsLocked[reel] && s.Find(shown) != null));
			Assert.True(Until(s, () => Idle(s), 120f));
			NoException();
		}
	}

	// The pick before the free spins (or, on Chicken, the eggs' bonus): the chosen chest shows the machine's prize,
	// the others are opened after it, and the prize is paid; Knight and Pyramid go on to pick a multiplier (and
	// Pyramid its spins), and Atlantis ends its free spins with its bonus results.
	[Theory]
	[InlineData("Knight")]
	[InlineData("Pyramid")]
	[InlineData("AtlantisCity")]
	[InlineData("Chicken")]
	public void TheBattleArenasChosenChestShowsAndPaysTheMachinesPrize(string name)
	{
		using (Play play = new Play("slots"))
		{
			Session s = Enter(play, name);
			LowestBet(s);
			SlotMachine machine = SlotsEngine.Instance.machine;
			if (name == "Chicken") Fix("sp", "sp", "sp", "01", "02");
			else SlotsEngine.Instance.debugForceFreespin = true;
			s.Click("Spin");
			SlotsEngine.Instance.debugForceFreespin = SlotsEngine.Instance.debugForceFixed = false;
			decimal credits = App.Player.credits;
			Assert.True(Until(s, () => s.Find("PrizeGrid/Chest(Clone)/Chest") != null));
			s.Click("PrizeGrid/Chest(Clone)");
			decimal prize = machine.minigameCreditValue;
			Assert.Equal(Credits(prize), s.Text("PrizeGrid/Chest(Clone)/Number"));
			s.Wait(1.2f);
			Assert.All(s.Find("PrizeGrid").GetComponentsInChildren<UIArenaChest>(), c => Assert.True(c.numberLabel.gameObject.activeSelf));
			foreach (string pick in new[] { "SpinGrid", "OddsGrid" })
				if (Until(s, () => s.Find(pick + "/Chest(Clone)/Chest") != null || s.Find("SpinEm") != null || Idle(s), 10f) && s.Find(pick + "/Chest(Clone)/Chest") != null)
					s.Click(pick + "/Chest(Clone)");
			Assert.True(Until(s, () => s.Find("SpinEm") != null || Idle(s)));
			Assert.Equal(prize, machine.minigameCreditValue);
			Assert.True(machine.finalCreditPayout >= prize);
			Assert.Equal(credits + machine.finalCreditPayout, App.Player.credits);
			if (name == "Chicken")
				return;
			s.Wait(0.5f);
			s.Click("SpinEm");
			if (name == "AtlantisCity")
			{
				AtlantisSlotMachine atlantis = (AtlantisSlotMachine)machine;
				Assert.True(Until(s, () => s.Find("AtlantisCityResults") != null, 120f));
				Assert.Equal(atlantis.totalFreespinBonusSymbols.ToString(), s.Text("atlantasTotalBonusCount"));
				Assert.Equal(Credits(atlantis.finalFreespinExtraBonus), s.Text("atlantasTotalBonusValue"));
				s.Click("Continue");
			}
			Assert.True(Until(s, () => s.Find("FreeSpinResults") != null, 120f));
		}
	}

	[Fact]
	public void BirthdaysRandomPickChoosesOneOfTheFeatureSets()
	{
		using (Play play = new Play("slots"))
		{
			Session s = Enter(play, "BirthdayParty");
			LowestBet(s);
			SlotsEngine.Instance.debugForceFreespin = true;
			s.Click("Spin");
			SlotsEngine.Instance.debugForceFreespin = false;
			Assert.True(Until(s, () => s.Find("RandomPick") != null));
			Assert.Equal("5 SPINS x4", s.Text("Choice2"));
			s.Click("RandomPick");
			Assert.True(Until(s, () => s.Find("SpinEm") != null));
			int spins = SlotsEngine.Instance.machine.GetTokenCount(SlotMachine.SpinType.FREESPIN);
			Assert.Contains(spins, new[] { 20, 10, 5 });
			Assert.Equal("You earned " + spins + " bonus spins!", s.Text("spinsStartLabel"));
		}
	}

	[Fact]
	public void ABigWinCountsUpInItsWindowThenClosesWhileAZeroWinShowsNothing()
	{
		using (Play play = new Play("slots"))
		{
			Session s = Enter(play, "ReelsOne");
			SlotMachine machine = SlotsEngine.Instance.machine;
			Fix("08", "08", "08", "08", "08");
			s.Click("Spin");
			SlotsEngine.Instance.debugForceFixed = false;
			Assert.True(Until(s, () => s.Windows().Contains("BigWinEffect")));
			Assert.True(machine.bigWin);
			string win = Credits(machine.finalCreditPayout);
			s.Wait(1f);
			Assert.NotEqual(win, s.Text("BigWinEffect/coinLabel"));
			Assert.True(Until(s, () => s.Text("BigWinEffect/coinLabel") == win, 10f));
			Assert.True(Until(s, () => !s.Windows().Contains("BigWinEffect"), 10f));
			Assert.True(Until(s, () => s.Text("Game/Credits") == Credits(App.Player.credits), 10f));

			bool shown;
			int spins = 0;
			do
			{
				shown = false;
				SpinOut(s, () => shown |= s.Windows().Contains("BigWinEffect"));
			}
			while (machine.finalCreditPayout > 0 && ++spins < 40);
			Assert.Equal(0m, machine.finalCreditPayout);
			Assert.False(shown);
		}
	}

	// The level-up's later windows closed as a player would.
	static bool CloseLevelUp(Session s)
	{
		foreach (string button in new[] { "Later", "FeaturePopUp(Clone)/Message/OK" })
			if (s.Find(button) != null) s.Click(button);
		return true;
	}

	[Fact]
	public void MiniGameSymbolsStartTheStairwayWhoseClimbIsPaid()
	{
		using (Play play = new Play("slots"))
		{
			Session s = Enter(play, "ReelsOne");
			SlotMachine machine = SlotsEngine.Instance.machine;
			// the second time the spin levels up: the stairway's window waits behind the level-up's, and so does the spin
			for (int round = 0; round < 2; round++)
			{
				if (round == 1) App.Player.experience = Economy.xpNeeded - 0.01m;
				SlotsEngine.Instance.debugForceMinigame = true;
				s.Click("Spin");
				SlotsEngine.Instance.debugForceMinigame = false;
				decimal before = App.Player.credits;
				if (round == 1)
				{
					Assert.True(Until(s, () => s.Windows().Contains("ChooseBonusReward")));
					before += decimal.Parse(s.Text("ChooseBonusReward/Reward"));
					s.Wait(5f);
					s.Click("ChooseBonusReward/Collect");
				}
				Assert.True(Until(s, () => CloseLevelUp(s) && s.Text("Stairway/Step") == "STEP 1"));
				Assert.Equal(round + 1, App.Player.level);
				Assert.Contains("WaitForMiniGameComplete", s.Windows());
				for (int step = 0; step < 6 && string.IsNullOrEmpty(s.Text("Stairway/Result")); step++)
				{
					s.Click("Door1");
					s.Wait(1.5f);
				}
				decimal prize = machine.minigameCreditValue;
				Assert.True(prize > 0);
				Assert.Equal("You won " + Credits(prize) + " credits!", s.Text("Stairway/Result"));
				Assert.True(Until(s, () => CloseLevelUp(s) && s.Find("Stairway") == null && Idle(s)));
				Assert.True(machine.finalCreditPayout >= prize);
				Assert.Equal(before + machine.finalCreditPayout, App.Player.credits);
				Assert.True(Until(s, () => s.Text("Game/Credits") == Credits(App.Player.credits), 10f));
			}
		}
	}

	[Fact]
	public void MaxLineSpinsChargeThePowerBarWhosePowerSpinsPayDoubleAndDrainIt()
	{
		using (Play play = new Play("slots"))
		{
			Session s = Enter(play, "ReelsOne");
			SlotsEngine engine = SlotsEngine.Instance;
			LowestBet(s);
			engine.powerUpChargeChance = 1f;
			for (int spin = 0; spin < 30 && s.Find("PowerSpinChoice") == null; spin++)
				SpinOut(s);
			engine.powerUpChargeChance = 0.2222f;
			Assert.Equal(100, engine.power_up_charge);
			Assert.Equal(SlotsLiteConstants.getBet(0), engine.betLevelSelection);
			Assert.Equal(1f, GameControlUI.Instance.powerUpSlider.sliderValue);
			Assert.Equal("POWER SPINS READY!", s.Text("PowerSpinChoice/Title"));
			bool stopped = false;
			play.Session.Find("Game").AddComponent<PowerStopped>().stopped = () => stopped = true;
			s.Click("Activate");
			Assert.True(engine.power_up_active);
			Assert.Null(s.Find("PowerSpinChoice"));
			for (int charge = 90; charge >= 0; charge -= 10)
			{
				SpinOut(s);
				Assert.Equal(charge, engine.power_up_charge);
				if (engine.machine.spinType == SlotMachine.SpinType.NORMAL)
					Assert.Equal(2m, engine.machine.creditWinningsMult);
			}
			Assert.False(engine.power_up_active);
			Assert.True(stopped);
		}
	}

	// Tells when the power spins stop (the bar's end posts OnPowerUpStopped).
	public class PowerStopped : UnityEngine.MonoBehaviour
	{
		public Action stopped;

		void Start()
		{
			NotificationCenter.DefaultCenter.AddObserver(this, "OnPowerUpStopped");
		}

		void OnPowerUpStopped(Notification notification)
		{
			stopped();
		}
	}

	// A win on ReelsOne's fixed reels, taken to the double-up; credits are the player's before it.
	static Session DoubleUpAWin(Play play, out decimal win, out decimal credits)
	{
		Session s = Enter(play, "ReelsOne");
		Fix("03", "03", "03", "01", "02");
		s.Click("Spin");
		SlotsEngine.Instance.debugForceFixed = false;
		Assert.True(Until(s, () => Idle(s)));
		win = SlotsEngine.Instance.machine.finalCreditPayout;
		credits = App.Player.credits;
		Assert.True(win > 0);
		s.Click("DoubleUpButton");
		s.Wait(1f);
		return s;
	}

	[Fact]
	public void DoubleUpOffersTheWinAndTheExactSuitQuadruplesWhatCollectAdds()
	{
		using (Play play = new Play("slots"))
		{
			decimal win, credits;
			Session s = DoubleUpAWin(play, out win, out credits);
			Assert.Equal(credits - win, App.Player.credits);
			Assert.Equal(Credits(win), s.Text("DoubleUp/Winnings"));
			Assert.Equal(Credits(win * 2), s.Text("DoubleUp/TwoTimes"));
			Assert.Equal(Credits(win * 4), s.Text("DoubleUp/FourTimes"));
			Assert.DoesNotContain("Game/Spin/Label", s.Show());

			// the debug panel's double-up cheat draws the card that the player names
			SlotsLiteGame.DubZilch.cheat = true;
			s.Click("Spade");
			SlotsLiteGame.DubZilch.cheat = false;
			Assert.True(Until(s, () => s.Text("DoubleUp/Winnings") == Credits(win * 4), 5f));
			string[] cards = s.Show().Split('\n').Where(l => l.Contains("Cards/Card(Clone)/Tilted/Suit")).ToArray();
			Assert.EndsWith("[doubleUp_card_spade]", cards.Last());
			s.Click("Collect");
			s.Wait(2f);
			Assert.Equal(credits - win + win * 4, App.Player.credits);
			Assert.Null(s.Find("DoubleUp"));
			Assert.Equal(Credits(win * 4), s.Text("lastWinLabel"));
		}
	}

	[Fact]
	public void DoubleUpPaysItsFifthWinOnce()
	{
		using (Play play = new Play("slots"))
		{
			decimal win, credits;
			Session s = DoubleUpAWin(play, out win, out credits);
			SlotsLiteGame.DubZilch.cheat = true;
			for (int bet = 1; bet <= 5; bet++)
			{
				s.Click("Spade");
				decimal winnings = win * (decimal)Math.Pow(4, bet);
				Assert.True(Until(s, () => s.Text("DoubleUp/Winnings") == Credits(winnings), 5f));
			}
			SlotsLiteGame.DubZilch.cheat = false;

			// the fifth win is paid as it shows; Collect before the window closes adds nothing more
			s.Click("Collect");
			s.Wait(5f);
			Assert.Equal(credits - win + win * 1024, App.Player.credits);
			Assert.Null(s.Find("DoubleUp"));
		}
	}

	[Fact]
	public void AnInterruptedPaidSpinIsPlayedAtTheNextStartWithoutASecondCharge()
	{
		string folder = Play.NewFolder();
		decimal paid;
		using (Play play = new Play("slots", folder))
		{
			Session s = Enter(play, "ReelsOne");
			s.Click("Spin");
			paid = App.Player.credits;
			Assert.Equal(1000 - SlotsEngine.Instance.machine.currentPlayPrice, paid);
		}
		using (Play play = new Play("slots", folder))
		{
			Assert.Equal(paid, App.Player.credits);
			Session s = Enter(play, "ReelsOne");
			Assert.True(Until(s, () => Idle(s)));
			Assert.Equal(1, App.Player.LifetimePlays);
			Assert.Equal(paid + SlotsEngine.Instance.machine.finalCreditPayout, App.Player.credits);
			Assert.True(Until(s, () => s.Text("Game/Credits") == Credits(App.Player.credits), 10f));
		}
		Play.Delete(folder);
	}

	[Fact]
	public void TheBackButtonReturnsToTheLobbyWithAutospinCancelled()
	{
		using (Play play = new Play("slots"))
		{
			Session s = Enter(play, "ReelsOne");
			LowestBet(s);
			s.Click("AutoSpin");
			s.Wait(3f);
			Assert.Equal("STOP AUTO", s.Text("AutoSpin/On"));
			s.Click("Back");
			s.Wait(4f);
			Assert.Contains("scene: MainMenu", s.Show());
			Assert.False(SlotsEngine.Instance.HasState(SlotsEngine.State.AUTOSPIN));
			int plays = App.Player.LifetimePlays;
			s.Wait(8f);
			Assert.Equal(plays, App.Player.LifetimePlays);
			Assert.Equal(Credits(App.Player.credits), s.Text("Lobby/Credits"));
		}
	}

	[Fact]
	public void TheHelpButtonShowsTheFullScreenReelsWithPaytableAndLinesThenBringsTheControlsBack()
	{
		using (Play play = new Play("slots"))
		{
			Session s = Enter(play, "ReelsOne");
			SlotMachine machine = SlotsEngine.Instance.machine;
			Assert.Contains("Game/Spin/Label: SPIN!", s.Show());
			s.Click("Help");
			s.Wait(1f);
			string screen = s.Show();
			Assert.DoesNotContain("Game/Spin/Label", screen);
			Assert.DoesNotContain("Game/Credits/Label", screen);
			for (int i = 0; i < machine.lineSymbols.Count; i++)
			{
				string symbol = machine.lineSymbols[i];
				int[] pays = machine.payoutData[symbol];
				int[] paying = Enumerable.Range(0, pays.Length).Reverse().Where(n => pays[n] > 0).ToArray();
				Assert.Contains("Paytable/" + (i + 1) + "/Symbol/sprite: [" + symbol + "]", screen);
				Assert.Equal(string.Join("\n", paying.Select(n => n + 2)), s.Text("Paytable/" + (i + 1) + "/Count"));
				Assert.Equal(string.Join("\n", paying.Select(n => pays[n])), s.Text("Paytable/" + (i + 1) + "/Prize"));
			}
			UnityEngine.Transform lines = s.Find("Help/Lines").transform;
			Assert.Equal(machine.numberOfLines, lines.childCount);
			for (int line = 0; line < machine.numberOfLines; line++)
				for (int reel = 0; reel < machine.numberOfReels; reel++)
					Assert.True(lines.GetChild(line).Find("square" + reel + machine.lineStrings[line][reel]).gameObject.activeSelf);
			s.Click("Help");
			s.Wait(1f);
			screen = s.Show();
			Assert.Contains("Game/Spin/Label: SPIN!", screen);
			Assert.Contains("Game/Credits/Label", screen);
			Assert.DoesNotContain("Paytable", screen);
		}
	}

	[Fact]
	public void TheHighRollerToggleShowsItsRoomAndPricesTheMachinesAsHighRollerUntilToggledBack()
	{
		using (Play play = new Play("slots"))
		{
			Session s = play.Session;
			string topBet = s.Text("Sign/Shown/TopBet");
			Assert.NotEqual("NO LIMIT", topBet);
			s.Click("HighRoller");
			s.Wait(1f);
			Assert.Equal("HIGH ROLLER ROOM", s.Text("HighRollerSign/Shown/Room"));
			Assert.Equal("NO LIMIT", s.Text("HighRollerSign/Shown/TopBet"));
			Assert.Null(s.Find("Sign/Shown"));
			Enter(play, "ReelsOne");
			Assert.Equal(100, SlotsEngine.Instance.machinePrice);
			s.Click("Back");
			s.Wait(4f);
			s.Click("HighRoller");
			s.Wait(1f);
			Assert.False(HighRollerManager.isEnabled);
			Assert.Null(s.Find("HighRollerSign/Shown"));
			Assert.Equal(topBet, s.Text("Sign/Shown/TopBet"));
			Enter(play, "ReelsOne");
			Assert.Equal(1, SlotsEngine.Instance.machinePrice);
		}
	}

	[Fact]
	public void ATournamentTakesItsBuyInPlaysItsSpinsAgainstTheOpponentsAndPaysByPlace()
	{
		using (Play play = new Play("slots"))
		{
			Session s = play.Session;
			decimal credits = App.Player.credits;
			s.Click("Tournament");
			s.Wait(3f);
			decimal buyIn = SlotsLiteGame.tournamentBuyin;
			Assert.Equal(credits - buyIn, App.Player.credits);
			Assert.Contains("scene: SlotsGame", s.Show());
			Assert.True(SlotsLiteGame.tournamentMode);
			for (int spin = 0; spin < 10; spin++)
			{
				Assert.Empty(s.Windows());
				s.Click("Spin");
				Assert.True(Until(s, () => Stopped() || s.Windows().Count > 0));
			}
			Assert.Equal(credits - buyIn, App.Player.credits);
			Assert.True(Until(s, () => s.Windows().Contains("TournamentWin")));
			int place = int.Parse(s.Text("TournamentWin/Place"));
			Assert.InRange(place, 1, SlotsLiteGame.tournamentTotalPlayers);
			decimal prize = SlotsLiteGame.getTournamentPayout(place - 1);
			Assert.Equal(Credits(prize), s.Text("TournamentWin/Winnings"));
			Assert.Equal(SlotsLiteGame.getTournamentExp(place - 1).ToString(), s.Text("TournamentWin/XP"));
			s.Click("TournamentWin/Collect");
			s.Wait(3f);
			Assert.Equal(credits - buyIn + prize, App.Player.credits);
			Assert.Empty(s.Windows());
			s.Click("Back");
			s.Wait(4f);
			Assert.False(SlotsLiteGame.tournamentMode);
		}
	}
}
