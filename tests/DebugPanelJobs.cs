using System.Linq;
using EngineLoop;
using Host;
using UnityEngine;
using Xunit;

// The debug panels: from either start they stay shut (this machine is neither one of the studio's devices
// nor the editor); behind that check, a tester who has the panel up uses its controls.
[Collection("Jobs")]
public class DebugPanelJobs
{
	// The scripted panel, put up behind the device check as the instantiator would on a studio device, and opened.
	static GameObject PanelUp(Session s)
	{
		Assert.Null(Object.FindObjectOfType<ScriptedDebugPanelInstantiator>());
		Assert.Null(Object.FindObjectOfType<ScriptedDebugPanel>());
		GameObject panel = NGUITools.AddChild(GameObject.Find("UI Root"), (GameObject)Resources.Load("Prefabs/DebugTweakPanel/Scripted/ScriptedDebugPanel"));
		Assert.False(panel.activeSelf);
		panel.SetActive(true);
		panel.GetComponent<ScriptedDebugPanel>().CenterWindowPosition();
		s.Wait(0.1f);
		return panel;
	}

	// A control of the panel: the nth object of that name in the section.
	static GameObject Control(GameObject panel, string section, string name, int nth = 0)
	{
		Transform part = panel.GetComponentsInChildren<Transform>().First(t => t.name == "ScriptedSection_" + section);
		return part.GetComponentsInChildren<Transform>().Where(t => t.name == name).ElementAt(nth).gameObject;
	}

	// a touch on the control (several have the same path), then a frame
	static void Tap(GameObject control)
	{
		Assert.True(UICamera.Click(control));
		Engine.Step();
	}

	static string Shows(GameObject panel, string section, string label)
	{
		return Control(panel, section, "ScriptedLabel_" + label).GetComponent<UILabel>().text;
	}

	[Fact]
	public void InTheSlotsGameThePanelStaysShutAndBehindTheCheckItsControlsWork()
	{
		using (Play play = new Play("slots"))
		{
			Session s = play.Session;
			s.Click("s0");
			s.Wait(2f);
			GameObject panel = PanelUp(s);
			Assert.Equal("1000", Shows(panel, "Player", "no_Credits_info!"));

			Tap(Control(panel, "Player", "ScriptedButton_2X"));
			Assert.Equal("2000", Shows(panel, "Player", "no_Credits_info!"));
			Assert.Equal(2000m, App.Player.credits);
			Tap(Control(panel, "Player", "ScriptedButton_   +   "));
			Tap(Control(panel, "Player", "ScriptedButton_   +   "));
			Assert.Equal("3", Shows(panel, "Player", "no_Level_info!"));
			Tap(Control(panel, "Player", "ScriptedButton_    -   "));
			Assert.Equal(2, App.Player.level);
			Tap(Control(panel, "Store", "ScriptedButton_ + "));
			Assert.Equal("1", Shows(panel, "Store", "25"));
			Assert.Equal(1, VipHandler.Instance.GetVIPLevel());
			Tap(Control(panel, "Store", "ScriptedButton_ - "));
			Assert.Equal(0, App.Player.VipPonts);
			Assert.Equal("0", Shows(panel, "Store", "25"));
			s.Wait(2f);
			Assert.Equal("2,000", s.Text("Game/Credits"));

			// a fixed result on the first line: each reel's button steps through the machine's symbols from "07"
			SlotMachine machine = SlotsEngine.Instance.machine;
			GameObject[] reels = Enumerable.Range(0, machine.numberOfReels).Select(i => Control(panel, "Slots Lite Cheats", "ScriptedButton_07", i)).ToArray();
			for (int i = 0; i < reels.Length; i++)
				for (int click = 0; click <= i; click++)
					Tap(reels[i]);
			string[] fixedResult = reels.Select(r => r.GetComponentInChildren<UILabel>().text).ToArray();
			string[] symbols = machine.allSymbols.OrderBy(x => x, System.StringComparer.Ordinal).ToArray();
			Assert.Equal(Enumerable.Range(1, reels.Length).Select(i => symbols[System.Array.IndexOf(symbols, "07") + i]), fixedResult);
			ScriptedCheckbox[] checkboxes = Control(panel, "Slots Lite Cheats", "Contents").GetComponentsInChildren<ScriptedCheckbox>();
			Tap(checkboxes[1].gameObject);
			Assert.True(SlotsEngine.Instance.debugForceFixed);
			s.Click("Spin");
			s.Wait(8f);
			Assert.Equal(fixedResult, Enumerable.Range(0, machine.numberOfReels).Select(r => ReelsManager.Instance.reels[r].GetSymbolStrip().GetSymbolByIndex(machine.lineStrings[0][r] + 1).sprite.spriteName));
			Tap(checkboxes[1].gameObject);

			// forced free spins
			Tap(checkboxes[0].gameObject);
			s.Click("Spin");
			s.Wait(8f);
			Assert.Contains("bonus spins", s.Show());

			// the simulated date, a day on, then back
			try
			{
				Tap(Control(panel, "Date & Time", "ScriptedButton_+1"));
				Assert.Equal(System.DateTime.Now.Date.AddDays(1), DateTimeCheat.Now.Date);
				Assert.Contains("(+1 days)", s.Show());
			}
			finally
			{
				Tap(Control(panel, "Date & Time", "ScriptedButton_RESET"));
			}
			Assert.Equal(System.DateTime.Now.Date, DateTimeCheat.Now.Date);

			// the RTP sampler plays the spins without the reels and logs the machine's figures
			Tap(Control(panel, "Economy", "ScriptedButton_Sample 1k Plays"));
			s.Wait(1f);
			string sampled = Engine.Log.Last(l => l.Contains("Spins in ReelsOne"));
			Assert.Matches(@"Sampled \d+ Spins in ReelsOne", sampled);
			Assert.Matches(@"machine RTP  --  \d+(\.\d+)?%", sampled);

			// the sampler put the panel aside; opened again, reset the player: back to a new player, and the app restarts
			panel.GetComponent<ScriptedDebugPanel>().CenterWindowPosition();
			Tap(Control(panel, "Player", "ScriptedButton_Reset Player"));
			Assert.Equal(1000m, App.Player.credits);
			Assert.Equal(1, App.Player.level);
			s.Wait(3.5f);
			Assert.Contains("Exiting App in... 0", s.Show());
			Assert.True(s.Quit);
		}
	}

	[Fact]
	public void AtTheBlackjackTableThePanelsStayShutAndBehindTheCheckTheirControlsWork()
	{
		using (Play play = new Play("blackjack"))
		{
			Session s = play.Session;
			Assert.Null(s.Find("DebugTrigger"));
			DebugGameTriggerBox trigger = GameObject.Find("UI Root").GetComponentsInChildren<DebugGameTriggerBox>(true).Single();
			Assert.False(trigger.debugObject.activeSelf);

			// the trigger box's double tap shows the immediate-mode panel; its X closes it
			trigger.gameObject.SetActive(true);
			trigger.OnDoubleClick();
			Assert.True(trigger.debugObject.activeInHierarchy);
			trigger.debugObject.GetComponent<DebugGame>().CloseWindow();
			Assert.False(trigger.debugObject.activeSelf);

			GameObject panel = PanelUp(s);
			Tap(Control(panel, "Blackjack Cheats", "ScriptedButton_Toggle Force Blackjack"));
			Assert.True(Blackjack.Instance.debugAllowWins);
			Tap(Control(panel, "Blackjack Cheats", "ScriptedButton_Toggle Force Blackjack"));
			Assert.False(Blackjack.Instance.debugAllowWins);

			// the daily goals: finished at once, then the next day's
			App.Player.level = 7;
			NotificationCenter.DefaultCenter.PostNotification(null, "OnLevelUp");
			s.Click("Goals");
			s.Wait(1f);
			s.Click("DailyGoalsWindow/Collect");
			Tap(Control(panel, "Main Menu/Lobby", "ScriptedButton_Finish"));
			s.Wait(1f);
			Assert.Equal(new[] { "DailyGoalsWindow" }, s.Windows());
			Assert.Equal("collect", s.Text("DailyGoalsWindow/Collect/Label"));
			try
			{
				Tap(Control(panel, "Date & Time", "ScriptedButton_+1"));
				Assert.Equal(0, DailyGoalsManager.Instance.completedGoals);
				Assert.False(DailyGoalsManager.Instance.RewardCollected);
			}
			finally
			{
				Tap(Control(panel, "Date & Time", "ScriptedButton_RESET"));
			}
		}
	}
}
