/*
 * Holds static economy state for the blackjack game: level, XP needed, bet tables, level bonuses
 * and a secret credit bonus kept in PlayerPrefs. initEcon resets to level 1 through
 * initEconForBlackjack, and setLevel replays gainLevelBlackjack until the requested level, so
 * per-level values build up one step at a time. getBet and getBetCount choose between a fixed bet
 * list scaled by the machine price and a percentage list rebuilt by recalcPercentageBets. Each bet
 * passed to addBetToSecretBonus adds a share to a stored total that can raise the secret bonus.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Economy {

	static string prefkey = "SecretBonusContrib";

	public static bool initialized = false;
	public static int currentLevel = 0;
	public static int xpNeeded = 0;
	public static decimal xpThrottle = .117m;
	public static List<decimal> percentageBets = new List<decimal>();
	public static List<int> bets = new List<int>();
	public static int levelCreditBonus = 0;
	public static int levelCoinBonus = 0;
	public static int levelKeyBonus = 1;
	public static int levelPowerupBonus = 0;
	public static int periodicCreditBonus = 200;
	public static int periodicIntervalSeconds = 4 * 60 * 60;
	public static int reminderIntervalSeconds = 60 * 60 * 24;	private static decimal secretCreditBonusMin = 0; // will grow
	public static int nextSecretCreditBonusLevel = 0; // may grow
	public static bool awardSecretCreditBonus = false;
	public static decimal secretCreditBonus = 0;	public static int initialCredits = 1000;
	public static int initialCoins = 0;
	public static int initialKeys = 10;
	public static int initialPowerups = 0;
	public static bool incMaxBet = false;
	
	private static int[] xpTable = new int[] { 0, 100, 200, 400, 800, 1600, 3200, 4800, 6400, 8000, 10000 };


	public	static 	bool 	usingPercentageBets 				= false;
	public  static  decimal[] betPercentages					= new decimal[]{1m, .02m, .03m, .045m, .1m, .25m, .45m, 1m};
	public  static  decimal minBetPercentageBalance 		= 3000;
	public  static  decimal maxBetPercentageBalance 		= 100000000;

	public static void initEcon() {
		
		initialized = true;
		
		initEconForBlackjack ();
	}

	public static void setLevel(int lev) {
		// Gains only move forward, so going down a level, or the first call, starts again from
		// level 1; e.g. going from 10 to 4 resets, then gains three times. Asking for 0 or 1 ends
		// at level 1.
		if (!initialized || lev < currentLevel) {
						initEcon ();
				}
		
		while (currentLevel < lev) {
				gainLevelBlackjack ();
		}
	}
	
	public static decimal getBet(int index) {
		if (usingPercentageBets){
			return getPercentageBet(index);
		}
		else{
			// With high roller on, the index one past the list returns a fixed 100000 that is not
			// scaled by the machine price.
			if(index == bets.Count && highRollerMagnitudeEnabled()){
				return 100000;
			}
			
			// Indices past the end reuse the last bet, e.g. index 5 with one bet gives 10 times
			// the machine price.
			if (bets.Count <= index) {
						return bets [bets.Count - 1] * MonoSingletonSelfGenerating<SlotsEngine>.Instance.machinePrice;
				}
				return bets [index] * MonoSingletonSelfGenerating<SlotsEngine>.Instance.machinePrice;
		}
	}
	
	public static int getBetCount() {
		if (usingPercentageBets){
			return getPercentageBetCount();
		}
		else{
			return bets.Count + (highRollerMagnitudeEnabled() ? 1: 0);
		}
	}
	
	private static bool highRollerMagnitudeEnabled(){
		// High roller only counts from level 30.
		if(currentLevel < 30){
			return false;
		}
		return HighRollerManager.isEnabled;
	}
	
	public static int getPeriodicIntervalSeconds() {
		// The active special shortens the interval to 2 hours.
		if (SpecialsManager.IsActive(SpecialsManager.bonus_each_2_hours)) {
			return 60 * 60 * 2;              
		}
		return periodicIntervalSeconds;
	}
	
	public static decimal getPercentageBet(int index){
		// Out-of-range indices clamp to the last entry; an empty list, before recalcPercentageBets
		// has run, throws here.
		if(percentageBets.Count <= index){
			return percentageBets[percentageBets.Count -1];
		}
		return percentageBets[index];
		
	}
	public static int getPercentageBetCount(){
		return percentageBets.Count;
	}
	
	public static void recalcPercentageBets(){//this function should be called if a score has changed and the ranges need to be updated
		percentageBets.Clear();

		// The first table entry goes in as is; the rest are converted by the player score between
		// the min and max balances.
		percentageBets.Add(betPercentages[0]);
		//add each percentage to the bets table
		for(int i = 1; i < betPercentages.Length; i++){
			
			percentageBets.Add(PlayerScore.Instance.GetBetFromPercentage(betPercentages[i], minBetPercentageBalance, maxBetPercentageBalance));
		}
	}
	
	private static void initEconForBlackjack() {

		currentLevel = 0;
		bets.Clear();
		bets.Add(10); // min bet
		
		periodicCreditBonus = 200;
		periodicIntervalSeconds = (60 * 60 * 4); //4 hours
		
		awardSecretCreditBonus = false;
		secretCreditBonusMin = 750;
		// The first secret bonus is due at level 5, and the minimum starts at 750.
		nextSecretCreditBonusLevel = 5;
		
		gainLevelBlackjack();
	}
	
	private static void gainLevelBlackjack() {
		
		incMaxBet = false;
		
		currentLevel++;
		// The XP needed is looked up for the new level in the table as extended by PririToUtils.
		xpNeeded = pririto.PririToUtils.ExtendIntegerTable(xpTable, currentLevel);
		
		// The credit bonus grows by one per level and is capped: level 1 gives 49, and level 202
		// or higher gives 250.
		levelCreditBonus = Math.Min(currentLevel + 8 + 40, 250);
		
		// True only on the level that reaches the threshold. Trace: level 5 raises the minimum to
		// 1000 and the next threshold to 20; level 20 raises them to 1250 and 35. The bonus is the
		// larger of the minimum and the stored total, with the fraction dropped.
		awardSecretCreditBonus = (currentLevel >= nextSecretCreditBonusLevel);
		if (awardSecretCreditBonus) {
			nextSecretCreditBonusLevel += 15;
			secretCreditBonusMin += 250;
			secretCreditBonus = Math.Truncate(Math.Max(secretCreditBonusMin, getSecretBonusContrib()));
		}
	}



	/// <summary>
	/// Returns 0 when no key is stored.
	/// </summary>
	private static decimal getSecretBonusContrib(){
		decimal bon = 0;
		if (PlayerPrefs.HasKey(prefkey)) {
			bon = decimal.Parse(PlayerPrefs.GetString(prefkey));
		}
		return bon;
	}



	public static void addBetToSecretBonus(decimal betamt){
		decimal acc = getSecretBonusContrib();
		// The share is draw/100000 of the bet; e.g. a draw of 300 on a bet of 1000 adds 3.
		decimal contrib = ((decimal)RandomSet.singleInRange(250, 450) * betamt) / 100000m;
		acc +=  contrib;
		// Stored as a decimal string and parsed back by getSecretBonusContrib.
		PlayerPrefs.SetString(prefkey, acc.ToString());
	}

	public static void resetSecretBonusContrib(){
		PlayerPrefs.SetString(prefkey, "0");
	}	
}
