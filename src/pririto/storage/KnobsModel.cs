/*
 * Gives read access to the configuration held in mainDataSource, with getters for sections such as
 * coupon, leaderboard, playercard, rnggod and ad_display. Most getters wrap their section in a
 * JsonDictionary and read one key, some passing an extra number such as 40 or 12 to getInt. The
 * leaderboard and update_prompt getters first try a replacement stored in PlayerPrefs, but only
 * for ids listed in StorageManager.RequiredUpdatedKnobs. getNewsFlashConfiguration returns null
 * when its section is absent, and isFeatureEnabled returns false for an unknown key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace pririto.storage
{
	public class KnobsModel : DefaultModel
	{		
		public KnobsModel() : base()
		{						
		}
		
		public KnobsModel(IDictionary data) : base(data)
		{
			mainDataSource = data;
		}

		/// <summary>
		/// Returns the parsed PlayerPrefs value for a listed id, or null when the id is not listed
		/// or nothing usable is stored.
		/// </summary>
		private object IsDynamicKnob(string knobId)
		{
			if(StorageManager.RequiredUpdatedKnobs.Contains(knobId)) return GetDynamicKnob(knobId);
			return null;
		}

		private object GetDynamicKnob(string knobId)
		{
			// With a null default, an absent key and a stored empty string both lead to null
			// below.
			string result = PlayerPrefs.GetString(knobId, null);
			if(result != null && result != string.Empty)
			{
				// The stored text must be JSON; callers cast the result with "as IDictionary",
				// which gives null for anything but an object.
				return MiniJSON.Json.Deserialize(result);
			}
			return null;
		}

		public JsonDictionary getCouponsDefinition()
		{
			return new JsonDictionary(mainDataSource["coupon"] as IDictionary);
		}
		
		public string getVipEmailAddress()
		{
			return new JsonDictionary(mainDataSource["vip"] as IDictionary).getString("email", "support@game.com");
		}
		
		public bool getCouponsEnabled()
		{
			return new JsonDictionary(mainDataSource["coupon"] as IDictionary).getBool("enabled");
		}
		
		public int getCouponsRefreshTime()
		{
			return new JsonDictionary(mainDataSource["coupon"] as IDictionary).getInt("refresh", 40);
		}
		
		public int getPurchaseCouponRefreshTime()
		{
			return new JsonDictionary(mainDataSource["coupon"] as IDictionary).getInt("purchase", 12);
		}
		
		public int getMaximumCoupons()
		{
			return new JsonDictionary(mainDataSource["coupon"] as IDictionary).getInt("max", 6);
		}	
	
		public int getFirstTimeBuyerCouponRefresh()
		{
			return new JsonDictionary(mainDataSource["coupon"] as IDictionary).getInt("escalation", 48);
		}
		
		public JsonDictionary getLeaderboardConfiguration()
		{	
			// A stored replacement is used instead of the whole leaderboard section; the two are
			// not merged.
			var jackpotKnob = IsDynamicKnob("leaderboard");
			if(jackpotKnob != null)
			{			
				return new JsonDictionary(jackpotKnob as IDictionary);
			}	
			return new JsonDictionary(mainDataSource["leaderboard"] as IDictionary);
		}
		
		public JsonDictionary getProgressiveJackpotConfiguration()
		{			
			return new JsonDictionary(mainDataSource["progressive_jackpot"] as IDictionary);
		}

		public JsonDictionary getNewsFlashConfiguration()
		{
			// Callers must handle the null returned when news_flash is missing.
			if (!mainDataSource.Contains("news_flash"))
				return null;
			return new JsonDictionary(mainDataSource["news_flash"] as IDictionary);
		}

		public JsonDictionary getLevelUpGiftConfiguration()
		{			
			JsonDictionary json = new JsonDictionary(mainDataSource["level_up_gift"] as IDictionary);
			return json;
		}
		
		public JsonDictionary getBribeCycleConfiguration()
		{
			return new JsonDictionary(mainDataSource["bribe_cycle"] as IDictionary);
		}
		
		public JsonDictionary getUpdatePromptConfiguration()
		{
			var jackpotKnob = IsDynamicKnob("update_prompt");
			if(jackpotKnob != null)
			{			
				return new JsonDictionary(jackpotKnob as IDictionary);
			}				
			return new JsonDictionary(mainDataSource["update_prompt"] as IDictionary);
		}

		public bool isFeatureEnabled(string featureKey)
		{
			bool returnValue;

			// The ContainsKey check needs mainDataSource to be a Dictionary<string, object>.
			if ((mainDataSource as Dictionary<string, object>).ContainsKey(featureKey))
			{
				returnValue = new JsonDictionary(mainDataSource[featureKey] as IDictionary).getBool("enabled");
			}
			else
			{
				returnValue = false;
			}

			return returnValue;
		}

		public bool isPlayerCardEnabled()
		{
			return new JsonDictionary(mainDataSource["playercard"] as IDictionary).getBool("enabled");
		}

		public List<object> getPlayerCardConfiguration()
		{
			return new JsonDictionary(mainDataSource["playercard"] as IDictionary).getList("values");
		}

		public int getPlayerCardBonusByIndex(int index)
		{
			// Reads values[index]["bonus"] through ToString and int.Parse, so both numeric and
			// string JSON values work; an index outside the list throws.
			IList configurations = (mainDataSource["playercard"] as IDictionary)["values"] as IList;
			return int.Parse((configurations[index] as IDictionary)["bonus"].ToString());
		}

		public int getPlayerCardAmountByIndex(int index)
		{
			IList configurations = (mainDataSource["playercard"] as IDictionary)["values"] as IList;
			// Same lookup as getPlayerCardBonusByIndex, reading "amount" instead.
			return int.Parse((configurations[index] as IDictionary)["amount"].ToString());
		}

		public int getScrapbookCompletionValue()
		{
			return new JsonDictionary(mainDataSource["scrapbook"] as IDictionary).getInt("completion_value", 0);
		}
		
		public bool IsRNGGodEnabled()
		{
			return new JsonDictionary(mainDataSource["rnggod"] as IDictionary).getBool("masterenable");
		}
		
		public int highBalanceThreshold()
		{
			return new JsonDictionary(mainDataSource["rnggod"] as IDictionary).getInt("highbalancethreshold", 0);
		}
		
		public float highBalanceDrain()
		{
			return new JsonDictionary(mainDataSource["rnggod"] as IDictionary).getFloat("highbalancedrain", 0);
		}
		
		public int ftuxBetChangeCount()
		{
			return new JsonDictionary(mainDataSource["ad_display"] as IDictionary).getInt("ftux_bet_change_count", 12);
		}
		
		public int ftuxBetChangeDayTolerance()
		{
			return new JsonDictionary(mainDataSource["ad_display"] as IDictionary).getInt("ftux_bet_change_day_tolerance", 5);
		}
	}
}
