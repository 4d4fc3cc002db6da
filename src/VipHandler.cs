/*
 * Applies the VIP program to purchases and answers level questions. Points accumulate in
 * App.Player.VipPonts. A level is the number of VipEconomy configuration rows whose req_points the
 * points meet, and level N reads its percentages from row N-1, so level 0 gets no bonus.
 * ProcessPurchase filters by purchase type, grants extra credits, keys, eggs and powerups at the
 * current level's rate, then stores price-based points boosted by vip_pct. The Hypothesize methods
 * run the same point arithmetic without storing anything, and a separate dollar-based table serves
 * GetVIPLevelOld.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using pririto.plugins;

public class VipHandler : DefaultHandler
{
	//persisted in player's data
	public int TotalPlayerPoints
	{
		get
		{
			// The getter reads through to the player record on every access, so points added by
			// ProcessPurchase show up at once in every level calculation.
			return App.Player.VipPonts;
		}
	}

	public const bool isEnabled = true;

	/// <summary>
	/// ProcessPurchase ignores any purchase whose type is not in this list: it grants no bonus
	/// items and no points.
	/// </summary>
	public static List<Consumable> AcceptedVipPurchaseTypes = new List<Consumable>{
		Consumable.credits,
		Consumable.keys, 
		Consumable.eggs,
		Consumable.powerups,
		Consumable.sale,
		Consumable.subscription,
		Consumable.special,
		Consumable.bundles
	};

	/// <summary>
	/// Rows must stay sorted by ascending dollars_required, because GetVIPLevelOld stops counting
	/// at the first threshold that is not met.
	/// </summary>
	private static List<Dictionary<string, int>> oldVIPBonuses = new List<Dictionary<string, int>>()
	{
		new Dictionary<string, int>
		{
			{ "dollars_required", 15 },
			{ COUPON_BONUS, 20 },
			{ "club_points", 10 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 40 },
			{ COUPON_BONUS, 30 },
			{ "club_points", 15 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 65 },
			{ COUPON_BONUS, 40 },
			{ "club_points", 20 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 100 },
			{ COUPON_BONUS, 50 },
			{ "club_points", 25 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 135 },
			{ COUPON_BONUS, 55 },
			{ "club_points", 35 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 185 },
			{ COUPON_BONUS, 60 },
			{ "club_points", 45 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 250 },
			{ COUPON_BONUS, 65 },
			{ "club_points", 55 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 325 },
			{ COUPON_BONUS, 70 },
			{ "club_points", 65 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 400 },
			{ COUPON_BONUS, 80 },
			{ "club_points", 75 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 500 },
			{ COUPON_BONUS, 90 },
			{ "club_points", 100 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 600 },
			{ COUPON_BONUS, 100 },
			{ "club_points", 125 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 700 },
			{ COUPON_BONUS, 110 },
			{ "club_points", 150 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 800 },
			{ COUPON_BONUS, 120 },
			{ "club_points", 175 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 900 },
			{ COUPON_BONUS, 130 },
			{ "club_points", 200 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 1000 },
			{ COUPON_BONUS, 140 },
			{ "club_points", 225 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 1250 },
			{ COUPON_BONUS, 160 },
			{ "club_points", 275 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 1500 },
			{ COUPON_BONUS, 180 },
			{ "club_points", 325 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 1750 },
			{ COUPON_BONUS, 200 },
			{ "club_points", 375 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 2000 },
			{ COUPON_BONUS, 220 },
			{ "club_points", 425 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 2500 },
			{ COUPON_BONUS, 250 },
			{ "club_points", 500 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 3000 },
			{ COUPON_BONUS, 300 },
			{ "club_points", 575 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 3500 },
			{ COUPON_BONUS, 350 },
			{ "club_points", 650 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 4000 },
			{ COUPON_BONUS, 400 },
			{ "club_points", 725 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 4500 },
			{ COUPON_BONUS, 450 },
			{ "club_points", 800 }
		},
		new Dictionary<string, int>
		{
			{ "dollars_required", 5500 },
			{ COUPON_BONUS, 500 },
			{ "club_points", 1000 }
		}
	};


	private static VipHandler _instance;

	#region Old Behaviour Configuration
	/// <summary>
	/// The handler is created lazily on first access, as a component on a new GameObject named
	/// VipHandler; Awake then keeps that object alive across scene loads.
	/// </summary>
	public static VipHandler Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject o = new GameObject("VipHandler");
				_instance = o.AddComponent<VipHandler>();
			}
			
			return _instance;
		}
	}
	#endregion
	
	#region Old Behaviour Configuration
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	#endregion

	#region New Behaviour Configuration
	public void ProcessPurchase(ref PurchaseModel currentPurchase)
	{
		// Unaccepted types leave the purchase model untouched, including VipApplied.
		if (!AcceptedVipPurchaseTypes.Contains(currentPurchase.PurchaseType))
		{
			return;
		}

		// Bonus amounts use the level from before this purchase's points are added. Each result is
		// truncated toward zero, e.g. 7 keys at 15% gives 1.05, so 1 key.
		int addedCredits = decimal.ToInt32(GetAdditionalAmountByAmountDecimal(currentPurchase.Credits));
		int addedKeys = GetAdditionalAmountByAmount(currentPurchase.Keys);
		int addedEggs = GetAdditionalAmountByAmount(currentPurchase.Eggs);
		int addedPowerups = GetAdditionalAmountByAmount(currentPurchase.Powerups);

		RewardPlayer(Consumable.credits, addedCredits);
		RewardPlayer(Consumable.keys, addedKeys);
		RewardPlayer(Consumable.eggs, addedEggs);
		RewardPlayer(Consumable.powerups, addedPowerups);

		// Example: a 4.99 sale gives 455 base points; with vip_pct 10 the bonus is 45, so 500
		// points are stored.
		int vipValue = CalculateVIPPointsFromPrice(currentPurchase.SalePrice);
		int addedVipPoints = (int)(GetVIPPercentBonus() * vipValue);
		int totalVipPoints = vipValue + addedVipPoints;

		//update purchase details
		currentPurchase.VipLevel = GetVIPLevel(-1);
		// VipLevel, set just above, is read before the points are stored below, so it records the
		// pre-purchase level; reversing that order would record the post-purchase level instead.
		currentPurchase.VipContribution = totalVipPoints;
		currentPurchase.VipApplied = true;
		currentPurchase.VipAddedCredits = addedCredits;
		currentPurchase.VipAddedKeys = addedKeys;
		currentPurchase.VipAddedEggs = addedEggs;
		currentPurchase.VipAddedPowerups = addedPowerups;

		//store the new points
		App.Player.VipPonts += totalVipPoints;
	}

	/// <summary>
	/// Returns the player's current total plus what the purchase would add, using the current
	/// level's vip_pct, without changing any state.
	/// </summary>
	public int HypothesizeTotalVIPPointsFromPurchase(PurchaseModel hypotheticalPurchase)
	{
		int vipValue = CalculateVIPPointsFromPrice(hypotheticalPurchase.SalePrice);
		int vipPoints = (int)(GetVIPPercentBonus() * vipValue);
		int totalPointsPurchases = vipValue + vipPoints;
		
		return this.TotalPlayerPoints + totalPointsPurchases;
	}
	
	/// <summary>
	/// Feeds the hypothetical total into GetVIPLevel in place of the stored points.
	/// </summary>
	public int HypothesizeVIPLevelFromPurchase(PurchaseModel hypotheticalPurchase)
	{
		int totalVipPoints = HypothesizeTotalVIPPointsFromPurchase(hypotheticalPurchase);
		return GetVIPLevel(totalVipPoints);
	}
	
	public float GetVIPPercentBonus()
	{
		int currentLevel = GetVIPLevel(-1);
		// Turns the level into a zero-based configuration row; level 0 becomes -1 and yields a 0%
		// bonus.
		currentLevel--;
		int bonus = currentLevel >= 0 ? (GetVIPConfiguration()[currentLevel]["vip_pct"]) : 0;
		
		return bonus / 100f;
	}
	
	/// <summary>
	/// Maps a sale price to base points through fixed tiers checked from the lowest up. A price
	/// falls into the first tier whose ceiling it does not exceed, so 1.00 gives 180 points.
	/// </summary>
	public static int CalculateVIPPointsFromPrice(float price)
	{
		if (price <= .99f)
		{
			return 9000/100;
		}
		else if (price <= 1.99f)
		{
			return 18000/100;
		}
		else if (price <= 2.99f)
		{
			return 27200/100;
		}
		else if (price <= 3.99f)
		{
			return 36300/100;
		}
		else if (price <= 4.99f)
		{
			return 45500/100;
		}
		else if (price <= 5.99f)
		{
			return 54600/100;
		}
		else if (price <= 6.99f)
		{
			return 63800/100;
		}
		else if (price <= 7.99f)
		{
			return 73000/100;
		}
		else if (price <= 8.99f)
		{
			return 82200/100;
		}
		else if (price <= 9.99f)
		{
			return 91500/100;
		}
		else if (price <= 14.99f)
		{
			return 137600/100;
		}
		else if (price <= 19.99f)
		{
			return 184000/100;
		}
		else if (price <= 29.99f)
		{
			return 276200/100;
		}
		else if (price <= 39.99f)
		{
			return 368500/100;
		}
		else if (price <= 49.99f)
		{
			return 461000/100;
		}
		else if (price <= 89.99f)
		{
			return 830100/100;
		}
		else if (price <= 99.99f)
		{
			return 922500/100;
		}
		else if (price <= 199.99f)
		{
			// This value is also what each 199.99 step above the last tier adds before the
			// remainder is priced again, e.g. 250 gives 18500 plus 8301 for about 50.01, totaling
			// 26801.
			return 1850000/100;
		}
		else
		{
			//calc recursive
			return 1850000/100 + CalculateVIPPointsFromPrice(price - 199.99f);
		}
	}
	
	/// <summary>
	/// Returns only the extra amount, not the amount plus the bonus. The value passes through
	/// float, so it carries float precision. With considerFirstPurchase false, the first-purchase
	/// rate is skipped.
	/// </summary>
	public decimal GetAdditionalAmountByAmountDecimal(decimal amount, bool considerFirstPurchase = true)
	{
		//this way me can determine if we need to understand the value bonus and the first purchase bonus
		if (considerFirstPurchase)
		{
			return (decimal)((float)amount * GetPurchasePercentByLevel());
		}
		else
		{
			return (decimal)((float)amount * GetPurchasePercentWithoutFirst());
		}
	}

	/// <summary>
	/// The integer counterpart; the product is truncated toward zero.
	/// </summary>
	public int GetAdditionalAmountByAmount(int amount, bool considerFirstPurchase = true)
	{
		//this way me can determine if we need to understand the value bonus and the first purchase bonus
		if (considerFirstPurchase)
		{
			return (int)(amount * GetPurchasePercentByLevel());
		}
		else
		{
			return (int)(amount * GetPurchasePercentWithoutFirst());
		}

	}

	public float GetPurchasePercentByLevel(int level = -1)
	{
		// A player with no recorded purchases gets a factor of 2, whatever the level, so the extra
		// amount is double the purchased amount: 100 credits bring 200 more.
		if (App.Player.TotalPurchase <= 0)
		{
			return 2;
		}
		else
		{
			return GetPurchasePercentWithoutFirst(level);
		}
	}
	/// <summary>
	/// Passing -1 uses the current level. Any other value is a level, not a row index, and is
	/// shifted down by one before lookup.
	/// </summary>
	public float GetPurchasePercentWithoutFirst(int level = -1)
	{
		if (level == -1)
		{
			level = GetVIPLevel(-1);
		}
		level--;
		int bonus = level >= 0 ? (GetVIPConfiguration()[level]["purchase_pct"]) : 0;
		
		return bonus / 100f;
	}

	/// <summary>
	/// Uses the same level-to-row shift as GetPurchasePercentWithoutFirst; percentages come back as
	/// fractions, so 25 in the configuration returns 0.25.
	/// </summary>
	public float GetLoginBonusPercentByLevel(int cardLevel = -1) 
	{
		if (cardLevel == -1)
		{
			cardLevel = GetVIPLevel(-1);
		}
		cardLevel--;
		int bonus = cardLevel >= 0 ? (GetVIPConfiguration()[cardLevel]["login_pct"]) : 0;
		return bonus / 100f;
	}

	public float GetVipPercentByLevel(int cardLevel = -1)
	{
		if (cardLevel == -1)
		{
			cardLevel = GetVIPLevel(-1);
		}
		cardLevel--;
		int bonus = cardLevel >= 0 ? (GetVIPConfiguration()[cardLevel]["vip_pct"]) : 0;
		return bonus / 100f;
	}

	/// <summary>
	/// Returns the raw club_points count, not a fraction; level 0 gets 0.
	/// </summary>
	public int GetClubPointsByLevel(int level = -1)
	{
		if (level == -1)
		{
			level = GetVIPLevel(-1);
		}
		level--;
		int clubPoints = level >= 0 ? (GetVIPConfiguration()[level]["club_points"]) : 0;
		return clubPoints;
	}

	#endregion
	
	/// <summary>
	/// Only the denominator follows the level argument; the numerator always comes from the stored
	/// points. Example: rows with req_points 100 and 300 and 150 points give level 1, so 50 earned
	/// of 200, which is 0.25.
	/// </summary>
	public float GetLevelProgressPercent(int level = -1)
	{
		if (level == -1)
		{
			level = GetVIPLevel(-1);
		}
		//well if we are max level, return 100%
		if (IsMaxLevel())
		{
			return 1;
		}
		else
		{
			float pointsEarnedThisLevel = GetPointsEarnedThisLevel(-1);
			float pointsToEarnThisLevel = GetTotalPointsToEarnThisLevel(level);

			return (pointsEarnedThisLevel / pointsToEarnThisLevel);
		}
	}

	public int GetPointsEarnedThisLevel(int totalPlayerPoints = -1)
	{
		if (totalPlayerPoints == -1)
		{
			totalPlayerPoints = TotalPlayerPoints;
		}
		int currentLevel = GetVIPLevel(totalPlayerPoints);
		// Subtracts the threshold of the level already reached (row level-1); at level 0 the count
		// starts from zero.
		int minimisedTotalPlayerPoints = currentLevel > 0 ? (GetRequiredPointsByIndex(currentLevel - 1)) : 0;
		int earnedSoFar = Mathf.Max(totalPlayerPoints - minimisedTotalPlayerPoints, 0);

		return earnedSoFar;
	}

	public int GetTotalPointsToEarnThisLevel(int level = -1)
	{
		if (level == -1)
		{
			level = GetVIPLevel(-1);
		}
		// The row whose index equals the level is the next threshold. Past the last row,
		// GetRequiredPointsByIndex returns the top threshold.
		int maximisedPlayerPoints = GetRequiredPointsByIndex(level);
		int minimisedPlayerPoints = level > 0 ? (GetRequiredPointsByIndex(level - 1)) : 0;
		int toEarnThisLevel = maximisedPlayerPoints - minimisedPlayerPoints;

		return toEarnThisLevel;
	}

	public bool IsMaxLevel()
	{
		// True once the threshold of every configuration row is met.
		return (GetVIPLevel(-1) >= GetMaxVIPLevel());
	}

	public int GetMaxVIPLevel()
	{
		return GetVIPConfiguration().Count;
	}

	#region Old Behaviour Configuration
	public static int GetVIPLevelOld(float playerTotalPurchased)
	{
		// A stored player_got_free_item flag adds 1.99 dollars before the comparison.
		float firstPurchaseBonus = (PlayerPrefs.GetInt("player_got_free_item", 0) > 0) ? 1.99f : 0;
		//this needs to be rounded up
		float ammountToEvaluate = playerTotalPurchased + firstPurchaseBonus;
		// The sum is rounded up: 13.50 plus 1.99 is 15.49, then 16, which meets the 15 threshold
		// but not 40, giving level 1.
		int roundedAmount = (int)Mathf.Ceil(ammountToEvaluate);
		
		int level = 0;
		
		foreach (Dictionary<string, int> dict in GetOldVipValues())
		{
			if (roundedAmount >= dict["dollars_required"])
			{
				level++;
			}
			else
			{
				//as these are sorted, no need to continue exploring
				break;
			}
		}
		
		return level;
	}
	#endregion

	public int GetVIPLevel(int fromPoints = -1)
	{
		// -1 means the stored points, so a literal -1 cannot be evaluated; any value below the
		// first threshold gives level 0.
		int pointsToEvaluate = fromPoints == -1 ? TotalPlayerPoints : fromPoints;
		int level = 0;
		
		foreach (Dictionary<string, int> dict in GetVIPConfiguration())
		{
			// Counts rows until the first unmet threshold, so it relies on rows sorted by
			// ascending req_points.
			if (pointsToEvaluate >= dict["req_points"])
			{
				level++;
			}
			else
			{
				//as these are sorted, no need to continue exploring
				break;
			}
		}
		
		return level;
	}
	
	public static List<Dictionary<string, int>> GetVIPConfiguration ()
	{
		return VipEconomy.GetVipConfiguration();
	}

	/// <summary>
	/// The ByIndex getters take zero-based rows directly, with no level shift, and throw for
	/// indices outside the list.
	/// </summary>
	public int GetClubPointsByIndex(int index)
	{
		return GetVIPConfiguration()[index]["club_points"];
	}

	public int GetVIPPurchasePercentByIndex(int index)
	{
		return GetVIPConfiguration()[index]["purchase_pct"];
	}

	public int GetLoginBonusPercentByIndex(int index)
	{
		return GetVIPConfiguration()[index]["login_pct"];
	}

	public int GetVipPercentByIndex(int index)
	{
		return GetVIPConfiguration()[index]["vip_pct"];
	}

	public int GetRequiredPointsByIndex(int index)
	{
		// Indices past the end return the last threshold instead of throwing.
		if (index >= GetVIPConfiguration().Count)
		{
			return GetMaxRequiredPoints();
		}
		return GetVIPConfiguration()[index]["req_points"];
	}

	public int GetMaxRequiredPoints()
	{
		// The Max getters read the last row and need a non-empty configuration.
		return GetVIPConfiguration()[GetVIPConfiguration().Count - 1]["req_points"];
	}

	public int GetMaxBonus()
	{
		return GetVIPConfiguration()[GetVIPConfiguration().Count - 1]["purchase_pct"];
	}

	public int GetMaxClubPoints()
	{
		return GetVIPConfiguration()[GetVIPConfiguration().Count - 1]["club_points"];
	}


	//get values before max values
	public int GetMaxAmountAchievable()
	{
		// Reads the second-to-last row, so at least two rows are required.
		return GetVIPConfiguration()[GetVIPConfiguration().Count - 2]["req_points"];
	}
	
	public int GetMaxBonusAchievable()
	{
		return GetVIPConfiguration()[GetVIPConfiguration().Count - 2]["purchase_pct"];
	}

	public int GetMaxClubPointsAchievable()
	{
		return GetVIPConfiguration()[GetVIPConfiguration().Count - 2]["club_points"];
	}

	public static List<Dictionary<string, int>> GetOldVipValues()
	{
		return oldVIPBonuses;
	}

}
