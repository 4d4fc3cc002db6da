/*
 * Loads and saves blackjack tournament data. The constructor reads the stored tournament history
 * and the tournament definitions from resources into lists of dictionaries. SaveTournaments writes
 * back at most the latest 20 history entries and records in PlayerPrefs that a tournament was
 * played. Both parsers copy chosen keys into new dictionaries with defaults; definitions also get
 * a 1-based order and an exp value taken from the config or worked out from rank.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using pririto;
using pririto.storage;

namespace blackjack
{
	public class BlackjackDataHandler {
		
		private static string tournamentPath = "tournament_history";
		private static string tournamentDefPath = "tournaments";
		private static string tournamentDir = "/config_files";
		
		
		public List<Dictionary<string, object>> tournamentHistory;
		public List<Dictionary<string, object>> tournaments;
		
		/// <summary>
		/// Neither parameter is used. Both lists must exist before parsing, because an empty store
		/// writes the history list out as is.
		/// </summary>
		public BlackjackDataHandler(StorageManager manager, Dictionary<string, object> gameConfig) {
			
			tournamentHistory = new List<Dictionary<string, object>>(); 
			tournaments = new List<Dictionary<string, object>>();
			
			ParseTournament();
			ParseTournamentsDefinition();
		}
		
		// Tournaments
		public void SaveTournaments() {
			Dictionary<string, object> obj = new Dictionary<string, object>();
			// Saves the last 20 entries, e.g. indexes 5 to 24 out of 25, without trimming the list
			// kept in memory.
			obj.Add("tournaments", (tournamentHistory.Count > 20) ? tournamentHistory.GetRange(tournamentHistory.Count - 20, 20) : tournamentHistory);
			new DataStoring().SaveData(obj, tournamentPath);
			PlayerPrefs.SetInt("played_tournament", 2); // 2 is Blackjack
			PlayerPrefs.Save();
		}
		
		public bool IsTournamentFree(int bet) {
			// Always false, whatever the bet.
			return false; 
		}
		
		private void ParseTournament(){
			DataStoring dataStoring = new DataStoring();
			IDictionary data = dataStoring.LoadData(tournamentPath, null);
			
			// When nothing is stored, the still-empty history is saved so that a file exists for
			// later loads.
			if(data == null){ //no data in storage, write file to disk
				dataStoring.SaveData(new Dictionary<string, object>(){ {"tournaments", tournamentHistory}}, tournamentPath);
			}
			else{
				populateTournamentStatistics(data);
			}
		}
		
		private void ParseTournamentsDefinition() {
			DataStoring dataStoring = new DataStoring();
			IDictionary data = dataStoring.LoadFromResources(tournamentDefPath);
			
			// Needs the resource to exist and to hold a tournaments list; neither is checked
			// before use.
			IList items = data["tournaments"] as IList;
			int order = 1; // tournaments are ordered from the config
			foreach (object item in items) {
				JsonDictionary tdict = new JsonDictionary (item as IDictionary);
				Dictionary<string, object> t = new Dictionary<string, object>();
				t.Add("name", tdict.getString("name", string.Empty));
				t.Add("fee", tdict.getString("fee", string.Empty));
				t.Add("icon", tdict.getString("icon", string.Empty));
				t.Add("order", order);
				// An explicit exp wins even when it is 0; otherwise exp comes from
				// Blackjack.getTournamentExp on rank, with rank defaulting to 0.
				t.Add("exp", tdict.getData().Contains("exp") ? tdict.getInt("exp", 0) : Blackjack.getTournamentExp(tdict.getInt("rank", 0)));
				tournaments.Add (t);
				order ++;
			}
		}
		
		private void populateTournamentStatistics(IDictionary data){
			IList items = data["tournaments"] as IList;
			// Any stored entry marks a tournament as played.
			if (items.Count > 0) {
				PlayerPrefs.SetInt("played_tournament", 2); // 2 is Blackjack
			}
			foreach (object item in items) {
				JsonDictionary dict = new JsonDictionary(item as IDictionary);
				Dictionary<string, object> t = new Dictionary<string, object>();
				t.Add("name", dict.getString("name", string.Empty));
				// A missing or unreadable date makes DateTime.Parse throw, which stops the load.
				t.Add("date", DateTime.Parse(dict.getString("date", string.Empty)));
				t.Add("rank", dict.getInt("rank", 0));
				t.Add("payout", dict.getInt("payout", 0));
				t.Add("exp", dict.getInt("exp", 0));
				tournamentHistory.Add(t);
			}
			// make sure we only save 20 entries
			if (tournamentHistory.Count > 20)
				tournamentHistory = tournamentHistory.GetRange(tournamentHistory.Count - 20, 20);
		}

		public string getPlayerVirtualCurrencies() {
			// Returns the credit balance prefixed with C=, e.g. C=500.
			return "C=" + App.Player.credits;
		}
		
		/// <summary>
		/// Always returns null.
		/// </summary>
		public SpecialsModel getSpecials(){
			
			//not used atm
			return null;
		}
	}
}
