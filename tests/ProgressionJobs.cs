/*
 * Plays the slots game through its UI, the way a player would, and checks the rewards and unlocks
 * that progression brings. Each test opens its own Play and drives it through a Session that
 * clicks objects by path, reads their labels and lets game time pass with Wait. Tests that need an
 * existing player first build one with SavedPlayer, open a second Play on the folder it returns,
 * and delete that folder at the end. The class is in the "Jobs" collection, so xUnit runs its
 * tests one at a time with the other classes that change the game's statics.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using EngineLoop;
using Host;
using UnityEngine;
using Xunit;
using static Machines;

// Progression and rewards, played from the start as a player would.
[Collection("Jobs")]
public class ProgressionJobs
{
	// A player that an earlier start left in the folder as change made them.
	static string SavedPlayer(Action<Player> change)
	{
		// A fresh folder for this player: the Play opened here writes into it, and the caller's
		// later Play on the same folder starts from what was saved.
		string folder = Play.NewFolder();
		using (Play play = new Play("slots", folder))
		{
			change(App.Player);
			// Saved before the Play is disposed, so the next start on this folder reads the
			// changed player.
			App.Player.SaveState();
		}
		return folder;
	}

	// One spin at the machine's bet, played to its end.
	static void Spin(Session s)
	{
		s.Click("Spin");
		// Ten seconds of game time lets the reels stop and the win be counted before the caller
		// checks anything.
		s.Wait(10f);
	}

	[Fact]
	public void ALevelUpOffersItsRewardsAndUnlocksTheNextMachineAndFeature()
	{
		using (Play play = new Play("slots"))
		{
			Session s = play.Session;
			// A new player starts at level 1 with Happy Hour locked.
			Assert.NotNull(s.Find("HappyHour/Lock"));
			s.Click(Tile("ReelsOne"));
			s.Wait(2f);
			// One hundredth below the level's requirement, so the experience from a single spin
			// crosses it.
			App.Player.experience = Economy.xpNeeded - 0.01m;
			Spin(s);
			Assert.Equal("2", s.Text("Game/Level"));
			// The level-up opens the reward chooser and no other window.
			Assert.Equal(new[] { "ChooseBonusReward" }, s.Windows());
			Assert.Equal("50", s.Text("ChooseBonusReward/Reward"));
			// The daily bonus of 200 would become 220: 20 is what the first bonus raise adds.
			Assert.Equal("200", s.Text("ChooseBonusReward/BonusFrom"));
			Assert.Equal("220", s.Text("ChooseBonusReward/BonusTo"));
			Assert.Equal("$1.99", s.Text("ChooseBonusReward/Price"));

			// both rewards are for sale: the store doesn't charge, so nothing is given
			decimal credits = App.Player.credits;
			s.Click("ChooseBonusReward/Both");
			s.Wait(1f);
			// The store answers the purchase as unpaid, so the credits and the bonus raise stay
			// unchanged.
			Assert.Contains(Engine.Log, l => l.Contains("purchase of blackjack_buyboth1 not paid"));
			Assert.Equal(credits, App.Player.credits);
			Assert.Equal(0, ChooseBonusReward.BonusIncreaseAmount);

			// a second tap before the window closes gives nothing more
			s.Click("ChooseBonusReward/Collect");
			// The second tap lands while the window is still open, yet the credits below grow by
			// 50 only once.
			s.Click("ChooseBonusReward/Collect");
			s.Wait(2f);
			// Formatted with thousands separators, as the credits label shows it.
			Assert.Equal((credits + 50).ToString("#,##0"), s.Text("Game/Credits"));
			// After the reward the new-machine window follows; Later dismisses it, and then the
			// popup for the newly unlocked feature opens.
			Assert.Equal(new[] { "NewMachineUnlockedWindow" }, s.Windows());
			s.Click("Later");
			s.Wait(1f);
			Assert.Equal("Happy Hour", s.Text("FeaturePopUp(Clone)/Message/Info"));
			s.Click("FeaturePopUp(Clone)/Message/OK");

			// the next level: the bonus raise is chosen, and the new machine played at once
			App.Player.experience = Economy.xpNeeded - 0.01m;
			Spin(s);
			Assert.Equal("3", s.Text("Game/Level"));
			s.Click("ChooseBonusReward/Increase");
			s.Wait(2f);
			// Taking the raise at this level records the first raise, worth 20.
			Assert.Equal(20, ChooseBonusReward.BonusIncreaseAmount);
			s.Click("PlayNow");
			s.Wait(2f);
			// PlayNow loads the newly unlocked machine at once and leaves no windows open.
			Assert.Equal(SlotMachine.MachineType.Tumble, SlotsEngine.Instance.machine.type);
			Assert.Empty(s.Windows());

			s.Click("Back");
			s.Wait(3f);
			Assert.Equal("3", s.Text("Lobby/Level"));
			// Back in the lobby at level 3, Happy Hour, Stacked and Tumble have all lost their
			// locks.
			Assert.Null(s.Find("HappyHour/Lock"));
			Assert.Null(s.Find(Tile("Stacked") + "/LockTag"));
			Assert.Null(s.Find(Tile("Tumble") + "/LockTag"));
			s.Click("Bonus");
			s.Wait(1f);
			// The daily bonus is now 200 plus the raise of 20.
			Assert.Equal("220", s.Text("BonusCollectPopUp/Text/Login/Amount"));
		}
	}

	[Fact]
	public void ALockedMachineIsUnlockedForItsCreditPrice()
	{
		// A saved player with 3,000 credits, enough for Tumble's price of 2,500.
		string folder = SavedPlayer(p => p.SetCredits(3000));
		using (Play play = new Play("slots", folder))
		{
			Session s = play.Session;
			string tumble = Tile("Tumble");
			s.Click(tumble);
			s.Wait(1f);
			Assert.Equal("2,500", s.Text(tumble + "/UnlockDialog/Price"));
			Assert.Equal("3", s.Text(tumble + "/UnlockDialog/Level"));
			Assert.Equal("Tumble", s.Find(tumble + "/UnlockDialog/Logo").GetComponent<UISprite>().spriteName);
			s.Click(tumble + "/UnlockDialog/Unlock");
			s.Wait(2f);
			// 3,000 minus the 2,500 price.
			Assert.Equal("500", s.Text("Lobby/Credits"));
			Assert.Null(s.Find(tumble + "/UnlockDialog"));
			// Show lists the visible object paths; the unlock level on the lock tag is no longer
			// among them.
			Assert.DoesNotContain(tumble + "/LockTag/UnlockLevel", s.Show());
		}
		// quit straight after: the unlock and its charge are kept
		using (Play play = new Play("slots", folder))
		{
			Session s = play.Session;
			string tumble = Tile("Tumble");
			// The reopened game still has the charge and the unlock, although the first Play ended
			// straight after the purchase.
			Assert.Equal("500", s.Text("Lobby/Credits"));
			Assert.DoesNotContain(tumble + "/LockTag/UnlockLevel", s.Show());
			s.Click(tumble);
			s.Wait(2f);
			Assert.Equal(SlotMachine.MachineType.Tumble, SlotsEngine.Instance.machine.type);
		}
		// Each test that builds a saved player removes its folder afterwards.
		Play.Delete(folder);
	}

	[Fact]
	public void TheTimedBonusPaysItsPartsAndThenCountsDownToTheNext()
	{
		using (Play play = new Play("slots"))
		{
			Session s = play.Session;
			// A first start shows a zero timer: the bonus can be collected at once.
			Assert.Equal("0:00:00", s.Text("Bonus/Timer"));
			s.Click("Bonus");
			s.Wait(1f);
			Assert.Equal("200", s.Text("BonusCollectPopUp/Text/Login/Amount"));
			Assert.Equal("Level 0 (+0%)", s.Text("BonusCollectPopUp/Text/VIP/Level"));
			Assert.Equal("0", s.Text("BonusCollectPopUp/Text/VIP/Amount"));
			Assert.Equal("INSTALL GAMES 0 / 1", s.Text("BonusCollectPopUp/Text/Installs"));
			Assert.Null(s.Find("BonusCollectPopUp/Text/MoreGames"));
			// With VIP level 0 and no installs, the total is the login bonus alone.
			Assert.Equal("200", s.Text("BonusCollectPopUp/Text/Total"));
			s.Click("BonusCollectPopUp/Collect");
			s.Wait(3f);
			// The starting 1,000 credits plus the 200 bonus.
			Assert.Equal("1,200", s.Text("Lobby/Credits"));
			Assert.DoesNotContain("BonusCollectPopUp", s.Windows());
			// The timer restarts at four hours; the pattern allows for the few seconds that the
			// waits used up.
			Assert.Matches(@"^3:59:5\d$", s.Text("Bonus/Timer"));
			// as it reads an hour on
			App.Player.last_daily_credits = DateTime.UtcNow.AddHours(-1);
			s.Wait(0.1f);
			Assert.Matches(@"^2:59:5\d$", s.Text("Bonus/Timer"));
			// With about three hours left, the bonus still cannot be collected.
			Assert.False(GeneralBonusCollectWindow.GetCollectState());
		}
	}

	[Fact]
	public void TheBonusDoublerIsOfferedAndItsPurchaseIsAnsweredUnpaid()
	{
		using (Play play = new Play("slots"))
		{
			Session s = play.Session;
			s.Click("Doubler");
			s.Click("BonusDoubler/Buy");
			s.Wait(1f);
			Assert.Contains(Engine.Log, l => l.Contains("purchase of blackjack_doubler1 not paid"));
			// An unpaid doubler leaves the half-time flag unset, so the refresh stays at four
			// hours (14,400 seconds).
			Assert.Equal(0, PlayerPrefs.GetInt("player_half_bonus_time", 0));
			Assert.Equal(4 * 60 * 60, GeneralBonusCollectWindow.BonusRefresh);
		}
	}

	[Fact]
	public void AVipBuyerGetsTheFridayGiftWithItsVipPartAndSeesThePlayerCard()
	{
		// a $15 buyer (VIP 1, +20%) whose last purchase was ten days ago, with a gift the game scheduled for today
		string folder = SavedPlayer(p =>
		{
			// Purchases of 15 give VIP level 1, worth +20% on the gift.
			p.TotalPurchase = 15f;
			p.VipPonts = VipHandler.CalculateVIPPointsFromPrice(14.99f);
			p.last_purchase = DateTime.UtcNow.AddDays(-10);
			// The scheduled gift is saved to PlayerPrefs for the date of the test itself, so it is
			// due when the game starts.
			PlayerPrefs.SetString("player_scheduled_friday_gift", MiniJSON.Json.Serialize(new System.Collections.Generic.Dictionary<string, object> {
				{ "target_date", DateTime.Now.ToString() }, { "amount", 0 }, { "type", "Buyer" } }));
		});
		using (Play play = new Play("slots", folder))
		{
			Session s = play.Session;
			// Six seconds lets the start-up finish and the gift popup open.
			s.Wait(6f);
			Assert.Contains("VIPGiftPopup", s.Windows());
			int gift = int.Parse(s.Text("VIPGiftPopup/Text/Gift"), System.Globalization.NumberStyles.AllowThousands);
			// The VIP part is 20% of the gift cut to a whole number, for example 246 on a gift of
			// 1,234.
			int vip = (int)(gift * 0.2f);
			Assert.Equal(vip.ToString("#,##0"), s.Text("VIPGiftPopup/Text/VIP"));
			Assert.Equal((gift + vip).ToString("#,##0"), s.Text("VIPGiftPopup/Text/Total"));
			Assert.Equal("(VIP 1 BONUS +20%)", s.Text("VIPGiftPopup/Text/VIPLevel"));
			s.Click("VIPGiftPopup/Collect");
			s.Wait(3f);
			// The starting 1,000 credits plus the gift and its VIP part.
			Assert.Equal((1000 + gift + vip).ToString("#,##0"), s.Text("Lobby/Credits"));
			Assert.Empty(s.Windows());

			s.Click("VIP");
			s.Wait(4f);
			Assert.Equal("$15", s.Text("PlayerCard/Spent"));
			// 0.015 is compared to three decimal places, as a float slider value needs.
			Assert.Equal(0.015f, s.Find("PlayerCard/Bar").GetComponent<UISlider>().sliderValue, 3);
		}
		Play.Delete(folder);
	}

	// The server's specials moved to the tests' day (today), all day.
	static void SpecialsToday(JsonNode data)
	{
		// Every special in the server data is set to the tests' day and to hours 0 through 24, so
		// each one is active whenever the test runs.
		foreach (var special in data["specials"].AsObject())
		{
			special.Value["weekday"] = Play.Day.ToString();
			special.Value["start_hour"] = 0;
			special.Value["end_hour"] = 24;
		}
	}

	[Fact]
	public void TheSpecialsShowOnTheHappyHourLabelAndCalendarAndEachAppliesOnce()
	{
		// The server data passes through SpecialsToday before the game reads it.
		using (Play play = new Play("slots", serverData: SpecialsToday))
		{
			Session s = play.Session;
			s.Wait(5f);
			Assert.Equal("Double bonus collect", s.Text("HappyHour/Special"));
			s.Click("HappyHour");
			s.Wait(1f);
			// The calendar marks today's column with its Today object; that column's parent holds
			// the day name and the special.
			GameObject today = s.Find("Today").transform.parent.gameObject;
			Assert.Equal(DateTime.Now.DayOfWeek.ToString(), today.transform.Find("Day").GetComponent<UILabel>().text);
			Assert.Equal("Double bonus collect", today.transform.Find("Special").GetComponent<UILabel>().text);
			s.Click("HappyHourPopup/Close");

			s.Click("Bonus");
			s.Wait(1f);
			// Twice the usual 200: the double collect is applied once, not stacked.
			Assert.Equal("400", s.Text("BonusCollectPopUp/Text/Total"));
			s.Click("BonusCollectPopUp/Collect");
			s.Wait(3f);
			Assert.Equal("1,400", s.Text("Lobby/Credits"));
			// The specials also bring the next bonus forward to two hours, in place of four.
			Assert.Matches(@"^1:59:5\d$", s.Text("Bonus/Timer"));
		}
	}

	[Fact]
	public void GameOfTheWeekAndTheMoreGamesWindowLeadToTheSisterGamesStorePage()
	{
		// A level 6 player, so the game-of-the-week window opens as soon as the game starts.
		string folder = SavedPlayer(p => p.level = 6);
		using (Play play = new Play("slots", folder))
		{
			Session s = play.Session;
			s.Wait(1f);
			Assert.Equal(new[] { "GameOfTheWeekWindow" }, s.Windows());
			Assert.Equal("Blackjack", s.Text("GameOfTheWeekWindow/Game"));
			Assert.EndsWith(" Credits", s.Text("GameOfTheWeekWindow/Reward"));
			Assert.NotNull(s.Find("GameOfTheWeekWindow/Icon").GetComponent<UITexture>().mainTexture);
			s.Click("GameOfTheWeekWindow/Install");
			// The install button opens the store page for the game, tagged with this window as the
			// source.
			Assert.Equal("market://details?id=com.pririto.blackjack&referrer=utm_source=gameoftheweek", Engine.OpenedUrls.Last());
			s.Click("GameOfTheWeekWindow/Close");

			s.Click("MoreGames");
			s.Wait(1f);
			Assert.Equal("BLACKJACK", s.Text("MoreGamesItem00/Title"));
			// The list holds a single game.
			Assert.Null(s.Find("MoreGamesItem01"));
			Assert.Equal("0 / 1", s.Text("NetworkBonus/Installed"));
			Assert.Equal("$0 / $25", s.Text("NetworkBonus/Amount"));
			s.Click("MoreGamesItem00/Install");
			Assert.Equal("market://details?id=com.pririto.blackjack&referrer=utm_source=networkbonus", Engine.OpenedUrls.Last());
			// Collecting with no installs closes the network bonus and leaves the credits at
			// 1,000.
			s.Click("NetworkBonus/Collect");
			s.Wait(3f);
			Assert.Null(s.Find("NetworkBonus"));
			Assert.Equal("1,000", s.Text("Lobby/Credits"));
		}
		Play.Delete(folder);
	}

	[Fact]
	public void TheAchievementsButtonAsksTheGameServicesToShowThem()
	{
		using (Play play = new Play("slots"))
		{
			// The click alone sends the request, so the log can be checked with no Wait.
			play.Session.Click("Achievements");
			Assert.Contains(Engine.Log, l => l.Contains("GameServicesPlugin: achievements"));
		}
	}
}
