/*
 * Tests of the blackjack rules, reached by driving the shared singletons directly. GoalsAt and Day
 * set the player's level, post the level-up notification and then build the day's goals. GoalsAt
 * lets the game pick the goals; Day loads them from fixed ids through Picked. Goal then finds one
 * of them by id across the three pages. Each test works inside a Play, so App.Player and
 * DailyGoalsManager.Instance start from a new player's state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

// The rules under the blackjack jobs: the daily goals' conditions, picks and progress, and the tournaments' places,
// prizes and settlement.
[Collection("Jobs")]
public class BlackjackRules
{
	static DailyGoalsManager GoalsAt(int level)
	{
		// The level is set and the notification posted before the refresh, in that order, so the
		// refresh runs for the new level; every caller gets the same singleton back.
		App.Player.level = level;
		NotificationCenter.DefaultCenter.PostNotification(null, "OnLevelUp");
		DailyGoalsManager.Instance.RefreshDailyGoals();
		return DailyGoalsManager.Instance;
	}

	// The game's goals of those ids (one a page), so that the day's are those.
	class Picked : GoalSet
	{
		/// <summary>
		/// Every id must exist in the full set, or First throws; the order of the ids is the order
		/// in which the goals are added.
		/// </summary>
		readonly string[] ids;

		public Picked(params string[] ids) { this.ids = ids; }

		/// <summary>
		/// Loads the complete goal set and copies out, for each id, the first goal with that
		/// identifier; a repeated id adds that goal twice.
		/// </summary>
		public override void LoadDefinition()
		{
			BlackjackGoalSet all = new BlackjackGoalSet();
			all.LoadDefinition();
			foreach (string id in ids)
				AddGoal(all.Goals.First(g => g.identifier == id));
		}
	}

	static DailyGoalsManager Day(params string[] ids)
	{
		// Level 7 is the lowest level with daily goals (see the first test), so the picked goals
		// are always initialised.
		App.Player.level = 7;
		NotificationCenter.DefaultCenter.PostNotification(null, "OnLevelUp");
		DailyGoalsManager.Instance.InitDailyGoals(new Picked(ids), new BlackjackDailyGoalHelper());
		return DailyGoalsManager.Instance;
	}

	static GoalInfo Goal(string id)
	{
		// Searches pages 0 to 2; Single throws if no page holds the id or more than one does, so
		// the picked ids must be distinct.
		return Enumerable.Range(0, 3).Select(i => DailyGoalsManager.Instance.getCurrentGoalInfo(i)).Single(g => g.identifier == id);
	}

	[Fact]
	public void AGoalIsOfferedOnlyWhenItsConditionsHold()
	{
		using (new Play("blackjack"))
		{
			BlackjackDailyGoalHelper helper = new BlackjackDailyGoalHelper();
			// Null or empty conditions are always met.
			Assert.True(helper.availableConditions("any", null));
			Assert.True(helper.availableConditions("any", new string[0]));
			Assert.True(helper.availableConditions(BlackjackGoalSet.GOAL_SUBSCRIBE_BY_EMAIL, new[] { "email", "non_purchaser" }));
			// no Twitter on this device; Facebook is signed out, so it offers to log in, not to invite
			Assert.False(helper.availableConditions(BlackjackGoalSet.GOAL_POST_A_TWEET, new[] { "twitter", "non_purchaser" }));
			Assert.True(helper.availableConditions(BlackjackGoalSet.GOAL_FACEBOOK_ACTION, new[] { "login_facebook", "non_purchaser" }));
			Assert.False(helper.availableConditions(BlackjackGoalSet.GOAL_FACEBOOK_ACTION, new[] { "invite_facebook", "non_purchaser" }));
			// A known email fails the email condition; once it is cleared, a purchase of 4.99
			// fails the non_purchaser condition instead.
			App.Player.Email = "player@example.com";
			Assert.False(helper.availableConditions(BlackjackGoalSet.GOAL_SUBSCRIBE_BY_EMAIL, new[] { "email", "non_purchaser" }));
			App.Player.Email = string.Empty;
			App.Player.TotalPurchase = 4.99f;
			Assert.False(helper.availableConditions(BlackjackGoalSet.GOAL_SUBSCRIBE_BY_EMAIL, new[] { "email", "non_purchaser" }));

			// below level 7 there are no daily goals
			Assert.False(GoalsAt(6).isInitialized);
			Assert.True(GoalsAt(7).isInitialized);
		}
	}

	[Fact]
	public void EachDaysGoalsAreOneAPageWithATargetTheirDefinitionAllows()
	{
		using (new Play("blackjack"))
		{
			DailyGoalsManager goals = GoalsAt(7);
			BlackjackGoalSet set = new BlackjackGoalSet();
			set.LoadDefinition();
			BlackjackDailyGoalHelper helper = new BlackjackDailyGoalHelper();
			// Forty rerolls, so that a wide spread of random picks is checked against the
			// definitions.
			for (int day = 0; day < 40; day++)
			{
				goals.QAHACKResetRandomDailyGoals();
				for (int page = 1; page <= 3; page++)
				{
					GoalInfo goal = goals.getCurrentGoalInfo(page - 1);
					// The definition must match both the identifier and the page on which the goal
					// was drawn.
					GoalInfo definition = set.Goals.First(g => g.identifier == goal.identifier && g.page == page);
					Assert.True(App.Player.level >= definition.minLevel);
					Assert.True(helper.availableConditions(goal.identifier, definition.conditions));
					Assert.Equal(0m, goal.progress);
					// Targets come in three forms: a list such as "3,5,8", where the value must be
					// one of the entries; a range such as "5-10", checked inclusively, so any
					// value from 5 through 10 passes; or a single number, which must match
					// exactly.
					if (definition.targets.Contains(","))
						Assert.Contains(goal.currentGoalValue.ToString(), definition.targets.Split(','));
					else if (definition.targets.Contains("-"))
						Assert.InRange(goal.currentGoalValue, int.Parse(definition.targets.Split('-')[0]), int.Parse(definition.targets.Split('-')[1]));
					else
						Assert.Equal(int.Parse(definition.targets), goal.currentGoalValue);
					// A goal with a win_adove parameter shows that amount in its text; any other
					// goal shows its target value.
					object shown = goal.parameters.ContainsKey("win_adove") ? goal.parameters["win_adove"] : goal.currentGoalValue;
					Assert.Equal(string.Format(Localization.Localize(goal.identifier), shown), goal.description);
				}
				// the tournaments' goal waits for level 8, the side bets' for level 3
				Assert.NotEqual(BlackjackGoalSet.GOAL_PLAY_TOURNAMENTS, goals.getCurrentGoalInfo(1).identifier);
			}
		}
	}

	/// <summary>
	/// Both starts in the next test use these ids, so the second start sees the same three goals.
	/// </summary>
	static readonly string[] Ids = { BlackjackGoalSet.GOAL_COLLECT_BONUS_CREDITS, BlackjackGoalSet.GOAL_SUBSCRIBE_BY_EMAIL, BlackjackGoalSet.GOAL_WIN_SIDEBET_ABOVE_X };

	[Fact]
	public void OnlyMatchingEventsMoveAGoalAndTheRewardIsPaidOnceWhenAllAreDone()
	{
		string folder = Play.NewFolder();
		using (new Play("blackjack", folder))
		{
			DailyGoalsManager goals = Day(Ids);
			// The day's side-bet threshold, drawn between 10,000 and 25,000.
			int above = (int)Goal(BlackjackGoalSet.GOAL_WIN_SIDEBET_ABOVE_X).parameters["win_adove"];
			Assert.InRange(above, 10000, 25000);

			// another item, another type, another action, a side bet won below the day's amount: nothing
			DailyGoalsManager.sendEvent(GoalType.Collect, GoalItem.Hand, 1m);
			DailyGoalsManager.sendEvent(GoalType.Play, GoalItem.BonusCollect, 1m);
			DailyGoalsManager.sendEvent(GoalType.Action, 0, 0m, BlackjackGoalSet.GOAL_POST_A_TWEET);
			DailyGoalsManager.sendEvent(GoalType.Collect, GoalItem.SideBet, 1m, null, true, new Dictionary<string, object> { { "win_adove", above - 1 } });
			// A side bet sent with no parameters does not count either.
			DailyGoalsManager.sendEvent(GoalType.Collect, GoalItem.SideBet, 1m);
			Assert.Equal(0, goals.completedGoals);

			DailyGoalsManager.sendEvent(GoalType.Collect, GoalItem.BonusCollect, 1m);
			DailyGoalsManager.sendEvent(GoalType.Action, 0, 0m, BlackjackGoalSet.GOAL_SUBSCRIBE_BY_EMAIL);
			Assert.Equal(2, goals.completedGoals);
			// With only two of the three goals done, collecting pays nothing: the flag stays false
			// and the credits stay at the new player's 1000.
			goals.collectReward();
			Assert.False(goals.RewardCollected);
			Assert.Equal(1000m, App.Player.credits);
		}
		// the day's goals and their progress are kept
		using (new Play("blackjack", folder))
		{
			// Same folder, so the saved progress of two completed goals is loaded back.
			DailyGoalsManager goals = Day(Ids);
			Assert.Equal(2, goals.completedGoals);
			int above = (int)Goal(BlackjackGoalSet.GOAL_WIN_SIDEBET_ABOVE_X).parameters["win_adove"];
			Assert.Equal("Win a side bet of more than " + above, Goal(BlackjackGoalSet.GOAL_WIN_SIDEBET_ABOVE_X).description);
			// A win exactly equal to the threshold completes the goal.
			DailyGoalsManager.sendEvent(GoalType.Collect, GoalItem.SideBet, 1m, null, true, new Dictionary<string, object> { { "win_adove", above } });
			Assert.Equal(3, goals.completedGoals);
			Assert.Equal(650, goals.TotalReward);
			// The second collect adds nothing: 1000 + 650 = 1650.
			goals.collectReward();
			goals.collectReward();
			Assert.True(goals.RewardCollected);
			Assert.Equal(1650m, App.Player.credits);
		}
		Play.Delete(folder);
	}

	[Fact]
	public void TheGoalsChangeWithTheDay()
	{
		using (new Play("blackjack"))
		{
			DailyGoalsManager goals = GoalsAt(7);
			goals.QAHACKCompleteAllGoals();
			goals.collectReward();
			Assert.True(goals.RewardCollected);
			TimeSpan left = goals.remainTime();
			// The time left runs out on tomorrow's date, so the goals turn over at local midnight.
			Assert.Equal(DateTime.Now.Date.AddDays(1), (DateTime.Now + left).Date);
			// The cheat shifts the simulated date; ResetDays in the finally block restores the
			// real date even if an assertion fails, so later tests are unaffected.
			DateTimeCheat cheat = new GameObject("DateTimeCheat").AddComponent<DateTimeCheat>();
			try
			{
				cheat.AddDays(1);
				Assert.False(goals.RewardCollected);
				Assert.Equal(0, goals.completedGoals);
				Assert.True(goals.isInitialized);
			}
			finally
			{
				cheat.ResetDays(null);
			}
		}
	}

	// The tournaments' panel for a buy-in: the pool and XP, and the first four places' prizes and XP.
	[Theory]
	[InlineData(500, "45,000", "8,250", new[] { "10,000", "6,000", "3,000", "1,500" }, new[] { "2,500", "2,000", "1,500", "1,000" })]
	public void ATournamentsPrizesAreItsPlacesShareOfNinetyBuyIns(int fee, string pool, string xp, string[] prizes, string[] xps)
	{
		using (Play play = new Play("blackjack"))
		{
			Session s = play.Session;
			App.Player.AddCredits(fee);
			s.Click("Tournaments");
			s.Wait(0.5f);
			// The plate is named by the "order" of the tournament entry whose fee string matches,
			// followed by "_tournament".
			string plate = BlackjackApp.Data.tournaments.First(t => (string)t["fee"] == fee.ToString())["order"] + "_tournament";
			Assert.Equal(pool, s.Text(plate + "/Prize"));
			Assert.Equal(xp, s.Text(plate + "/XP"));
			s.Click(plate);
			s.Wait(0.5f);
			Assert.Equal(prizes, Enumerable.Range(1, 4).Select(p => s.Text("Details/Place" + p + "/Prize/Credits")));
			Assert.Equal(xps, Enumerable.Range(1, 4).Select(p => s.Text("Details/Place" + p + "/Prize/XP")));
		}
		// the hundred places (1, 2, 3-4, 5-10, 11-50) share the pool less the rake
		float[] mults = Blackjack.tournamentPayoutMults;
		// Multipliers 0 to 9 cover places 1 to 10, and multiplier 10 is paid to each of the 40
		// places from 11 to 50. Together they must total 90 buy-ins, which at 500 is the 45,000
		// pool; the first place's 10,000 is 20 buy-ins. The check holds to three decimal places.
		Assert.Equal(90f, mults.Take(10).Sum() + 40 * mults[10], 3);
	}

	[Theory]
	[InlineData(1, "1st")]
	[InlineData(2, "2nd")]
	[InlineData(3, "3rd")]
	[InlineData(4, "4th")]
	[InlineData(11, "11th")]
	[InlineData(12, "12th")]
	[InlineData(13, "13th")]
	[InlineData(21, "21st")]
	public void APlaceIsShownAsItsOrdinal(int place, string shown)
	{
		Ordinal ordinal = new GameObject("Ordinal").AddComponent<Ordinal>();
		// The component writes to this label, which is added to the same object; a place of 21
		// gives "21st", while 11 to 13 take "th".
		ordinal.ordinalLabel = ordinal.gameObject.AddComponent<UILabel>();
		ordinal.SetOrdinalString(place);
		Assert.Equal(shown, ordinal.ordinalLabel.text);
		// No Play owns this object, so it is destroyed here.
		UnityEngine.Object.DestroyImmediate(ordinal.gameObject);
	}

	// The server's answer to a duel at 1,000: a win pays 1.9 buy-ins and twice the buy-in in XP, a loss the buy-in in
	// XP; both go to the history as the duel's.
	[Theory]
	[InlineData(true, "You BEAT Player 7! (Score: 300)", "1,900", "2000", "1(2)")]
	[InlineData(false, "You lost to Player 7! (Score: 300)", "0", "1000", "2(2)")]
	public void ADuelsAnswerSettlesItAndGoesToTheHistory(bool winner, string header, string winnings, string xp, string rank)
	{
		using (Play play = new Play("blackjack"))
		{
			Session s = play.Session;
			TournamentManager manager = TournamentManager.Instance;
			// The duel's name and buy-in are set before the answer arrives, because the window and
			// the history entry take their values from the manager.
			manager.lastDuelName = "Silver Duel";
			manager.endBuyin = 1000;
			// The score is passed as a long, 300L.
			manager.DuelEndResponse("PUT", new Dictionary<string, object> { { "success", true }, { "winner", winner }, { "dueler", "Player 7" }, { "dueler_score", 300L } });
			TournamentWin win = ConnectionlessPopupManager.GetWindow<TournamentWin>();
			Assert.Equal(header, win.header.text);
			Assert.Equal(winnings, win.winningsLabel.text);
			Assert.Equal(xp, win.expLabel.text);
			Dictionary<string, object> entry = BlackjackApp.Data.tournamentHistory.Last();
			Assert.Equal("Silver Duel", entry["name"]);
			s.Click("Tournaments");
			s.Wait(0.5f);
			// The rank reads 1 of 2 after a win and 2 of 2 after a loss.
			Assert.Contains("rankLabel: " + rank, s.Show());
		}
	}

	// The timed bonus: 200 plus the raises chosen at level-ups (20 each for the first 15, then 10), every four hours
	// (two with the bonus doubler), three times over every fifth time; on the tests' day, which has no special.
	[Theory]
	[InlineData(0, 0, 0, 200)]
	[InlineData(0, 1, 0, 200)]
	[InlineData(2, 0, 4, 720)]
	public void TheTimedBonusIsItsBaseWithTheRaisesEveryFourHours(int raises, int doubler, int collected, int amount)
	{
		using (Play play = new Play("blackjack"))
		{
			// Both preferences are written before the timer is read; a doubler value of 1 halves
			// the wait to two hours.
			PlayerPrefs.SetInt("player_bonus_increase", raises);
			PlayerPrefs.SetInt("player_half_bonus_time", doubler);
			App.Player.bonuses_collected = collected;
			int hours = doubler == 1 ? 2 : 4;
			Assert.Equal(hours * 3600, BonusCollectEffect.BonusRefresh);
			// Thirty seconds before the refresh, the timer must show between 0:00:20 and 0:00:39.
			App.Player.last_daily_credits = DateTime.UtcNow.AddHours(-hours).AddSeconds(30);
			play.Session.Wait(1f);
			Assert.Matches(@"^0:00:[23]\d$", play.Session.Text("Bonus/Timer"));
			// One second past the refresh the bonus is ready. With two raises and four earlier
			// collections, this fifth collection pays (200 + 2 × 20) × 3 = 720, so the credits
			// become 1720.
			App.Player.last_daily_credits = DateTime.UtcNow.AddHours(-hours).AddSeconds(-1);
			play.Session.Wait(1f);
			Assert.Equal(amount.ToString(), play.Session.Text("Bonus/Amount"));
			play.Session.Click("Bonus/Collect");
			Assert.Equal(1000m + amount, App.Player.credits);
		}
	}
}
