/*
 * Checks the progression formulas directly, through the game's static classes. Most tests open a
 * fresh Play so that App.Player, PlayerPrefs and storage belong to a new player with 1,000
 * credits. The level table and VIP points are checked without one. Where a test needs a changed
 * state, it writes that state straight into the player, PlayerPrefs or storage and then reads the
 * result.
 */
using System;
using System.Collections.Generic;
using Xunit;

// The rules under progression: experience to level, the timed bonus, VIP levels, unlock levels. They read and
// change the game's statics, so they run with the jobs, one at a time.
[Collection("Jobs")]
public class ProgressionRules
{
	[Theory]
	[InlineData(10, 10000, 58)]
	[InlineData(11, 12000, 59)]
	[InlineData(202, 394000, 250)]
	public void EachLevelNeedsItsExperienceAndPaysItsCredits(int level, int xpNeeded, int levelCredits)
	{
		// setLevel sets the xpNeeded and levelCreditBonus statics that the level-up code reads
		// later.
		Economy.setLevel(level);
		Assert.Equal(xpNeeded, Economy.xpNeeded);
		Assert.Equal(levelCredits, Economy.levelCreditBonus);
	}

	[Fact]
	public void SpendingCreditsEarnsExperienceThatCarriesOverLevels()
	{
		using (Play play = new Play("slots"))
		{
			// Spending 855 of the credits takes a new player to level 2 with 0.035 experience left
			// over.
			PlayerScore.Instance.SetCredits(20000);
			PlayerScore.Instance.RemoveCredits(855);
			Assert.Equal(2, App.Player.level);
			Assert.Equal(0.035m, App.Player.experience);
			// 1,170 more: levels 3 (200) and 4 (400), with 570.035 towards level 5 (800)
			PlayerScore.Instance.RemoveCredits(10000);
			Assert.Equal(4, App.Player.level);
			Assert.Equal(570.035m, App.Player.experience);
			// After reaching level 4, the requirement is the one for level 5.
			Assert.Equal(800, Economy.xpNeeded);
		}
	}

	[Theory]
	[InlineData(1, 20)]
	[InlineData(15, 300)]
	[InlineData(16, 310)]
	[InlineData(65, 800)]
	[InlineData(66, 805)]
	public void EachBonusRaiseAddsTwentyThenTenThenFive(int raises, int increase)
	{
		using (Play play = new Play("slots"))
		{
			// The number of raises is read from PlayerPrefs: 15 raises of 20 make 300, the next 50
			// raises of 10 make 800 in total, and each raise after that adds 5, as 805 at 66
			// raises shows.
			UnityEngine.PlayerPrefs.SetInt("player_bonus_increase", raises);
			Assert.Equal(increase, ChooseBonusReward.BonusIncreaseAmount);
			// The daily bonus is the base 200 plus the total of the raises.
			Assert.Equal(200 + increase, GeneralBonusCollectWindow.CreditsBonus);
		}
	}

	// The specials on today, all day.
	static Dictionary<string, object> SpecialsToday(params string[] ids)
	{
		// Builds specials keyed by id, each active today from hour 0 to hour 24, in the form that
		// the specials model is updated with.
		Dictionary<string, object> specials = new Dictionary<string, object>();
		foreach (string id in ids)
			specials[id] = new Dictionary<string, object> { { "id", id }, { "weekday", DateTime.Now.DayOfWeek.ToString() }, { "start_hour", 0 }, { "end_hour", 24 } };
		return specials;
	}

	[Theory]
	[InlineData(false, false, false, 200, 4)]
	[InlineData(true, false, false, 400, 4)]
	[InlineData(false, true, false, 200, 2)]
	[InlineData(true, true, false, 400, 2)]
	[InlineData(false, false, true, 200, 2)]
	public void TheBonusAmountAndTimerFollowTheSpecials(bool doubleBonus, bool everyTwoHours, bool halfTimePurchased, int amount, int hours)
	{
		using (Play play = new Play("slots"))
		{
			List<string> ids = new List<string>();
			if (doubleBonus) ids.Add(SpecialsManager.double_bonus_collect);
			if (everyTwoHours) ids.Add(SpecialsManager.bonus_each_2_hours);
			// Puts the chosen specials into the game's storage before the bonus values are read.
			App.Storage.getModel(SpecialsManager.SPECIALS).update(SpecialsToday(ids.ToArray()), 2);
			UnityEngine.PlayerPrefs.SetInt("player_half_bonus_time", halfTimePurchased ? 1 : 0);

			Assert.Equal(amount, GeneralBonusCollectWindow.CreditsBonus);
			// One minute short of the refresh cannot collect, and one minute past it can; for
			// example, with the four-hour refresh, 3:59 after the last collection is too soon and
			// 4:01 is not.
			App.Player.last_daily_credits = DateTime.UtcNow.AddHours(-hours).AddMinutes(1);
			Assert.False(GeneralBonusCollectWindow.GetCollectState());
			App.Player.last_daily_credits = DateTime.UtcNow.AddHours(-hours).AddMinutes(-1);
			Assert.True(GeneralBonusCollectWindow.GetCollectState());
		}
	}

	[Theory]
	[InlineData(4.99f, 455)]
	[InlineData(250f, 26801)]
	public void PurchasesEarnVipPointsByPrice(float price, int points)
	{
		// For example, 4.99 earns 455 points.
		Assert.Equal(points, VipHandler.CalculateVIPPointsFromPrice(price));
	}

	[Theory]
	[InlineData(1375, 0, 0f)]
	[InlineData(1376, 1, 0.2f)]
	public void TheVipLevelFollowsThePoints(int points, int level, float loginBonus)
	{
		using (Play play = new Play("slots"))
		{
			// 1,376 points is the first count at VIP level 1, with its 20% login bonus; 1,375 is
			// still level 0.
			App.Player.VipPonts = points;
			Assert.Equal(level, VipHandler.Instance.GetVIPLevel());
			Assert.Equal(loginBonus, VipHandler.Instance.GetLoginBonusPercentByLevel());
		}
	}

	[Fact]
	public void AFirstPurchaseTriplesThePackAndItsPointsRaiseTheVipLevel()
	{
		using (Play play = new Play("slots"))
		{
			PurchaseModel pack = new PurchaseModel { Id = "pack_credits2", PurchaseType = Consumable.credits, SalePrice = 4.99f, Credits = 9200 };
			VipHandler.Instance.ProcessPurchase(ref pack);
			// On a first purchase the added credits are 18,400, twice the pack's 9,200, and only
			// those reach the player: 1,000 plus 18,400.
			Assert.Equal(18400, pack.VipAddedCredits);
			Assert.Equal(1000 + 18400, App.Player.credits);
			Assert.Equal(455, App.Player.VipPonts);
			// With a purchase now on record, three more purchases of the pack add 455 points each:
			// 4 × 455 = 1,820, more than 1,376, so VIP level 1.
			App.Player.TotalPurchase = 4.99f;
			for (int i = 0; i < 3; i++)
				VipHandler.Instance.ProcessPurchase(ref pack);
			Assert.Equal(4 * 455, App.Player.VipPonts);
			Assert.Equal(1, VipHandler.Instance.GetVIPLevel());
		}
	}

	[Theory]
	[InlineData(1, "ReelsOne", false, false)]
	[InlineData(2, "Stacked", true, false)]
	[InlineData(5, "Knight", true, true)]
	[InlineData(23, null, true, true)]
	public void EachLevelUnlocksItsMachineAndFeatures(int level, string machine, bool happyHour, bool networkBonus)
	{
		using (Play play = new Play("slots"))
		{
			App.Player.level = level;
			// The OnLevelUp notification makes the game react to the new level before the unlocks
			// are checked; level 23 unlocks no machine, hence null.
			NotificationCenter.DefaultCenter.PostNotification(null, "OnLevelUp");
			Assert.Equal(machine, LevelManager.getNewlyUnlockedMachine(level));
			Assert.Equal(happyHour, FeatureLocker.IsFeatureUnlocked("HAPPY HOUR", 0));
			Assert.Equal(networkBonus, MoreGamesBonusManager.CanShowMoreGames);
		}
	}
}
