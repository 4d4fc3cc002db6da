/*
 * Runs an unattended play mode: while the static playing flag is set, each new scene instance
 * re-enters Init from Awake. Init picks a random spin budget, subscribes to the spin and mini-game
 * notifications, shows the statistics panel and schedules a spin by name. The counters are static,
 * so they persist across scene loads, and updateInfoLabel writes them to the label and the log
 * together with uptime and managed memory.
 */
using System;
using UnityEngine;

public class AutoPlaySelf : MonoBehaviour
{
	/// <summary>
	/// Static counters shared by every instance and kept across scene loads; updateInfoLabel
	/// displays them.
	/// </summary>
	public static int spinsPlayed;

	public static int stairwaysPlayed;

	public static int levelsPlayed;

	public UIPanel infoPanel;

	public UILabel infoLabel;

	public UIButton backButtonForLevelChange;

	public int spinsLeft = 500;

	public int spinsMin = 5;

	public int spinsMax = 15;

	public string GameSceneName = "Bible_Game";

	public string MainMenuSceneName = "Bible_MainMenu";

	/// <summary>
	/// Static so that auto play resumes in a freshly loaded scene, because Awake checks this flag
	/// and calls Init.
	/// </summary>
	public static bool playing = false;

	public void Awake()
	{
		if (infoPanel)
		{
			// The panel starts hidden; Init shows it again when auto play runs.
			NGUITools.SetActive(infoPanel.gameObject, false);
		}
		if (AutoPlaySelf.playing)
		{
			Init();
		}
	}

	public void Update()
	{
	}

	public void Init()
	{
		UnityEngine.MonoBehaviour.print("Auto Play");
		AutoPlaySelf.playing = true;
		// Unity's integer Range excludes the max, so the defaults 5 and 15 give 5 to 14 spins.
		spinsLeft = UnityEngine.Random.Range(spinsMin, spinsMax);
		updateInfoLabel();
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnMiniGameComplete");
		if (infoPanel)
		{
			NGUITools.SetActive(infoPanel.gameObject, true);
		}
		// Unity's Invoke finds SpinAgain by name on this component and calls it half a second
		// later.
		Invoke("SpinAgain", 0.5f);
	}

	public void Play()
	{
		AutoPlaySelf.playing = true;
		Init();
	}

	public void Stop()
	{
		AutoPlaySelf.playing = false;
		if (infoPanel)
		{
			NGUITools.SetActive(infoPanel.gameObject, false);
		}
	}

	public void OnMiniGameComplete(Notification notification)
	{
		AutoPlaySelf.stairwaysPlayed++;
		updateInfoLabel();
	}

	public void updateInfoLabel()
	{
		// realtimeSinceStartup keeps counting across scene loads; e.g. 3725 seconds formats as
		// 01:02:05.
		TimeSpan timeSpan = TimeSpan.FromSeconds(Time.realtimeSinceStartup);
		string text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
		string text2 = string.Empty;
		// The text is built and logged only when a label is assigned.
		if ((bool)infoLabel)
		{
			// GC.GetTotalMemory(false) reports managed heap bytes without forcing a collection
			// first.
			text2 = string.Concat(new object[]
			{
				"Total Spins: ",
				AutoPlaySelf.spinsPlayed.ToString("#,##0"),
				"\nTotal Stairways: ",
				AutoPlaySelf.stairwaysPlayed.ToString("#,##0"),
				"\nTotal Level Loads: ",
				AutoPlaySelf.levelsPlayed.ToString("#,##0"),
				" (next in ",
				spinsLeft,
				" spins)\nMem: ",
				GC.GetTotalMemory(false).ToString("#,##0"),
				"\nUptime: ",
				text
			});
			infoLabel.text = text2;
			Debug.Log(text2);
		}
	}
}
