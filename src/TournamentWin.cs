/*
 * Result screen for a tournament or duel. SetInfo or SetLoading fill the labels, and
 * ExitTournament credits the stored prize, asks listeners to refresh player stats, then closes the
 * window after a delay, returning to the tournament or duel list when a TournamentManager exists.
 */
using UnityEngine;
using System.Collections;

public class TournamentWin : MonoBehaviour {

	public UILabel header;
	public Ordinal ordinalLabel;
	public UILabel placeLabel;
	public UILabel winningsLabel;
	public UILabel expLabel;

	public GeneralCoinStackManager coinStackManager;

	int prize;

	void OnEnable()
	{
		NGUITools.SetActive(coinStackManager.gameObject, true);
		coinStackManager.PlayDefaultStackAnimation();
	}

	public void SetInfo(float prize, int rank, int exp)
	{
		// The prize is truncated to whole credits here, and this is the amount ExitTournament pays
		// out unless SetPrizeAmount replaces it.
		this.prize = (int)prize;
		ordinalLabel.SetOrdinalString(rank);
		placeLabel.text = rank.ToString();
		winningsLabel.text = prize.ToString ("#,##0");
		expLabel.text = exp.ToString ();
		header.text = (prize > 0) ? "Congratulations!" : "Results";
	}

    public void SetLoading()
    {
		// Disabling UILocalize keeps localization from overwriting the custom header text.
		header.gameObject.GetComponent<UILocalize>().enabled = false;
        header.text = "Connecting...";
        ordinalLabel.ordinalLabel.text = "...";
        placeLabel.text = string.Empty;
        winningsLabel.text = "...";
        expLabel.text = "...";
    }

	public void SetDuelInfo(float prize, int rank, int exp, string duelerName, int duelerScore)
	{
		SetInfo(prize, rank, exp);
		// Only rank 1 counts as beating the opponent.
		if (rank == 1)
		{
			header.text = "You BEAT "+duelerName+"! (Score: "+duelerScore+")";
		}
		else
		{
			header.text = "You lost to "+duelerName+"! (Score: "+duelerScore+")";
		}
	}

	public void SetPrizeAmount(int amount)
	{
		prize = amount;
	}

	public void ExitTournament()
	{
		App.Player.AddCredits(decimal.Parse(prize.ToString()));
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		StartCoroutine("CloseTournamentWindow");

	}

	IEnumerator CloseTournamentWindow()
    {
		yield return new WaitForSeconds(1.5f);

		// Read before the calls below because TournamentPanel.OnEnable resets duelMode to false if
		// those calls re-enable the panel.
		bool duelmode = TournamentPanel.duelMode;

		// the slots game has no tournament panel to go back to
		if (TournamentManager.Instance != null)
		{
			TournamentManager.Instance.ShowTournamentMode(false);
			TournamentManager.Instance.OnClick();
		}
		
		if (duelmode)
		{
			TournamentManager.Instance.duelModebtn.OnClick();
		}

		NGUITools.SetActive(gameObject, false);
    }
}
