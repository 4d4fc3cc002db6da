using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using pririto.plugins;
using pririto.storage;
using UnityEngine;
using Xunit;

// The rules under the settings: the notification times, the models that the server's data fills and the knobs
// that govern the game, the high-balance drain, the language chosen, and the save and restore round trip. They
// read and change the game's statics, so they run with the jobs, one at a time.
[Collection("Jobs")]
public class SettingsRules
{
	// The notifications of the type (of every type for ALL) that the game keeps scheduled in PlayerPrefs, soonest first.
	internal static List<LocalNotificationsPlugin.ScheduledNotification> Scheduled(NotificationType type)
	{
		return ((IList)MiniJSON.Json.Deserialize(PlayerPrefs.GetString("local_notifications_schedule", "[]"))).Cast<IDictionary>()
			.Select(n => new LocalNotificationsPlugin.ScheduledNotification { type = Enum.Parse<NotificationType>((string)n["type"]), message = (string)n["message"],
				fireDate = DateTime.Parse((string)n["fireDate"], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind) })
			.Where(n => type == NotificationType.ALL || n.type == type).OrderBy(n => n.fireDate).ToList();
	}

	static double Seconds(LocalNotificationsPlugin.ScheduledNotification n, DateTime from)
	{
		return Math.Round((n.fireDate - from).TotalSeconds);
	}

	[Fact]
	public void TheNotificationsAreScheduledAtTheTimesTheGameComputesAndNotWhenTheirKindIsOff()
	{
		using (Play play = SettingsJobs.Start())
		{
			// the daily reminders, scheduled at the start: one a day from the second day on, none about the club
			// for a player in none, and not again within the day
			List<LocalNotificationsPlugin.ScheduledNotification> daily = Scheduled(NotificationType.DAILY_REMINDER);
			Assert.Equal(new double[] { 2, 3, 4, 5 }, daily.Select(n => Math.Round((n.fireDate - DateTime.UtcNow).TotalDays)));
			Assert.All(daily, n => Assert.Contains(n.message, new[] { "Don’t waste your FREE CREDITS! Play NOW!", "FREE CREDITS: Have you collected yours?", "Can you beat your HIGH SCORE? Try it now!" }));
			ScheduleNotificationManager.scheduleLocalNotifications(NotificationType.DAILY_REMINDER);
			Assert.Equal(4, Scheduled(NotificationType.DAILY_REMINDER).Count);

			// the bonus: when it is ready again and at the reminder interval, five seconds after
			DateTime now = DateTime.UtcNow;
			GeneralBonusCollectWindow.BonusCollected();
			Assert.Equal(new double[] { GeneralBonusCollectWindow.BonusRefresh + 5, Economy.reminderIntervalSeconds + 5 }.OrderBy(x => x),
				Scheduled(NotificationType.BONUS_CREDITS).Select(n => Seconds(n, now)));

			// an egg: ten seconds before it hatches
			App.Player.Properties.AddEgg();
			DateTime hatch = App.Player.Properties.Eggs.Values.Max();
			Assert.Equal(hatch.AddSeconds(-10), Scheduled(NotificationType.EGG_HATCH).Single().fireDate);

			// a machine released in three days: at nine in the morning of that day, once
			LevelDefinition machine = ScriptableObject.CreateInstance<LevelDefinition>();
			machine.levelName = "Test" + Guid.NewGuid().ToString("N");
			machine.releaseDate = DateTime.Now.AddDays(3).ToString(CultureInfo.CurrentCulture);
			machine.SetupTimeDate();
			machine.SendNotification();
			machine.SendNotification();
			DateTime release = DateTime.Now.AddDays(3).Date.AddHours(9);
			Assert.Equal(release.ToUniversalTime(), Scheduled(NotificationType.NEW_MACHINE).Single().fireDate);

			// a kind that is off, or all of them off, is not scheduled
			LocalNotificationsPlugin.DisableNotification(NotificationType.EGG_HATCH);
			App.Player.Properties.AddEgg();
			Assert.Empty(Scheduled(NotificationType.EGG_HATCH));
			LocalNotificationsPlugin.DisableNotifications();
			GeneralBonusCollectWindow.BonusCollected();
			Assert.Empty(Scheduled(NotificationType.ALL));
		}
	}

	static readonly Dictionary<string, Type> Models = new Dictionary<string, Type> {
		{ "knobs", typeof(KnobsModel) }, { "specials", typeof(SpecialsModel) }, { "store_items", typeof(StoreItemsModel) },
		{ "power_items", typeof(PowerItemsModel) }, { "packages", typeof(PackagesModel) }, { "locations", typeof(LocationsModel) },
		{ "promotions", typeof(PromotionsModel) }, { "scrapbooks", typeof(ScrapbooksModel) } };

	[Fact]
	public void TheServersDataFillsEachModelAndALaterAnswerUpdatesIt()
	{
		using (Play play = SettingsJobs.Start())
		{
			foreach (KeyValuePair<string, Type> model in Models)
			{
				DataModel data = App.Storage.getModel(model.Key);
				Assert.IsType(model.Value, data);
				Assert.NotEmpty(data.getData());
			}
			KnobsModel knobs = App.Storage.getKnobs();
			Assert.False(knobs.IsRNGGodEnabled());
			Assert.Equal(50000000, knobs.highBalanceThreshold());
			Assert.Equal(12, knobs.ftuxBetChangeCount());
			Assert.Equal("vip@pririto.example", knobs.getVipEmailAddress());

			// an update replaces the model's data; the update prompt's knob is kept for the next start
			App.Storage.update(new Dictionary<string, object> { { "knobs", new Dictionary<string, object> {
				{ "rnggod", new Dictionary<string, object> { { "masterenable", true }, { "highbalancethreshold", 5000 }, { "highbalancedrain", 1.0 } } },
				{ "update_prompt", new Dictionary<string, object> { { "enabled", true }, { "version", "2.0.0" } } } } } }, 2);
			Assert.Same(knobs, App.Storage.getKnobs());
			Assert.True(knobs.IsRNGGodEnabled());
			Assert.Equal(5000, knobs.highBalanceThreshold());
			Assert.Equal(12, knobs.ftuxBetChangeCount());
			Assert.Equal("2.0.0", new JsonDictionary(MiniJSON.Json.Deserialize(PlayerPrefs.GetString("update_prompt")) as IDictionary).getString("version", ""));
		}
	}

	// The high-balance drain: on a machine with power spins, a balance of highBalanceFactor or more loses at
	// highBalanceBleedRate (here every spin).
	[Theory]
	[InlineData(false, 0, false)]
	[InlineData(true, -1, false)]
	[InlineData(true, 0, true)]
	public void HighBalancesOnMachinesWithPowerSpinsAreDrained(bool powerSpins, int overFactor, bool loss)
	{
		using (Play play = SettingsJobs.Start())
		{
			float rate = SlotsRNGGod.highBalanceBleedRate;
			SlotsRNGGod.highBalanceBleedRate = 1f;
			try
			{
				SlotMachine machine = new ReelsOneSlotMachine();
				SlotsEngine.Instance.hasPowerSpins = powerSpins;
				App.Player.SetCredits(SlotsRNGGod.highBalanceFactor + overFactor);
				Assert.Equal(loss, (bool)typeof(SlotMachine).GetMethod("highBalanceLoss", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(machine, null));
			}
			finally
			{
				SlotsRNGGod.highBalanceBleedRate = rate;
			}
		}
	}

	[Theory]
	[InlineData("9.0.0", false, 1, true)]
	[InlineData("1.0.0", false, 1, false)]
	[InlineData("0.9.5", true, 1, false)]
	[InlineData("9.0.0", false, 2, false)]
	[InlineData("9.0.0", true, 2, true)]
	public void TheUpdatePromptAsksOnAnOlderBuildOnceAVersionOrEachTimeWhenForced(string version, bool force, int asks, bool shownAtLastAsk)
	{
		using (Play play = SettingsJobs.Start())
		{
			JsonDictionary knob = new JsonDictionary(new Dictionary<string, object> { { "enabled", true }, { "version", version }, { "force", force }, { "message", "Update now" }, { "url", "market://x" } });
			for (int i = 0; i < asks; i++)
			{
				if (ConnectionlessPopupManager.GetWindow<UpdateAppPrompt>().gameObject.activeSelf) NGUITools.SetActive(ConnectionlessPopupManager.GetWindow<UpdateAppPrompt>().gameObject, false);
				play.Session.Wait(0.5f);
				UpdatePrompt.Init(knob);
				play.Session.Wait(0.5f);
			}
			Assert.Equal(shownAtLastAsk, play.Session.Windows().Contains("UpdateAppPrompt"));
		}
	}

	[Fact]
	public void AChosenLanguageWithATableIsKeptAndOneWithoutBecomesEnglish()
	{
		using (Play play = SettingsJobs.Start())
		{
			// the language from the device, or chosen: one with a table is kept, one without becomes English
			SetLanguageFromOS device = UnityEngine.Object.FindObjectOfType<SetLanguageFromOS>();
			PlayerPrefs.SetString("i18n", "English");
			device.SetupLanguage();
			Assert.Equal("English", Localization.instance.currentLanguage);
			PlayerPrefs.SetString("i18n", "pt-BR");
			device.SetupLanguage();
			Assert.Equal("en", Localization.instance.currentLanguage);
		}
	}

	[Fact]
	public void RestoringBringsBackTheSavedLevelCreditsAndKeysUnderTheSavedIdAndAWrongCodeChangesNothing()
	{
		string saved = Play.NewFolder(), fresh = Play.NewFolder();
		string id, support, linkCode;
		using (Play play = SettingsJobs.Start(saved))
		{
			App.Player.level = 7;
			App.Player.SetCredits(123456);
			App.Player.Properties.keys = 17;
			ServerHandler.Instance.RequestDataFlush(false);
			play.Session.Wait(2f);
			id = App.Player.id;
			support = App.Player.support;
			linkCode = App.Player.linkCode;
		}
		System.IO.File.Copy(System.IO.Path.Combine(saved, "gameserver.json"), System.IO.Path.Combine(fresh, "gameserver.json"));
		using (Play play = SettingsJobs.Start(fresh))
		{
			Assert.NotEqual(id, App.Player.id);
			SaveGameManager.Instance.AddObserverImport();
			ServerHandler.Instance.importProgress(support, linkCode.ToLowerInvariant());
			play.Session.Wait(2f);
			Assert.Equal(id, App.Player.id);
			Assert.Equal(7, App.Player.level);
			Assert.Equal(123456m, App.Player.credits);
			Assert.Equal(17, App.Player.Properties.keys);
			ServerHandler.Instance.importProgress(support, "WRONG1");
			play.Session.Wait(2f);
			Assert.Equal("Restore failed", play.Session.Text("ErrorPopup/Title"));
			Assert.Equal(id, App.Player.id);
		}
		Play.Delete(saved);
		Play.Delete(fresh);
	}
}
