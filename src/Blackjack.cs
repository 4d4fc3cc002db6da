using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The blackjack table's controller, as far as the rest of the app reaches it: bets the player can
/// cover, the rewarded-video bonus, the debug switches, tournament mode and its payouts, and the
/// tournament history. Instance is the one on the loaded table, or null away from it.
/// </summary>
public class Blackjack : MonoBehaviour
{
	private static Blackjack instance;

	/// <summary>
	/// Prize and experience for each finishing place (index 0 is first, 10 is eleventh and below),
	/// as multiples of the buy-in. The tournament panel shows places 1, 2, 3-4, 5-10 and 11-50 of
	/// 100 players; those prizes add up to the pool less the rake, 90 buy-ins.
	/// </summary>
	public static float[] tournamentPayoutMults = new float[] { 20f, 12f, 6f, 6f, 3f, 3f, 3f, 3f, 3f, 3f, 0.7f };
	public static float[] tournamentExpMults = new float[] { 5f, 4f, 3f, 3f, 2f, 2f, 2f, 2f, 2f, 2f, 1.5f };

	/// <summary>
	/// Debug: the next hands are dealt to let the player win.
	/// </summary>
	public bool debugAllowWins = false;

	private bool forceWinAllowed = false;
	private bool blackJackHackEnabled = false;

	public bool IsTournamentMode { get; private set; }

	public static Blackjack Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<Blackjack>();
			}
			return instance;
		}
	}

	/// <summary>
	/// The table loads the app's look (its colour theme), as the slots game's controller does for its game.
	/// </summary>
	void Awake()
	{
		GameColorTheme.LoadGameColorTheme(BlackjackApp.GameName);
	}

	/// <summary>
	/// Greys out the bets that the player's credits no longer cover, and brings back those they do.
	/// </summary>
	public static void recalcBetAmounts()
	{
		if (ResourceManager.Instance == null)
		{
			return;
		}
		foreach (BetInfo bet in ResourceManager.Instance.betInfos)
		{
			if (bet != null)
			{
				bet.GreyOut(bet.betAmount > App.Player.credits);
			}
		}
	}

	/// <summary>
	/// Debug: lets the win switch (debugAllowWins) take effect on the next hands.
	/// </summary>
	public void allowForceWin()
	{
		forceWinAllowed = true;
	}

	public bool IsBlackJackHackEnabled()
	{
		return blackJackHackEnabled;
	}

	/// <summary>
	/// Debug: when enabled, blackjacks are dealt easily.
	/// </summary>
	public void setBlackJackHackEnabled(bool enabled)
	{
		blackJackHackEnabled = enabled;
	}

	/// <summary>
	/// The rewarded-video bonus: one more timed bonus's worth of credits.
	/// </summary>
	public void ApplyBonus()
	{
		int bonus = BonusCollectEffect.CreditsBonus;
		App.Player.AddCredits(bonus);
		App.Player.SaveState();
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		recalcBetAmounts();
	}

	/// <summary>
	/// Moves the experience bar to the player's experience in the current level.
	/// </summary>
	public void updateExpBar()
	{
		Economy.setLevel(App.Player.level);
		float exp = (float)App.Player.experience;
		ResourceManager.Instance.SetExpBar(exp, Economy.xpNeeded, exp, Economy.xpNeeded, false);
		ResourceManager.Instance.SetExpLevel(App.Player.level);
	}

	#region Tournaments
	/// <summary>
	/// Starts a tournament (or duel) at this table: the buy-in is taken unless it is free, and the tournament's HUD shows.
	/// </summary>
	public void activateTournamentMode(int buyIn, string name, bool free)
	{
		if (!free)
		{
			App.Player.AddCredits(-buyIn);
			App.Tracker.track(Events.TOURNAMENT_SPEND + " " + buyIn, "Amount", (decimal)buyIn);
		}
		App.Player.Properties.LifetimeTournaments++;
		App.Player.SaveState();

		Debug.Log("Blackjack: tournament " + name + " started, buy-in " + (free ? 0 : buyIn));
		IsTournamentMode = true;
		// the table shows the tournament's HUD in place of the lobby's buttons; a duel's name goes to its history
		if (TournamentManager.Instance != null)
		{
			if (TournamentPanel.duelMode)
			{
				TournamentManager.Instance.lastDuelName = name;
			}
			TournamentManager.Instance.ShowTournamentMode(true);
		}
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}

	/// <summary>
	/// The experience for a finishing place (index 0 is first), per unit of buy-in.
	/// </summary>
	public static int getTournamentExp(int rank)
	{
		return Mathf.RoundToInt(tournamentExpMults[Mathf.Clamp(rank, 0, tournamentExpMults.Length - 1)]);
	}

	/// <summary>
	/// Records a finished tournament or duel and saves the history.
	/// </summary>
	public void AddTournamentHistory(string name, DateTime date, int rank, int exp, int payout)
	{
		Dictionary<string, object> entry = new Dictionary<string, object>();
		entry.Add("name", name);
		entry.Add("date", date);
		entry.Add("rank", rank);
		entry.Add("payout", payout);
		entry.Add("exp", exp);
		BlackjackApp.Data.tournamentHistory.Add(entry);
		BlackjackApp.Data.SaveTournaments();
		IsTournamentMode = false;
	}
	#endregion
}
