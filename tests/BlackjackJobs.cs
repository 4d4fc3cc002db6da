using System;
using System.Linq;
using EngineLoop;
using Host;
using pririto.plugins;
using UnityEngine;
using Xunit;

// The jobs in the blackjack app, played from its start as a player would. The table's game itself is not in
// the code: where a job needs play, the test does what the table would, through the members that the files call.
[Collection("Jobs")]
public class BlackjackJobs
{
	// time passes until the next bonus is due
	static void BonusDue()
	{
		App.Player.last_daily_credits = DateTime.UtcNow.AddSeconds(-BonusCollectEffect.BonusRefresh - 1);
	}

	// the timed bonus's base (doubled on its happy hour's day, which the tests' day is not)
	const int Base = 200;

	static string Chips(decimal amount)
	{
		return amount.ToString("#,##0");
	}

	[Fact]
	public void TheTimedBonusCountsDownAndEveryFifthCollectIsTheMegaBonus()
	{
		using (Play play = new Play("blackjack"))
		{
			Session s = play.Session;
			// four hours between bonuses (two on their happy hour's day)
			int hours = BonusCollectEffect.BonusRefresh / 3600;
			Assert.Equal(4, hours);
			Assert.Equal("Collect", s.Text("Bonus/Timer"));
			Assert.Equal(Base.ToString(), s.Text("Bonus/Amount"));
			Assert.True(s.Click("Collect"));
			s.Wait(3f);
			Assert.Equal(Chips(1000 + Base), s.Text("HUD/Credits"));
			Assert.Equal("Collected", s.Text("Bonus/Amount"));
			Assert.Equal("4 until Mega Bonus", s.Text("Bonus/megaBonusUntil"));
			Assert.Matches("^" + (hours - 1) + @":59:5\d$", s.Text("Bonus/Timer"));
			Assert.False(s.Click("Collect"));
			Assert.Contains(SettingsRules.Scheduled(NotificationType.BONUS_CREDITS),
				n => Math.Abs((n.fireDate - DateTime.UtcNow).TotalSeconds - hours * 3600 - 3) < 3);

			for (int bonus = 2; bonus <= 5; bonus++)
			{
				BonusDue();
				s.Wait(1f);
				Assert.Equal("Collect", s.Text("Bonus/Timer"));
				Assert.Equal((bonus == 5 ? 3 * Base : Base).ToString(), s.Text("Bonus/Amount"));
				s.Click("Collect");
				s.Wait(3f);
			}
			Assert.Equal(Chips(1000 + 7 * Base), s.Text("HUD/Credits"));
			Assert.Equal("5 until Mega Bonus", s.Text("Bonus/megaBonusUntil"));
		}
	}

	// The player reaches the level where the daily goals unlock (the table tells the game of a level-up); the day's
	// goals are drawn with fixed dice.
	static void ReachLevel(int level)
	{
		typeof(RandomSet).GetField("random", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, new System.Random(5));
		App.Player.level = level;
		NotificationCenter.DefaultCenter.PostNotification(null, "OnLevelUp");
	}

	[Fact]
	public void TheDailyGoalsListTheDaysGoalsAndPayWhenAllThreeAreDone()
	{
		using (Play play = new Play("blackjack"))
		{
			Session s = play.Session;
			s.Click("Goals");
			s.Wait(1f);
			Assert.Empty(s.Windows());

			ReachLevel(7);
			s.Click("Goals");
			s.Wait(1f);
			Assert.Equal(new[] { "DailyGoalsWindow" }, s.Windows());
			Assert.Equal("Collect your bonus credits", s.Text("Goal0/Description"));
			Assert.Equal("Subscribe by email", s.Text("Goal1/Action/Label"));
			int blackjacks = DailyGoalsManager.Instance.getCurrentGoalInfo(2).currentGoalValue;
			Assert.InRange(blackjacks, 7, 12);
			Assert.Equal("Get " + blackjacks + " blackjacks", s.Text("Goal2/Description"));
			Assert.Equal("continue", s.Text("DailyGoalsWindow/Collect/Label"));
			Assert.Equal("500", s.Text("DailyGoalsWindow/Collect/Reward"));
			s.Click("DailyGoalsWindow/Collect");
			s.Wait(1f);
			Assert.Empty(s.Windows());

			// collecting the timed bonus does the first; a completed goal shows the window with its check mark
			s.Click("Bonus/Collect");
			s.Wait(1f);
			Assert.Equal(new[] { "DailyGoalsWindow" }, s.Windows());
			Assert.NotNull(s.Find("Goal0/Done"));
			Assert.Null(s.Find("Goal1/Done"));
			s.Click("DailyGoalsWindow/Collect");
			s.Wait(1f);

			// the second's button asks for the player's email
			s.Click("Goals");
			s.Wait(1f);
			s.Click("Goal1/Action");
			s.Wait(1f);
			Assert.Equal(new[] { "EmailCollectionPopUp" }, s.Windows());
			EmailCollectionPopUp email = UnityEngine.Object.FindObjectOfType<EmailCollectionPopUp>();
			email.OnEmailLabelInput("player@example.com");
			email.OnClickUpdateMail(null);
			s.Wait(1f);
			Assert.Equal(new[] { "DailyGoalsWindow" }, s.Windows());
			Assert.NotNull(s.Find("Goal1/Done"));
			s.Click("DailyGoalsWindow/Collect");
			s.Wait(1f);

			// the table: the player's blackjacks, one by one
			for (int i = 0; i < blackjacks; i++)
			{
				Assert.Null(s.Find("Goal2/Done"));
				DailyGoalsManager.sendEvent(GoalType.Collect, GoalItem.Blackjack, 1m);
			}
			s.Wait(1f);
			Assert.Equal(new[] { "DailyGoalsWindow" }, s.Windows());
			Assert.NotNull(s.Find("Goal2/Done"));
			Assert.Equal("collect", s.Text("DailyGoalsWindow/Collect/Label"));
			decimal credits = App.Player.credits;
			s.Click("DailyGoalsWindow/Collect");
			s.Wait(3f);
			Assert.Equal(credits + 500, App.Player.credits);
			Assert.Empty(s.Windows());

			s.Click("Goals");
			s.Wait(1f);
			Assert.Equal("Collected", s.Text("DailyGoalsWindow/Collect/Label"));
			Assert.Equal("0", s.Text("DailyGoalsWindow/Collect/Reward"));
		}
	}

	[Fact]
	public void ATournamentTakesTheBuyInRanksThePlayerAndPaysItsPlace()
	{
		using (Play play = new Play("blackjack"))
		{
			Session s = play.Session;
			s.Click("Tournaments");
			s.Wait(1f);
			Assert.Equal("500", s.Text("1_tournament/BuyIn/Amount"));
			Assert.Equal("45,000", s.Text("1_tournament/Prize"));
			Assert.Equal("8,250", s.Text("1_tournament/XP"));
			Assert.Equal("100,000", s.Text("6_tournament/BuyIn/Amount"));
			s.Click("6_tournament");
			Assert.Equal("Not enough chips", s.Text("6_tournament/Tip"));
			Assert.Null(s.Find("Details"));
			s.Wait(2.5f);
			Assert.Null(s.Find("6_tournament/Tip"));
			Assert.True(s.Click("TournamentSetup/Close"));
			Assert.Null(s.Find("TournamentSetup"));
			s.Click("Tournaments");
			s.Wait(1f);
			// each plate's details show its own prizes
			s.Click("2_tournament");
			s.Wait(0.5f);
			Assert.Equal("Silver Tournament", s.Text("Details/Name"));
			Assert.Equal("20,000", s.Text("Details/Place1/Prize/Credits"));
			s.Click("Details/Close");
			s.Click("1_tournament");
			s.Wait(0.5f);
			Assert.Equal("Bronze Tournament", s.Text("Details/Name"));
			Assert.Equal("10,000", s.Text("Details/Place1/Prize/Credits"));
			Assert.Equal("2,500", s.Text("Details/Place1/Prize/XP"));
			Assert.Equal("1,500", s.Text("Details/Place4/Prize/Credits"));
			s.Click("Details/Play");
			s.Wait(1f);
			Assert.Equal("500", s.Text("HUD/Credits"));
			Assert.Null(s.Find("TournamentSetup"));
			Assert.Null(s.Find("UI Root/Tournaments"));

			// the table, after each hand: the eight around the player, by place (0 is the player), and their chips
			TournamentHUD hud = UnityEngine.Object.FindObjectOfType<TournamentHUD>();
			hud.SetHands(4);
			hud.SetEveryPositionAndChips(new[] { 1, 2, 0, 4, 5, 6, 7, 8 }, new[] { 9000m, 7500m, 6200m, 6000m, 5100m, 4000m, 3300m, 2000m }, 3, 6200m);
			s.Wait(0.5f);
			Assert.Equal("4/10", s.Text("TournamentHUD/Hands"));
			Assert.Equal("6,200", s.Text("TournamentHUD/Chips"));
			Assert.Equal("3rd", s.Text("TournamentHUD/Ordinal"));
			Assert.Equal("P1:", s.Text("0_tournamentPlayer/nameLabel"));
			Assert.Equal("ME:", s.Text("2_tournamentPlayer/nameLabel"));
			Assert.Equal("6,200", s.Text("2_tournamentPlayer/scoreLabel"));

			// the table, at the end: third place pays 6 buy-ins and 3 buy-ins of XP
			TournamentManager manager = TournamentManager.Instance;
			decimal experience = App.Player.experience;
			manager.tournamentWin.SetInfo(3000f, 3, 1500);
			manager.ShowTournamentWinnings(true);
			App.Player.experience += 1500;
			Blackjack.Instance.AddTournamentHistory("Bronze Tournament", DateTime.Now, 3, 1500, 3000);
			s.Wait(1f);
			Assert.Equal("Congratulations!", s.Text("TournamentWin/Header"));
			Assert.Equal("3rd", s.Text("TournamentWin/Ordinal"));
			Assert.Equal("3,000", s.Text("TournamentWin/Winnings"));
			Assert.Equal("1500", s.Text("TournamentWin/XP"));
			s.Click("TournamentWin/Collect");
			s.Wait(2f);
			Assert.Equal("3,500", s.Text("HUD/Credits"));
			Assert.Equal(experience + 1500, App.Player.experience);
			Assert.Null(s.Find("TournamentHUD"));
			string screen = s.Show();
			Assert.Matches(@"History/Grid/\w+_history/nameLabel: Bronze Tournament\n", screen);
			Assert.Matches(@"History/Grid/\w+_history/rankLabel: 3\(100\)\n", screen);
			Assert.Matches(@"History/Grid/\w+_history/prizeLabel: 3,000\n", screen);
		}
	}

	[Fact]
	public void ADuelSettlesThroughTheServer()
	{
		using (Play play = new Play("blackjack"))
		{
			Session s = play.Session;
			s.Click("Tournaments");
			s.Wait(0.5f);
			s.Click("DuelsTab");
			s.Wait(0.5f);
			Assert.Equal("950", s.Text("Duels/1_tournament/Prize"));
			s.Click("Duels/1_tournament");
			s.Wait(0.5f);
			Assert.Equal("Bronze Duel", s.Text("Details/Name"));
			Assert.Equal("2", s.Text("Details/Players"));
			Assert.Null(s.Find("Details/Place3"));
			s.Click("Details/Play");
			s.Wait(0.5f);
			Assert.Equal("500", s.Text("HUD/Credits"));

			// the table, at the duel's end: the player's score goes to the server, which answers with the other's
			TournamentManager.Instance.DuelEnd(500, 21);
			s.Wait(0.02f);
			Assert.Equal("Connecting...", s.Text("TournamentWin/Header"));
			Assert.True(s.WaitFor(() => s.Text("TournamentWin/Header") != "Connecting...", 10f));
			s.Wait(0.5f);
			bool won = s.Text("TournamentWin/Header").StartsWith("You BEAT House! (Score: ");
			Assert.Matches(@"^You (BEAT|lost to) House! \(Score: \d+\)$", s.Text("TournamentWin/Header"));
			Assert.Equal(won ? "950" : "0", s.Text("TournamentWin/Winnings"));
			s.Click("TournamentWin/Collect");
			s.Wait(2f);
			Assert.Equal(won ? "1,450" : "500", s.Text("HUD/Credits"));
			Assert.NotNull(s.Find("Duels/1_tournament"));
			string screen = s.Show();
			Assert.Matches(@"History/Grid/\w+_history/nameLabel: Bronze Duel\n", screen);
			Assert.Matches(@"History/Grid/\w+_history/rankLabel: " + (won ? 1 : 2) + @"\(2\)\n", screen);
		}
	}

	[Fact]
	public void TheHudShowsTheTablesExperienceRankUpBestScoresChipsAndHands()
	{
		string folder = Play.NewFolder();
		using (Play play = new Play("blackjack", folder))
		{
			Assert.Equal("0.00%", play.Session.Text("HUD/Experience"));
			// the table: a hand won 50 XP of the level's 100
			App.Player.experience += 50;
			App.Player.SaveState();
		}
		// a kept player's HUD shows their experience from the start
		using (Play play = new Play("blackjack", folder))
		{
			Session s = play.Session;
			ResourceManager hud = ResourceManager.Instance;
			s.Wait(1.5f);
			Assert.Equal("50.00%", s.Text("HUD/Experience"));
			Assert.Equal(0.5f, hud.expBar.sliderValue, 3);
			Assert.Equal("1", s.Text("HUD/Level"));

			// the table: 70 more reach level 2; the bar fills, the level changes and its reward slides in
			decimal credits = App.Player.credits;
			App.Player.level = 2;
			App.Player.experience = 20;
			Economy.setLevel(2);
			hud.SetExpBar(50f, 100f, 20f, Economy.xpNeeded, true);
			s.Wait(4f);
			Assert.Equal("2", s.Text("HUD/Level"));
			int reward = Economy.levelCreditBonus;
			Assert.Equal("+" + reward, s.Text("LevelUp/Amount"));
			Assert.Equal((20f / Economy.xpNeeded * 100f).ToString("0.00") + "%", s.Text("HUD/Experience"));
			s.Click("LevelUp/Collect");
			Assert.Equal(credits + reward, App.Player.credits);
			Assert.Null(s.Find("LevelUp"));

			// the table: a rank-up, with its reward; the popup counts it down when collected
			int rewarded = 0;
			RankUpEffect.RankUpEffectDelegate table = () => rewarded++;
			RankUpEffect.rankUpEffectComplete += table;
			try
			{
				hud.SetRankUpReward(250);
				hud.OpenRankUpPopUp();
				s.Wait(0.5f);
				Assert.Equal("+250", s.Text("RankUp/Amount"));
				s.Click("RankUp/Collect");
				s.Wait(1f);
				Assert.Equal(1, rewarded);
				s.Wait(3f);
				Assert.Null(s.Find("RankUp"));
			}
			finally
			{
				RankUpEffect.rankUpEffectComplete -= table;
			}

			// the table: the board shown again unlocks no achievement; a best score does
			GameObject board = s.Find("PersonalBest");
			board.SetActive(false);
			board.SetActive(true);
			Assert.DoesNotContain(AchievementsManager.BLACKJACK_HIGH_SCORE, GameServicesPlugin.UnlockedAchievements);
			// the table: the hands' scores; the board keeps the best three
			foreach (int score in new[] { 1500, 900, 2000, 100 })
				hud.UpdateHighScores(score);
			Assert.Contains(AchievementsManager.BLACKJACK_HIGH_SCORE, GameServicesPlugin.UnlockedAchievements);
			Assert.Equal(new[] { "2,000", "1,500", "900" }, new[] { 1, 2, 3 }.Select(i => s.Text("PersonalBest/Best" + i)));
			Assert.Equal(2000m, App.Player.Properties.highScores[0]);

			// the table: a hand's chips won, in the colour of their amount
			hud.ShowChipScore(750);
			s.Wait(0.5f);
			Assert.Equal("+750", s.Text("ChipScore/Label"));
			Assert.Contains("ChipScore/chipGreen: [chipGreen]", s.Show());

			// the table: three red chips bet, then lost to the dealer
			ChipLayout chips = UnityEngine.Object.FindObjectOfType<ChipLayout>();
			for (int i = 0; i < 3; i++)
				chips.Spawn(ChipLayout.E_CHIP_COLOR.RED);
			chips.SetChipValue(150);
			s.Wait(0.1f);
			Assert.Equal("150", s.Text("Felt/Chips/Amount"));
			Assert.Equal(3, chips.ChipsTableCount);
			Assert.Contains("Felt/Chips/chipRed: [chipRed]", s.Show());
			chips.GiveToDealer();
			s.Wait(0.5f);
			Assert.Null(s.Find("Felt/Chips/Amount"));
			Assert.DoesNotContain("chipRed", s.Show());

			// the table: the ace of diamonds and a king of clubs dealt to the player's hand, which wins
			HandLayout hand = UnityEngine.GameObject.Find("Hand").GetComponent<HandLayout>();
			foreach (int card in new[] { 0, 25 })
			{
				GameObject dealt = (GameObject)UnityEngine.Object.Instantiate(hand.testPrefab);
				dealt.transform.parent = hand.transform;
				dealt.GetComponent<PlayingCard>().card = card;
				hand.AddToHand(dealt);
			}
			hand.SetHandScore(21);
			hand.ShowWin();
			s.Wait(0.1f);
			Assert.Equal("21", s.Text("Felt/Hand/Score"));
			Assert.Equal("WIN", s.Text("Felt/Hand/SayBox/WinLose"));
			Assert.Equal(new[] { "A", "K" }, hand.handCards.Select(c => c.GetComponent<PlayingCard>().faceValueLabelTop.text));
			hand.ClearHand();
			s.Wait(0.1f);
			Assert.Null(s.Find("Felt/Hand/SayBox"));
		}
		Play.Delete(folder);
	}

	[Fact]
	public void TheStoreItsVipExtraAndTheScratchCardWorkAtTheTable()
	{
		using (Play play = new Play("blackjack"))
		{
			Session s = play.Session;
			s.Click("More");
			Assert.Equal("11,000", s.Text("Store/Packs/store_item_credits_2/Item/Amount"));
			Assert.Equal("$4.99", s.Text("Store/Packs/store_item_credits_2/Price/Price"));
			s.Click("Store/Packs/store_item_credits_2");
			s.Wait(1f);
			Assert.Equal("Purchase failed", s.Text("PurchaseFailed/Message"));
			Assert.Equal(1000m, App.Player.credits);
			s.Click("PurchaseFailed/OK");

			// charged (only a test can have the billing stand-in charge): the first purchase's VIP extra doubles it twice
			NativeBillingBridge.StoreCharges = sku => true;
			try
			{
				s.Click("Store/Packs/store_item_credits_2");
				s.Wait(1f);
			}
			finally
			{
				NativeBillingBridge.StoreCharges = null;
			}
			Assert.Equal(new[] { "ItemsGrantedWindow" }, s.Windows());
			Assert.Equal("+33000", s.Text("ItemsGrantedWindow/Credits/Amount"));
			Assert.Equal("VIP BONUS INCLUDED", s.Text("ItemsGrantedWindow/Vip"));
			Assert.Equal(VipHandler.CalculateVIPPointsFromPrice(4.99f), App.Player.VipPonts);
			s.Click("ItemsGrantedWindow/Collect");
			s.Wait(3f);
			Assert.Equal("34,000", s.Text("HUD/Credits"));
			s.Click("ScratchCard/Scratch");
			s.Wait(4f);
			decimal prize = decimal.Parse(s.Text("ScratchCard/Reward").TrimStart('+'), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture);
			s.Click("ScratchCard/Collect");
			s.Wait(3f);
			Assert.Equal(34000m + prize, App.Player.credits);
		}
	}
}
