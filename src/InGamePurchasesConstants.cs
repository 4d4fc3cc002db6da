/*
 * Builds a new list of purchase IDs each call: one read from the app config, two fixed.
 */
using System.Collections.Generic;
using pririto;

public class InGamePurchasesConstants 
{
	
	public static List<string> GetInGamePurchases()
	{
		return new List<string>() {App.Config.Key("noAdsUpgrade"), "blackjack_doubler1", "blackjack_buyboth1"};
	}
}
