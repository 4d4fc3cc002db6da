/*
 * Counts how often each credit bet and side-bet amount is placed and reports the most frequent
 * one, weighting recent sessions more. Two parallel lists of per-session tallies share one layout:
 * index 0 is the running session, higher indexes hold older saved sessions, and mults gives each
 * index its weight. init loads saved sessions from PlayerPrefs on the first bet, mode query or
 * reset. makeCreditBet and makeCreditSideBet add to index 0. storeData writes both lists back, so
 * on the next load that session becomes index 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using MiniJSON;
using LitJson;

public class CurrencyMode
{
	private static bool initialized = false;
	private static string betSessionsKey = "Mode_CreditBetSessions";
	private static List<Dictionary<string, int>> creditBetSessions = new List<Dictionary<string, int>>();
	private static string sideBetSessionsKey = "Mode_CreditSideBetSessions";
	private static List<Dictionary<string, int>> creditSideBetSessions = new List<Dictionary<string, int>>();
	/// <summary>
	/// Weight per session index, newest first. Its 11 entries also cap how many sessions are kept,
	/// and the last weight is 0, so the bucket holding the oldest sessions adds nothing to the
	/// mode.
	/// </summary>
	private static int[] mults = new int[] {5,5,5,4,4,4,3,3,2,2,0};
	private static bool useExpoScale = false;
	private static bool debugOutput = false;
	private static List<decimal> expoScale = new List<decimal>();
	/// <summary>
	/// Growth factor for expoScale, which caches the snapped bet levels 1, 3, 5, 8, 12, 17 and so
	/// on, and is extended on demand.
	/// </summary>
	private static decimal expo = 1.3m;
	
	private static void init()
	{
		if (initialized)
			return;
		useExpoScale = true;
		// bets
		creditBetSessions.Add(new Dictionary<string, int>());
		// Index 0, added just above, is the empty tally for the session now starting, and saved
		// sessions are appended after it.
		if (PlayerPrefs.HasKey(betSessionsKey))
		{
			string saved = PlayerPrefs.GetString(betSessionsKey);
			List<object> sessions = Json.Deserialize(saved) as List<object>;
			foreach (Dictionary<string, object> session in sessions)
			{
				// Saved sessions fill indexes up to mults.Length - 1. Empty ones are skipped, so a
				// session without bets takes no slot. Once the list is full, every remaining older
				// session is summed into the last bucket.
				if (creditBetSessions.Count < mults.Length)
				{
					var counts = new Dictionary<string, int>();
					foreach (string bet in session.Keys)
						counts.Add(bet, Convert.ToInt32(session[bet]));
					if (counts.Count > 0)	// catch the case where there's an empty entry in the first place
						creditBetSessions.Add(counts);
				}
				else
				{
					Dictionary<string, int> oldest = creditBetSessions[creditBetSessions.Count-1];
					foreach (string bet in session.Keys)
					{
						if (oldest.ContainsKey(bet))
							oldest[bet] += Convert.ToInt32(session[bet]);
						else
							oldest.Add(bet, Convert.ToInt32(session[bet]));
					}
				}
			}
		}
		if (debugOutput)
		{
			UnityEngine.Debug.Log("Loading currency mode for the previous sessions...");
			for (int q = 1; q < creditBetSessions.Count; q++)
				prettyPrint(q);
		}
		// side bets
		creditSideBetSessions.Add(new Dictionary<string, int>());
		// Same loading as for bets, into the side-bet list, with the same cap and merging of the
		// oldest sessions.
		if (PlayerPrefs.HasKey(sideBetSessionsKey))
		{
			string saved = PlayerPrefs.GetString(sideBetSessionsKey);
			List<object> sessions = Json.Deserialize(saved) as List<object>;
			foreach (Dictionary<string, object> session in sessions)
			{
				if (creditSideBetSessions.Count < mults.Length)
				{
					var counts = new Dictionary<string, int>();
					foreach (string bet in session.Keys)
						counts.Add(bet, Convert.ToInt32(session[bet]));
					if (counts.Count > 0)	// catch the case where there's an empty entry in the first place
						creditSideBetSessions.Add(counts);
				}
				else
				{
					Dictionary<string, int> oldest = creditSideBetSessions[creditSideBetSessions.Count-1];
					foreach (string bet in session.Keys)
					{
						if (oldest.ContainsKey(bet))
							oldest[bet] += Convert.ToInt32(session[bet]);
						else
							oldest.Add(bet, Convert.ToInt32(session[bet]));
					}
				}
			}
		}
		initialized = true;
	}

	public static void resetData()
	{
		PlayerPrefs.DeleteKey(betSessionsKey);
		PlayerPrefs.DeleteKey(sideBetSessionsKey);
		// Clearing also removes index 0, so init has to run again to recreate it before any bet
		// can be recorded.
		creditBetSessions.Clear();
		creditSideBetSessions.Clear();
		initialized = false;
		init();
	}
	
	public static void storeData()
	{
		// only save out after the initial call, because otherwise data is blank
		if (!initialized)
			return;
		PlayerPrefs.SetString(betSessionsKey, Json.Serialize(creditBetSessions));
		PlayerPrefs.SetString(sideBetSessionsKey, Json.Serialize(creditSideBetSessions));
	}

	public static void makeCreditBet(decimal amt)
	{
		init();
		if (useExpoScale)
			amt = snapToExpoScale(amt);
		// init turns useExpoScale on before this check, so amounts are always snapped. The key is
		// the integer part as text: for example, a bet of 10 snaps to 8 and is counted under "8".
		string key = Math.Truncate(amt).ToString();
		if (!creditBetSessions[0].ContainsKey(key))
			creditBetSessions[0].Add(key, 0);
		int val = creditBetSessions[0][key] + 1;
		creditBetSessions[0][key] = val;
		prettyPrint(0);
	}

	public static void makeCreditSideBet(decimal amt)
	{
		init();
		if (useExpoScale)
			amt = snapToExpoScale(amt);
		string key = Math.Truncate(amt).ToString();
		if (!creditSideBetSessions[0].ContainsKey(key))
			creditSideBetSessions[0].Add(key, 0);
		int val = creditSideBetSessions[0][key] + 1;
		creditSideBetSessions[0][key] = val;
	}
	
	/// <summary>
	/// Returns the largest scale level not above amt, or 1 for any amt below 3. Each new level is
	/// round((previous + 1) * 1.3): after 1 come round(2.6) = 3, round(5.2) = 5 and round(7.8) = 8.
	/// For amt = 5 the loop stops when level 8 exceeds it and returns 5.
	/// </summary>
	public static decimal snapToExpoScale(decimal amt)
	{
		if (expoScale.Count == 0)
			expoScale.Add(1);
		int last = 0;
		while (true)
		{
			while ((last+1) >= expoScale.Count)
				expoScale.Add(Math.Round((expoScale[expoScale.Count-1]+1) * expo));
			if (expoScale[last+1] > amt)
				break;
			last++;
		}
		return expoScale[last];
	}
	
	// for each session, going backwards in time, adjust the multiplier
	public static decimal getCreditBetMode()
	{
		init();
		var counts = new Dictionary<string, int>();
		int max = 0;
		// Returned when no session holds any bet.
		decimal modeAmt = 1M;
		for (int i = 0; i < creditBetSessions.Count; i++)
		{
			foreach (string key in creditBetSessions[i].Keys)
			{
				decimal dkey = decimal.Parse(key);
				if (!counts.ContainsKey(key))
					counts.Add(key, 0);
				// Adds count times weight per amount across all sessions. The mode is the amount
				// whose running total last set a new maximum, which is the highest final total,
				// with ties going to the amount that reached it first. Example: 2 bets of 5 now
				// (weight 5) and 3 bets of 8 last session (weight 5) give 10 and 15, so the result
				// is 8.
				int val = counts[key] + creditBetSessions[i][key] * mults[i];
				counts[key] = val;
				if (val > max)
				{
					max = val;
					modeAmt = dkey;
				}
			}
		}
		if (debugOutput)
		{
			string s = "bet tallies\n";
			foreach (string key in counts.Keys)
				s += key + " - " + counts[key] + "\n";
			s += "mode is " + modeAmt;
			UnityEngine.Debug.Log(s);
		}
		return modeAmt;
	}

	public static decimal getCreditSideBetMode()
	{
		init();
		var counts = new Dictionary<string, int>();
		int max = 0;
		// Unlike bets, the side-bet mode is 0 when nothing has been placed.
		decimal modeAmt = 0;
		for (int i = 0; i < creditSideBetSessions.Count; i++)
		{
			foreach (string key in creditSideBetSessions[i].Keys)
			{
				decimal dkey = decimal.Parse(key);
				if (!counts.ContainsKey(key))
					counts.Add(key, 0);
				int val = counts[key] + creditSideBetSessions[i][key] * mults[i];
				counts[key] = val;
				if (val > max)
				{
					max = val;
					modeAmt = dkey;
				}
			}
		}
		if (debugOutput)
		{
			string s = "side bet tallies\n";
			foreach (string key in counts.Keys)
				s += key + " - " + counts[key] + "\n";
			s += "side bet mode is " + modeAmt;
			UnityEngine.Debug.Log(s);
		}
		return modeAmt;
	}
	
	/// <summary>
	/// Logs one bet bucket with raw and weighted counts. It covers bet sessions only, never side
	/// bets.
	/// </summary>
	private static void prettyPrint(int bucket)
	{
		if (!debugOutput)
			return;
		string s = "credit modes for bucket " + bucket + " (multiplier is " + mults[bucket] + ")\n";
		foreach (string key in creditBetSessions[bucket].Keys)
			s += key + " - " + creditBetSessions[bucket][key] + "     (" + (creditBetSessions[bucket][key]*mults[bucket]) + ")\n";
		UnityEngine.Debug.Log(s);
	}
}
