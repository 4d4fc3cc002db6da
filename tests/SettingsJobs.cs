/*
 * Plays the slots game through a Session from its start. It opens the settings window and works
 * its switches, services, help buttons and popups the way a player taps them, then checks both the
 * screen text and the game's statics. Tests that start twice on one data folder check that a
 * choice made in the first run is still there in the second. Tests that change process-wide state,
 * such as the screen size or the server's content folder, put it back in a finally block. The
 * helpers Shown, Text, Machines and Lights each read the text dump from Session.Show, where a line
 * holds an object path, a colon and what that object shows.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using EngineLoop;
using Host;
using pririto.plugins;
using UnityEngine;
using Xunit;

// The settings and services, played from the start as a player would.
[Collection("Jobs")]
public class SettingsJobs
{
	/// <summary>
	/// The window's name as Session.Windows lists it once the settings are open.
	/// </summary>
	const string Settings = "SettingsWindow";

	// A start of the slots game in the folder.
	public static Play Start(string folder = null)
	{
		// Tests that restart pass the same folder to both starts, so the second Play reads what
		// the first saved; the others pass none.
		return new Play("slots", folder);
	}

	/// <summary>
	/// Taps Settings, waits half a second for the window to appear, and fails the test if it is not
	/// listed. It returns the Play's own session, so callers may ignore the result.
	/// </summary>
	static Session OpenSettings(Play play)
	{
		Session s = play.Session;
		Assert.True(s.Click("Settings"));
		s.Wait(0.5f);
		Assert.Contains(Settings, s.Windows());
		return s;
	}

	static bool Shown(Session s, string path)
	{
		// The colon after the path keeps a name such as Sound/On from matching a longer name that
		// only begins with it.
		return s.Show().Contains(path + ":");
	}

	[Fact]
	public void TheSoundSwitchTurnsTheSoundOffAndTheChoiceHoldsAfterARestart()
	{
		// A fresh folder that both starts share, so the second start sees the saved sound choice;
		// deleted at the end.
		string folder = Play.NewFolder();
		using (Play play = Start(folder))
		{
			Session s = OpenSettings(play);
			// The On child is listed only while the sound is on. One tap hides it and sets both
			// the engine's listener volume and NGUI's sound volume to zero.
			Assert.True(Shown(s, "Sound/On"));
			s.Click("Sound");
			Assert.False(Shown(s, "Sound/On"));
			Assert.Equal(0f, AudioListener.volume);
			Assert.Equal(0f, NGUITools.soundVolume);
		}
		using (Play play = Start(folder))
		{
			// This is checked before settings open, so the saved choice is applied at start and
			// not when the window opens.
			Assert.Equal(0f, AudioListener.volume);
			Session s = OpenSettings(play);
			Assert.False(Shown(s, "Sound/On"));
			s.Click("Sound");
			Assert.True(Shown(s, "Sound/On"));
			Assert.Equal(1f, AudioListener.volume);
		}
		Play.Delete(folder);
	}

	[Fact]
	public void AChosenLanguageHoldsAfterARestart()
	{
		string folder = Play.NewFolder();
		using (Play play = Start(folder))
		{
			// the device tells no language of its own: the texts are in English
			Assert.Equal("en", Localization.instance.currentLanguage);
			Session s = OpenSettings(play);
			s.Click("SaveProgress");
			s.Wait(1f);
			// The save popup's Info line begins with the support id, and the popup is closed
			// before the language list is opened.
			Assert.StartsWith("Support Id: ", s.Text("SaveProgressPopUp/Info"));
			s.Click("SaveProgressPopUp/Close");
			s.Click("LANGUAGE");
			// The Check child of the current language reads [checked].
			Assert.Equal("[checked]", Text(s, "Languages/English/Check"));
			s.Click("English");
			s.Wait(1f);
			// Tapping English changes currentLanguage from "en" to "English" and closes the list,
			// so Find returns null.
			Assert.Equal("English", Localization.instance.currentLanguage);
			Assert.Null(s.Find("Languages"));
		}
		using (Play play = Start(folder))
		{
			// After the restart the chosen "English" is kept rather than the device default "en".
			Assert.Equal("English", Localization.instance.currentLanguage);
			Session s = OpenSettings(play);
			s.Click("LANGUAGE");
			Assert.Equal("[checked]", Text(s, "Languages/English/Check"));
		}
		Play.Delete(folder);
	}

	// What the object at the path shows.
	static string Text(Session s, string path)
	{
		// Trims each dump line and takes the first that contains "/" + path + ": ", returning what
		// follows the first ": ". For example, "UI/Languages/English/Check: [checked]" gives
		// "[checked]". The result is null when no line matches.
		return s.Show().Split('\n').Select(l => l.Trim()).Where(l => l.Contains("/" + path + ": ")).Select(l => l.Substring(l.IndexOf(": ") + 2)).FirstOrDefault();
	}

	[Fact]
	public void TurningTheScreenSwitchesTheLayoutsBetweenPortraitAndLandscape()
	{
		using (Play play = Start())
		{
			Session s = play.Session;
			// The carousel's transform and the landscape count of tiles are taken before the
			// screen turns.
			Transform carousel = s.Find("BLLCreator").transform;
			int machines = Machines(s);
			// The finally block puts the screen back to 1024 by 768 even when an assert fails, so
			// later tests in the collection start in landscape.
			try
			{
				// An empty reply means the command was taken. In portrait the carousel moves down
				// by 120, shrinks to 0.7, and shows fewer tiles.
				Assert.Equal("", s.Command("screen 768 1024"));
				Assert.Equal(UISavedLayoutType.Portrait, UISavedLayoutsManager.currentLayoutType);
				Assert.Equal(new Vector3(0f, -120f, 0f), carousel.localPosition);
				Assert.Equal(0.7f, carousel.localScale.x, 3);
				Assert.True(Machines(s) < machines);
				OpenSettings(play);
				// In portrait the notification sliders stack vertically and the services table has
				// one column, so Restore sits under Save at the same x, within one unit.
				UIGrid sliders = s.Find("Notifications").GetComponent<UIGrid>();
				Assert.Equal(UIGrid.Arrangement.Vertical, sliders.arrangement);
				Assert.Equal(1, s.Find("Services").GetComponent<UITable>().columns);
				Transform save = s.Find("Services/SaveProgress").transform, restore = s.Find("Services/RestoreProgress").transform;
				Assert.True(Math.Abs(save.localPosition.x - restore.localPosition.x) < 1f);
				Assert.True(restore.localPosition.y < save.localPosition.y);

				// Back in landscape the table has two columns, so Save and Restore share a row
				// with Restore to the right.
				s.Command("screen 1024 768");
				Assert.Equal(UISavedLayoutType.Landscape, UISavedLayoutsManager.currentLayoutType);
				Assert.Equal(Vector3.zero, carousel.localPosition);
				Assert.Equal(UIGrid.Arrangement.Horizontal, sliders.arrangement);
				Assert.Equal(2, s.Find("Services").GetComponent<UITable>().columns);
				Assert.Equal(save.localPosition.y, restore.localPosition.y);
				Assert.True(restore.localPosition.x > save.localPosition.x);
				s.Click("SettingsWindow/Close");
				s.Wait(0.5f);
				// After settings close, the carousel again shows as many tiles as it did at start.
				Assert.Equal(machines, Machines(s));
			}
			finally
			{
				Engine.SetScreen(1024, 768);
			}
		}
	}

	// The machines that the lobby's carousel shows.
	static int Machines(Session s)
	{
		// Each tile that the carousel shows adds one dump line ending in its levelSprite.
		return s.Show().Split('\n').Count(l => l.Contains("/levelSprite: "));
	}

	[Fact]
	public void TheSlidersTurnEachKindOfNotificationOffAndOn()
	{
		using (Play play = Start())
		{
			// the daily reminders are scheduled at the start
			Assert.NotEmpty(SettingsRules.Scheduled(NotificationType.DAILY_REMINDER));
			Session s = OpenSettings(play);
			// All four notification switches show on for a new player.
			Assert.Equal(4, Lights(s));

			// Turning Eggs off leaves three lights and disables EGG_HATCH, so a new egg schedules
			// nothing. A second tap enables it again.
			s.Click("Eggs");
			Assert.Equal(3, Lights(s));
			Assert.False(LocalNotificationsPlugin.IsNotificationEnabled(NotificationType.EGG_HATCH));
			App.Player.Properties.AddEgg();
			Assert.Empty(SettingsRules.Scheduled(NotificationType.EGG_HATCH));
			s.Click("Eggs");
			Assert.True(LocalNotificationsPlugin.IsNotificationEnabled(NotificationType.EGG_HATCH));

			// All turns every switch off and empties the whole schedule, bonus credits included; a
			// second tap brings back all four lights.
			s.Click("All");
			Assert.Equal(0, Lights(s));
			Assert.Empty(SettingsRules.Scheduled(NotificationType.ALL));
			Assert.False(LocalNotificationsPlugin.IsNotificationEnabled(NotificationType.BONUS_CREDITS));
			s.Click("All");
			Assert.Equal(4, Lights(s));
			Assert.True(LocalNotificationsPlugin.IsNotificationEnabled(NotificationType.BONUS_CREDITS));
		}
	}

	// The notification switches that show on.
	static int Lights(Session s)
	{
		// Counts the switch lights whose sprite reads light_on.
		return s.Show().Split('\n').Count(l => l.Contains("/Light: [light_on]"));
	}

	[Fact]
	public void SavedProgressIsRestoredOnAFreshPlayerWithItsSupportIdAndLinkCode()
	{
		// One folder for the device that saves and one for the device that restores.
		string saved = Play.NewFolder(), fresh = Play.NewFolder();
		string support, linkCode;
		using (Play play = Start(saved))
		{
			// A balance of 54321 sets the saved player apart from the fresh player's 1,000.
			PlayerScore.Instance.SetCredits(54321);
			Session s = OpenSettings(play);
			s.Click("SaveProgress");
			s.Wait(2f);
			support = App.Player.support;
			linkCode = App.Player.linkCode;
			// The Info text puts the support id and link code on two lines. Send passes them to
			// the contacts plugin's mail, which shows up in Engine.Log.
			Assert.Equal("Support Id: " + support + "\nLink Code: " + linkCode, s.Text("SaveProgressPopUp/Info"));
			s.Click("SaveProgressPopUp/Send");
			Assert.Contains("ContactsPlugin: mail \"My Slots progress\": Your Support Id: " + support + "\nYour Link Code: " + linkCode, Engine.Log);
		}
		// the same server, on another device
		File.Copy(Path.Combine(saved, "gameserver.json"), Path.Combine(fresh, "gameserver.json"));
		// With the copied gameserver.json the server knows the saved player, while the player on
		// this device is new with 1,000 credits.
		using (Play play = Start(fresh))
		{
			Session s = OpenSettings(play);
			Assert.Equal("1,000", s.Text("Lobby/Credits"));
			s.Click("RestoreProgress");
			// Restore with both fields empty shows the invalid-code error.
			s.Click("Restore");
			Assert.Equal("Invalid Support Id or Link Code", s.Text("RestoreProgressPopUp/Error"));
			// Each field is tapped first so that the typed text goes into it.
			s.Click("SupportId");
			s.Command("type " + support);
			s.Click("LinkCode");
			s.Command("type " + linkCode);
			Assert.Equal(support, s.Text("RestoreProgressPopUp/SupportId"));
			s.Click("Restore");
			s.Wait(2f);
			s.Click("SettingsWindow/Close");
			s.Wait(1f);
			// Once settings close, the success popup is the only window; its OK opens the save
			// popup with the restored ids, and the credits become 54,321.
			Assert.Equal(new[] { "SuccessProgressPopup" }, s.Windows());
			s.Click("SuccessProgressPopup/OK");
			s.Wait(1f);
			Assert.Equal("Support Id: " + support + "\nLink Code: " + linkCode, s.Text("SaveProgressPopUp/Info"));
			Assert.Equal("54,321", s.Text("Lobby/Credits"));
		}
		Play.Delete(saved);
		Play.Delete(fresh);
	}

	[Fact]
	public void WithTheServerUnreachableSavingAndRestoringShowTheErrorAndChangeNothing()
	{
		using (Play play = Start())
		{
			Session s = OpenSettings(play);
			// The player id is kept so the test can show that a failed restore does not swap the
			// player.
			string id = App.Player.id;
			// The server stays stopped for the rest of this Play.
			GameServer.Stop();
			s.Click("SaveProgress");
			s.Wait(2f);
			// The error opens over the save popup, which is still open and is closed separately.
			Assert.Contains("ErrorPopup", s.Windows());
			Assert.Equal("Save failed", s.Text("ErrorPopup/Title"));
			s.Click("ErrorPopup/Close");
			s.Click("SaveProgressPopUp/Close");

			s.Click("RestoreProgress");
			s.Wait(1f);
			// Without the server the restore popup never opens; only the connection error shows,
			// and the id and credits stay as they were.
			Assert.DoesNotContain("RestoreProgressPopUp", s.Windows());
			Assert.Equal("Connection failed", s.Text("ErrorPopup/Title"));
			Assert.Equal(id, App.Player.id);
			Assert.Equal("1,000", s.Text("Lobby/Credits"));
		}
	}

	[Fact]
	public void TheSharePromptsFindNoAppToShareThroughSoNoneShows()
	{
		string folder = Play.NewFolder();
		using (Play play = Start(folder))
		{
			// The first start saves level 8, so the second start begins at that level.
			App.Player.level = 8;
			App.Player.SaveState();
		}
		using (Play play = Start(folder))
		{
			// five seconds after the data is ready the lobby would offer to share on Facebook or Pinterest
			Session s = play.Session;
			// Six seconds passes that moment. No share popup opens, neither times-shown counter is
			// written, and the sharing plugin's task stays at login.
			s.Wait(6f);
			Assert.DoesNotContain("ShareViralPopup", s.Windows());
			Assert.False(PlayerPrefs.HasKey("TimesShownFacebookViral"));
			Assert.False(PlayerPrefs.HasKey("TimesShownPinterestViral"));
			Assert.Equal(FacebookPlugin.TASK_LOGIN, FacebookPlugin.AvailableTask);
		}
		Play.Delete(folder);
	}

	[Fact]
	public void TheHelpButtonsReachTheHelpDeskAndTheEmailWindowKeepsOnlyAValidAddress()
	{
		using (Play play = Start())
		{
			Session s = OpenSettings(play);
			s.Click("FAQ");
			s.Click("Support");
			s.Click("Feedback");
			// FAQ, Support and Feedback each log one help-desk line, and Feedback logs the same
			// Support entry.
			Assert.Equal(new[] { "HelpshiftPlugin: FAQs", "HelpshiftPlugin: Support", "HelpshiftPlugin: Support" }, Engine.Log.Where(l => l.StartsWith("HelpshiftPlugin")));

			s.Click("Subscribe");
			// The field starts with its placeholder, and Update with it is rejected.
			Assert.Equal("Email Address", s.Text("EmailCollectionPopUp/Email"));
			s.Click("EmailCollectionPopUp/Update");
			Assert.Equal("Please enter a valid email address", s.Text("EmailCollectionPopUp/Error"));
			s.Click("EmailCollectionPopUp/Email");
			// A text without an at sign keeps the error showing.
			s.Command("type player.example.com");
			s.Click("EmailCollectionPopUp/Update");
			Assert.NotNull(s.Find("EmailCollectionPopUp/Error"));
			s.Click("EmailCollectionPopUp/Email");
			s.Command("type player@example.com");
			// A valid address closes the popup, sets App.Player.Email, and is written to
			// gameserver.json under the player's id.
			s.Click("EmailCollectionPopUp/Update");
			s.Wait(2f);
			Assert.Null(s.Find("EmailCollectionPopUp"));
			Assert.Equal("player@example.com", App.Player.Email);
			JsonNode server = JsonNode.Parse(File.ReadAllText(Path.Combine(s.DataFolder, "gameserver.json")));
			Assert.Equal("player@example.com", (string)server["players"][App.Player.id]["player"]["email"]);
		}
	}

	[Fact]
	public void TheServersUpdateKnobAsksForTheUpdateOnceAndItsButtonOpensTheStorePage()
	{
		// The content folder is kept so the finally block can restore it, and the server folder
		// gets a copy of its files.
		string content = GameServer.ContentFolder, folder = Play.NewFolder(), server = Play.NewFolder();
		try
		{
			foreach (string file in Directory.GetFiles(content)) File.Copy(file, Path.Combine(server, Path.GetFileName(file)));
			string data = Path.Combine(server, "serverdata.json");
			// Turns the disabled 1.0.0 update knob into an enabled 9.0.0 one. Replace leaves the
			// text unchanged when nothing matches, so the next line checks that the edit happened.
			File.WriteAllText(data, File.ReadAllText(data).Replace("\"enabled\": false, \"version\": \"1.0.0\"", "\"enabled\": true, \"version\": \"9.0.0\""));
			Assert.Contains("\"9.0.0\"", File.ReadAllText(data));
			GameServer.ContentFolder = server;
			using (Play play = Start(folder))
			{
				Session s = play.Session;
				s.Wait(1f);
				// The prompt is the only window, and its Update button opens the store page, which
				// is recorded in Engine.OpenedUrls.
				Assert.Equal(new[] { "UpdateAppPrompt" }, s.Windows());
				Assert.Equal("A new version of the game is available.", s.Text("UpdateAppPrompt/Message"));
				s.Click("UpdateAppPrompt/Update");
				Assert.Contains("market://details?id=com.pririto.slots", Engine.OpenedUrls);
				s.Click("UpdateAppPrompt/Close");
			}
			// A second start on the same folder does not ask again for the same version.
			using (Play play = Start(folder))
			{
				play.Session.Wait(1f);
				Assert.DoesNotContain("UpdateAppPrompt", play.Session.Windows());
			}
		}
		finally
		{
			GameServer.ContentFolder = content;
			Play.Delete(folder);
			Play.Delete(server);
		}
	}

	[Fact]
	public void TheQuitButtonAsksFirstAndThenQuits()
	{
		using (Play play = Start())
		{
			// Escape in the lobby opens the same quit confirmation as the Quit button.
			play.Session.Key(KeyCode.Escape);
			Assert.Contains("QuitConfirmPopup", play.Session.Windows());
			play.Session.Click("QuitConfirmPopup/No");
			Session s = OpenSettings(play);
			s.Click("Quit");
			Assert.Contains("QuitConfirmPopup", s.Windows());
			Assert.Equal("Do you want to leave the game?", s.Text("QuitConfirmPopup/Question"));
			s.Click("QuitConfirmPopup/No");
			Assert.DoesNotContain("QuitConfirmPopup", s.Windows());
			// No closes the popup and leaves Quit false; only Yes sets it.
			Assert.False(s.Quit);
			s.Click("Quit");
			s.Click("QuitConfirmPopup/Yes");
			Assert.True(s.Quit);
		}
	}
}
