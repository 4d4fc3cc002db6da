using System.Collections;
using UnityEngine;

/// <summary>
/// Changes the player's credits and experience (held by App.Player) and shows them on the slots HUD.
/// The credits label is a CurrencyStatView, which refreshes on "UpdatePlayerStats": a deduction
/// shows at once, a win counts up after its delay (or when the first coin of the win's coin stacks
/// lands, when updateStats is false). Spending credits earns experience at Economy.xpThrottle per
/// credit (double while SlotsLiteGame.double_xp_spins last, ten times with forceFastExp); reaching
/// Economy.xpNeeded levels the player up and posts "OnLevelUp". GameControlUI holds the level and
/// experience widgets.
/// </summary>
public class PlayerScore : MonoSingletonSelfGenerating<PlayerScore>
{
	public bool forceFastExp = false;

	private bool newBetAvailable = false;

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void SetCredits(decimal amount)
	{
		App.Player.SetCredits(amount);
		UpdateCreditsTextNow();
	}

	public void AddCredits(decimal amount, float delay = 0f, bool save = false, bool updateStats = true)
	{
		App.Player.AddCredits(amount);
		if (save)
		{
			App.Player.SaveState();
		}
		StartCoroutine(CountUpCredits(delay, updateStats));
	}

	private IEnumerator CountUpCredits(float delay, bool updateStats)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		NotificationCenter.DefaultCenter.PostNotification(this, "OnPlayerCreditsCountingUp");
		if (updateStats)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		}
	}

	public void RemoveCredits(decimal amount)
	{
		App.Player.AddCredits(-amount);
		UpdateCreditsTextNow();
		AddExp(amount * Economy.xpThrottle);
	}

	public void UpdateCreditsTextNow()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}

	public void AddExp(decimal exp)
	{
		if (SlotsLiteGame.double_xp_spins > 0)
		{
			SlotsLiteGame.double_xp_spins--;
			exp *= 2;
		}
		if (forceFastExp)
		{
			exp *= 10;
		}
		Player player = App.Player;
		player.experience += exp;

		bool leveledUp = false;
		while (Economy.xpNeeded > 0 && player.experience >= Economy.xpNeeded)
		{
			player.experience -= Economy.xpNeeded;
			player.level++;
			Economy.setLevel(player.level);
			newBetAvailable |= Economy.incMaxBet;
			leveledUp = true;
		}
		StartCoroutine(UpdateExperienceUI(0f));

		if (leveledUp)
		{
			player.SaveState();
			NotificationCenter.DefaultCenter.PostNotification(this, "OnLevelUp");
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
			if (GameControlUI.Instance != null)
			{
				GameControlUI.Instance.ShowLevelUpWindow();
			}
		}
	}

	public void SetExp(decimal exp)
	{
		App.Player.experience = exp;
	}

	public IEnumerator UpdateExperienceUI(float delay)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		GameControlUI ui = GameControlUI.Instance;
		if (ui == null)
		{
			yield break;
		}
		float progress = Economy.xpNeeded > 0 ? Mathf.Clamp01((float)(App.Player.experience / Economy.xpNeeded)) : 0f;
		if (ui.expSlider != null)
		{
			ui.expSlider.sliderValue = progress;
		}
		if (ui.expLabel != null)
		{
			ui.expLabel.text = string.Format("{0:F2}%", Mathf.Floor(progress * 10000f) / 100f);
		}
		UpdatePlayerLevelText();
	}

	public void UpdatePlayerLevelText()
	{
		GameControlUI ui = GameControlUI.Instance;
		if (ui == null)
		{
			return;
		}
		if (ui.levelLabel != null)
		{
			ui.levelLabel.text = App.Player.level.ToString();
		}
		if (ui.nextLevelLabel != null)
		{
			ui.nextLevelLabel.text = (App.Player.level + 1).ToString();
		}
	}

	/// <summary>
	/// A bet level that makes the play price pct of the player's credits, the credits taken as at
	/// least min and at most max; a whole number, never below 1.
	/// </summary>
	public decimal GetBetFromPercentage(decimal pct, decimal min, decimal max)
	{
		decimal balance = App.Player != null ? App.Player.credits : min;
		balance = System.Math.Min(System.Math.Max(balance, min), max);
		SlotMachine machine = SlotsEngine.Instance.machine;
		decimal lines = (machine != null && machine.betBaseMult > 0) ? machine.betBaseMult : 1;
		return System.Math.Max(1, System.Math.Floor(pct * balance / lines));
	}

	public void ClearNewBetAvailable()
	{
		newBetAvailable = false;
	}

	// The machine the player is asked to play for a goal, and the spins played on it.
	public string getGoalMachine()
	{
		return PlayerPrefs.GetString("goal_machine", string.Empty);
	}

	public void increasePlayCount()
	{
		PlayerPrefs.SetInt("goal_machine_plays", PlayerPrefs.GetInt("goal_machine_plays", 0) + 1);
	}
}
