/*
 * Plays the slots and blackjack games from a new player's start through a Session: the lobby and
 * its carousel of tiles, entering a machine, spinning, betting, autospin, and the blackjack HUD.
 * Each test checks the labels shown against the game's statics. Enter taps a tile named through
 * the statically imported Tile helper. Credits and Shown read the in-game balance and the symbols
 * on the reels. Amounts read as "#,##0", so a new player's balance is 1,000.
 */
using System.Globalization;
using System.Linq;
using Host;
using Xunit;
using static Machines;

// The first jobs, played from the start as a new player would.
[Collection("Jobs")]
public class StartJobs
{
	/// <summary>
	/// Fails if the tap misses the tile; the two-second wait lets the machine's scene load.
	/// </summary>
	static Session Enter(Play play, string machine)
	{
		Session s = play.Session;
		Assert.True(s.Click(Tile(machine)));
		s.Wait(2f);
		return s;
	}

	/// <summary>
	/// The balance label inside a machine, as opposed to the lobby's.
	/// </summary>
	static string Credits(Session s)
	{
		return s.Text("Game/Credits");
	}

	// The symbols that the reels show, reel by reel.
	static string[][] Shown()
	{
		// For each reel, visible rows 0 to numberOfRows-1 are read from strip indexes 1 to
		// numberOfRows, and index 0 is skipped. A three-row reel gives indexes 1, 2 and 3.
		SlotMachine machine = SlotsEngine.Instance.machine;
		return ReelsManager.Instance.reels.Select(r => Enumerable.Range(0, machine.numberOfRows).Select(row => r.GetSymbolStrip().GetSymbolByIndex(row + 1).sprite.spriteName).ToArray()).ToArray();
	}

	[Fact]
	public void SlotsStartsInTheLobbyAndASecondStartKeepsTheCredits()
	{
		string folder = Play.NewFolder();
		string credits;
		CultureInfo culture = CultureInfo.CurrentCulture;
		// The en-US culture fixes the thousands separator that the labels are compared with; the
		// caller's culture is put back at the end.
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		using (Play play = new Play("slots", folder))
		{
			Session s = play.Session;
			string screen = s.Show();
			Assert.Contains("scene: MainMenu", screen);
			Assert.Equal("1,000", s.Text("Lobby/Credits"));
			Assert.Equal("1", s.Text("Lobby/Level"));
			// Tiles s0 and s1 hold ReelsOne and BlazingSevens.
			Assert.Contains("s0/levelSprite: [ReelsOne]", screen);
			Assert.Contains("s1/levelSprite: [BlazingSevens]", screen);

			Enter(play, "ReelsOne");
			s.Click("Spin");
			// Ten seconds lets the spin finish. The bet has been taken, so the balance cannot
			// still read 1,000.
			s.Wait(10f);
			credits = Credits(s);
			Assert.NotEqual("1,000", credits);
		}
		using (Play play = new Play("slots", folder))
		{
			Assert.Equal(credits, play.Session.Text("Lobby/Credits"));
		}
		// and after the phone's language has changed to one with another calendar
		CultureInfo.CurrentCulture = new CultureInfo("th-TH");
		// th-TH uses the Thai Buddhist calendar by default, yet data saved under en-US still loads
		// with the same credits and level.
		try
		{
			using (Play play = new Play("slots", folder))
			{
				Assert.Equal(credits, play.Session.Text("Lobby/Credits"));
				Assert.Equal("1", play.Session.Text("Lobby/Level"));
			}
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
		Play.Delete(folder);
	}

	// The tile nearest the player, at the front of the lobby's carousel.
	static string Front(Session s)
	{
		// Orders the carousel's tiles by world z, smallest first. First throws if the carousel has
		// no tiles.
		return s.Find("Hinge/Machines").transform.Cast<UnityEngine.Transform>().OrderBy(t => t.position.z).First().name;
	}

	[Fact]
	public void PickingAMachineLoadsItsReels()
	{
		using (Play play = new Play("slots"))
		{
			// the arrows turn the carousel a tile a tap: each tile comes to the front (s0, s22, s21 … s1) and answers a
			// tap, a locked one with its unlock dialog, and s1 last by loading its machine
			play.Session.Click("ArrowCW");
			play.Session.Wait(1f);
			// tile % 23 turns 23 into 0, so the fronts are s0, then s22 down to s1. Unlocked tiles
			// are skipped; each locked one is tapped, and its unlock dialog is closed.
			for (int tile = 23; tile > 0; tile--)
			{
				play.Session.Click("ArrowCCW");
				play.Session.Wait(1f);
				string front = "s" + tile % 23;
				Assert.Equal(front, Front(play.Session));
				if (play.Session.Find(front + "/LockTag") == null) continue;
				Assert.True(play.Session.Click(front));
				Assert.True(play.Session.Click(front + "/UnlockDialog/Close"));
			}
			// The loop leaves s1, BlazingSevens, at the front.
			Session s = Enter(play, "BlazingSevens");
			Assert.Contains("scene: SlotsGame", s.Show());
			Assert.Equal(SlotMachine.MachineType.BlazingSevens, SlotsEngine.Instance.machine.type);
			Assert.Equal(SlotsEngine.Instance.machine.numberOfReels, ReelsManager.Instance.reels.Length);
			Assert.Equal(SlotsEngine.Instance.machine.lineLevelSelection.ToString(), s.Text("Game/linesLabel"));
			Assert.Equal(SlotsEngine.Instance.machine.currentPlayPrice.ToString("#,##0"), s.Text("Game/betTotal"));
			Assert.Equal("1,000", Credits(s));
		}
	}

	[Fact]
	public void ALockedMachineShowsItsUnlockLevel()
	{
		using (Play play = new Play("slots"))
		{
			Session s = play.Session;
			// The Tumble tile shows unlock level 3. A tap shows the lock message, and two seconds
			// later the lobby is still loaded.
			Assert.Equal("3", s.Text(Tile("Tumble") + "/LockTag/UnlockLevel"));
			s.Click(Tile("Tumble"));
			s.Wait(0.5f);
			Assert.Contains("Locked until level 3", s.Show());
			s.Wait(2f);
			Assert.Equal("MainMenu", UnityEngine.Application.loadedLevelName);
		}
	}

	[Fact]
	public void ASpinTakesTheBetStopsOnTheStripsAndPaysTheWin()
	{
		using (Play play = new Play("slots"))
		{
			Session s = Enter(play, "ReelsOne");
			SlotMachine machine = SlotsEngine.Instance.machine;
			// Up to 40 spins; the test ends at the first win and fails if none comes.
			for (int spin = 0; spin < 40; spin++)
			{
				decimal before = App.Player.credits;
				decimal price = machine.currentPlayPrice;
				s.Click("Spin");
				// The price is taken at the tap, before the reels stop.
				Assert.Equal(before - price, App.Player.credits);
				s.Wait(0.5f);
				Assert.Equal("STOP", s.Text("Spin"));
				s.Wait(10f);
				Assert.Equal("SPIN!", s.Text("Spin"));
				string[][] shown = Shown();
				for (int reel = 0; reel < machine.numberOfReels; reel++)
				{
					// The strip is doubled and wrapped in commas, so a window that wraps past the
					// strip's end is still a contiguous run, and "A" cannot match inside "AB".
					// With strip A,B,C and shown C,A, ",C,A," is found in ",A,B,C,A,B,C,".
					string strip = "," + string.Join(",", machine.reelsData[reel].Concat(machine.reelsData[reel])) + ",";
					Assert.Contains("," + string.Join(",", shown[reel]) + ",", strip);
				}
				decimal win = machine.finalCreditPayout;
				// The payout is added to the balance left after the price.
				Assert.Equal(before - price + win, App.Player.credits);
				Assert.Equal(App.Player.credits.ToString("#,##0"), Credits(s));
				if (win > 0)
				{
					Assert.Equal(win.ToString("#,##0"), s.Text("lastWinLabel"));
					return;
				}
			}
			Assert.Fail("no win in 40 spins");
		}
	}

	[Fact]
	public void WithoutCreditsForTheCheapestBetTheOutOfCreditsWindowOpens()
	{
		using (Play play = new Play("slots"))
		{
			Session s = Enter(play, "ReelsOne");
			// Five credits are below the cheapest bet. The spin is refused, the balance stays 5,
			// and the out-of-credits window opens.
			PlayerScore.Instance.SetCredits(5);
			s.Click("Spin");
			s.Wait(1f);
			Assert.Equal(5, App.Player.credits);
			Assert.Contains("OutOfCreditsMessage", s.Windows());
			Assert.Equal("SPIN!", s.Text("Spin"));
		}
	}

	[Fact]
	public void BetUpDownAndMaxChangeTheBetAndPrice()
	{
		using (Play play = new Play("slots"))
		{
			Session s = Enter(play, "ReelsOne");
			SlotMachine machine = SlotsEngine.Instance.machine;
			decimal bet = SlotsEngine.Instance.betLevelSelection;
			s.Click("BetPlus");
			Assert.True(SlotsEngine.Instance.betLevelSelection > bet);
			Assert.Equal(machine.currentPlayPrice.ToString("#,##0"), s.Text("Game/betTotal"));
			Assert.Equal(SlotsEngine.Instance.betLevelSelection.ToString("#,##0"), s.Text("Game/Bet"));
			s.Click("BetMinus");
			s.Click("BetMinus");
			Assert.True(SlotsEngine.Instance.betLevelSelection < bet);
			s.Click("MaxBet");
			// MaxBet picks the last entry in the bet list.
			Assert.Equal(SlotsLiteConstants.getBet(SlotsLiteConstants.getBetCount() - 1), SlotsEngine.Instance.betLevelSelection);
			Assert.Equal(machine.currentPlayPrice.ToString("#,##0"), s.Text("Game/betTotal"));
			// the bet list opens at the first tap, on the bets of now
			s.Click("Bet");
			Assert.True(s.Click("Bet/Drop-down List/" + SlotsLiteConstants.getBet(0).ToString("#,##0")));
			Assert.Equal(SlotsLiteConstants.getBet(0), SlotsEngine.Instance.betLevelSelection);
			Assert.Equal(SlotsLiteConstants.getBet(0).ToString("#,##0"), s.Text("Game/Bet"));
		}
	}

	[Fact]
	public void AutospinSpinsUntilTurnedOffAndSpinStopsTheReelsEarly()
	{
		using (Play play = new Play("slots"))
		{
			Session s = Enter(play, "ReelsOne");
			s.Click("BetMinus");
			s.Click("BetMinus");
			s.Click("BetMinus");
			int plays = App.Player.LifetimePlays;
			s.Click("AutoSpin");
			s.Wait(12f);
			// Twelve seconds of autospin give at least three plays.
			Assert.True(App.Player.LifetimePlays >= plays + 3);
			// a window holds the next spin: none starts while the level-up's windows are open, and autospin goes on after
			App.Player.experience = Economy.xpNeeded - 0.01m;
			Assert.True(Until(s, () => s.Windows().Contains("ChooseBonusReward"), 10f));
			plays = App.Player.LifetimePlays;
			s.Wait(5f);
			s.Click("ChooseBonusReward/Collect");
			s.Wait(2f);
			s.Click("Later");
			s.Wait(1f);
			s.Click("FeaturePopUp(Clone)/Message/OK");
			// No play counts while the level-up windows are open; once they close, autospin goes
			// on within five seconds.
			Assert.Equal(plays, App.Player.LifetimePlays);
			s.Wait(5f);
			Assert.True(App.Player.LifetimePlays > plays);
			// turned off between two spins: no spin follows
			for (float t = 0f; t < 6f && s.Text("Spin") != "SPIN!"; t += 0.05f)
				s.Wait(0.05f);
			// The polling above ends once the label reads SPIN!, so autospin is switched off
			// between two spins.
			s.Click("AutoSpin");
			plays = App.Player.LifetimePlays;
			s.Wait(6f);
			Assert.Equal(plays, App.Player.LifetimePlays);

			// a whole spin takes about 2.7 s; pressed again half a second in, the reels stop within a second
			s.Click("Spin");
			s.Wait(0.5f);
			Assert.Equal("STOP", s.Text("Spin"));
			s.Click("Spin");
			// Polls in 0.1-second steps, up to three seconds, until the label reads SPIN! again.
			float stopped = 0f;
			for (; stopped < 3f && s.Text("Spin") != "SPIN!"; stopped += 0.1f)
				s.Wait(0.1f);
			Assert.InRange(stopped, 0f, 1.2f);
		}
	}

	[Fact]
	public void BlackjackStartsWithItsHud()
	{
		using (Play play = new Play("blackjack"))
		{
			Session s = play.Session;
			Assert.Equal("1,000", s.Text("HUD/Credits"));
			Assert.Equal("1", s.Text("HUD/Level"));
			Assert.Equal("Collect", s.Text("Bonus/Timer"));
			s.Click("Collect");
			s.Wait(3f);
			// Collect adds 200 to 1,000, and the timer restarts near four hours, reading 3:59:5x
			// after the three-second wait.
			Assert.Equal("1,200", s.Text("HUD/Credits"));
			Assert.Matches(@"^3:59:5\d$", s.Text("Bonus/Timer"));
		}
	}
}
