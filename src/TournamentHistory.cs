/*
 * Builds one history plate per tournament record stored in the app data, each showing name, date,
 * rank, payout and XP. OnEnable reads the record count, and DisplayHistory rebuilds every plate
 * only when that count differs from the number of plates that exist. It then repositions the grid
 * after a short delay.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

public class TournamentHistory : MonoBehaviour {
	public GameObject historyPrefab;
	public UIGrid grid;
	private int displayCount = 0;

	private const string NAME_KEY			= "name";
	private const string DATE_KEY			= "date";
	private const string RANK_KEY			= "rank";
	private const string PAYOUT_KEY			= "payout";
	private const string EXP_KEY			= "exp";

	private List<HistoryPlate> historyList	= new List<HistoryPlate>();
	void OnEnable(){
		displayCount = BlackjackApp.Data.tournamentHistory.Count;
		DisplayHistory ();
	}

	/// <summary>
	/// Displays the history.
	/// </summary>
	public void DisplayHistory () {
		Debug.Log ("history = "+displayCount);
		// When the count is unchanged the rebuild is skipped, so records that are replaced without
		// changing the count keep their old plates.
		if (historyList.Count != displayCount) {
			ClearHistoryObjects ();
			for (int i=0; i<displayCount; i++) {
				if (BlackjackApp.Data.tournamentHistory.Count == i) {
					break;
				}
				Dictionary <string, object> dict = BlackjackApp.Data.tournamentHistory [i];
				// These unboxing casts throw unless the dictionary holds exactly a string, a
				// DateTime and ints under these keys.
				string tournamentName = (string) dict [NAME_KEY];
				DateTime dateTime = (DateTime) dict [DATE_KEY];
				string	date = dateTime.ToString("MM/dd/yy", CultureInfo.InvariantCulture);
				int rank = (int) dict [RANK_KEY];
				int payout = (int) dict [PAYOUT_KEY];
				int exp = (int)dict [EXP_KEY];

				CreateItem (tournamentName, date, rank, payout, exp);
			}
		}
		// changed from .1 to .2 because it's not sticking on first load
		Invoke("RepositionGrid", 0.2f);
	}

	private void RepositionGrid () {
		grid.Reposition (false);
	}

	/// <summary>
	/// Creates the history item.
	/// </summary>
	/// <param name="tournamentName">Tournament name.</param>
	/// <param name="date">Date.</param>
	/// <param name="rank">Rank.</param>
	/// <param name="payout">Payout.</param>
	/// <param name="exp">Exp.</param>
	private void CreateItem(string tournamentName, string date, int rank, int payout, int exp){
		GameObject _history		= NGUITools.AddChild(grid.gameObject, historyPrefab);
		string[] s = date.Split('/');
		// Subtracting each field from its maximum reverses the order, so later dates give smaller
		// numbers; month 12 gives 00 and month 1 gives 11.
		int m = 12 - int.Parse(s[0]);
		int d = 31 - int.Parse(s[1]);
		int y = 9999 - int.Parse(s[2]);

		// Names begin with the reversed year, month and day, zero padded, so comparing names as
		// strings puts newer entries first.
		_history.name			= y.ToString("D4")+"_"+m.ToString("D2")+"_"+d.ToString("D2")+"_"+rank+"_history";
		HistoryPlate hp			= _history.GetComponent<HistoryPlate>();
		historyList.Add(hp);
		hp.SetInfo(tournamentName, date, rank, payout, exp);

	}

	/// <summary>
	/// Clears the history objects.
	/// </summary>
	private void ClearHistoryObjects () {
		if (historyList.Count > 0) {
			for (int i=0; i<historyList.Count; i++) {
				GameObject temp = historyList [i].gameObject;
				Destroy(temp);
			}
			historyList.Clear ();
		} else {
			return;
		}
	}
}

public class HistoryPlate :MonoBehaviour {
	public UILabel nameLabel;
	public UILabel dateLabel;
	public UILabel rankLabel;
	public UILabel prizeLabel;
	public UILabel expLabel;

	public void SetInfo(	string tournamentName,
	                    	string date,
	                    	int rank,
	                    	int payout,
	                    	int exp){
		nameLabel.text		= tournamentName;
		dateLabel.text		= date;
		// The rank gets the field size as a suffix: (2) when the name contains Duel, otherwise
		// (100).
		rankLabel.text		= rank.ToString()+(tournamentName.Contains("Duel")?"(2)":"(100)");
		prizeLabel.text		= payout.ToString("#,##0");
		expLabel.text		= exp.ToString("#,##0");
	}
}
