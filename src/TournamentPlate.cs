/*
 * Holds one tournament's display and entry data. SetInfo stores the values and fills the labels,
 * and a click either opens the shared TournamentDetails window with those values or briefly shows
 * a tip.
 */
using UnityEngine;
using System.Collections;
using System;

public class TournamentPlate : MonoBehaviour
{
    // Premade values;
    private string iconName;
	private float totalPrize;
    private float totalExp;
	private float buyInCost;
    private float players; // Total planned players in the tournament
    float[] prizePerRank;
    float[] expPerRank;
    public bool free;

	public GameObject buyInGroup;
    public GameObject tip;
	public UILabel buyInLabel;
	public UILabel totalPrizeLabel;
    public UILabel totalExpLabel;

	public TournamentDetails TD;

	string tournamentName = string.Empty;

	/// <summary>
	/// Labels use the "#,##0" format, so 9000 shows as 9,000; the buy-in group is hidden for free
	/// tournaments.
	/// </summary>
	public void SetInfo(string tourneyName, float numPlayers, float prize, float expPool, float buyin, 
		float[] PrizePerRank, float[] exp, bool isFree)
	{
		totalPrize = prize;
        totalExp = expPool;
		buyInCost = buyin;
		tournamentName = tourneyName;
		prizePerRank = PrizePerRank; // Prize order is the same as the rank numbers.
		totalPrizeLabel.text = totalPrize.ToString ("#,##0");
        totalExpLabel.text = totalExp.ToString("#,##0");
		buyInLabel.text = buyInCost.ToString("#,##0");
		expPerRank = exp;
        players = numPlayers;
		NGUITools.SetActive(buyInGroup,!isFree);
		free = isFree;
	}

    public void OnEnable()
    {
		NGUITools.SetActive(tip, false);

    }

	public void OnClick()
	{
		// Free tournaments skip the credit check; otherwise the player's credits must be at least
		// the buy-in, compared as decimals.
		if (App.Player.credits >= (Decimal)buyInCost || free)
		{
			TD.SetInfo(tournamentName, players, buyInCost, prizePerRank, expPerRank, free);
			NGUITools.SetActive(TD.gameObject, true);
		}
        else
        {
            StartCoroutine(ShowTip());
        }
	}

    /// <summary>
    /// Shows the tip for two seconds and then hides it; OnEnable also hides it whenever the plate
    /// is re-enabled.
    /// </summary>
    IEnumerator ShowTip()
    {
        NGUITools.SetActive(tip, true);
        yield return new WaitForSeconds(2f);
        NGUITools.SetActive(tip, false);
    }

}
