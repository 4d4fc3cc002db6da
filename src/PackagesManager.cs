/*
 * Serves a static catalogue of purchasable packages held as lists of string-keyed dictionaries,
 * handing them out wrapped in JsonDictionary. Every lookup goes through GetListToUseForGame, which
 * picks a table by package type and, for credits and bundles, rewrites the coin amounts in place
 * before returning the table. Credit amounts are rebuilt from the dynamicModifier table and the
 * current CreditsBonus. Bundle amounts are then derived from those rebuilt credit packs, so the
 * credit step must run first. Ids are routed to a table by substring in InferPackageKind, while
 * special purchases are priced straight from their own table.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using pririto.storage;
using System;
using System.Globalization;
using UnityEngine;

public class PackagesManager
{
    /// <summary>
    /// Type names passed to the lookups, and also the dictionary keys that hold each amount; PRICE
    /// is the key for the sale price text.
    /// </summary>
    public const string CREDITS = "credits";
    public const string KEYS = "keys";
    public const string POWERUPS = "powerups";
    public const string EGGS = "eggs";
    public const string BUNDLES = "bundles";
    public const string SPECIAL = "special";
    public const string PRICE = "sale_price";

    /// <summary>
    /// Base coin amounts of the seven credit packs; each equals its dynamicModifier entry times
    /// 100, so a bonus of exactly 100 reproduces them (30 * 100 = 3000).
    /// </summary>
    public const int CP1 = 3000;
    public const int CP2 = 9200;
    public const int CP3 = 21000;
    public const int CP4 = 52500;
    public const int CP5 = 175000;
    public const int CP6 = 450000;
    public const int CP7 = 1200000;

    /// <summary>
    /// Maps a sale price, as text, to that pack's coin amount in hundreds; AddDynamiCreditModifier
    /// finds entries by formatting the parsed price back to a string, so keys must be in that form
    /// ("1.99", not "1.990").
    /// </summary>
    static Dictionary<string, object> dynamicModifier = new Dictionary<string, object>
    {
        {"1.99", 30},
        {"4.99", 92},
        {"9.99", 210},
        {"19.99", 525},
        {"49.99", 1750},
        {"99.99", 4500},
        {"199.99", 12000 }
    };

    /// <summary>
    /// Special items carry no coins; they are returned unchanged for the SPECIAL type and priced
    /// directly by GetPriceForSpecialPurchase.
    /// </summary>
    static List<Dictionary<string, object>> SpecialPackages = new List<Dictionary<string, object>>
    {
        new Dictionary<string, object>{
            {"id", "removeads"},
            {CREDITS, 0},
            {"regular_price", "2.99"},
            {"on_sale", false},
            {PRICE, "2.99" }
        },
        new Dictionary<string, object>{
            {"id", "blackjack_removeads1"},
            {CREDITS, 0},
            {"regular_price", "2.99"},
            {"on_sale", false},
            {PRICE, "2.99" }
        },
        new Dictionary<string, object>{
            {"id", "blackjack_buyboth1"},
            {CREDITS, 0},
            {"regular_price", "1.99"},
            {"on_sale", false},
            {PRICE, "1.99" }
        }
    };

    /// <summary>
    /// Credit packs in ascending price; the CREDITS entries are overwritten by
    /// AddDynamiCreditModifier whenever the bonus is positive, after which they hold doubles rather
    /// than ints. GetAmountPerUnitSpent relies on the first entry.
    /// </summary>
    static List<Dictionary<string, object>> CreditPackages = new List<Dictionary<string, object>>
    {
        new Dictionary<string, object>{
            {"id", "blackjack_credits1"},
            {CREDITS, CP1},
            {"regular_price", "1.99"},
            {PRICE, "1.99" }
        },
        new Dictionary<string, object>{
            {"id", "blackjack_credits2"},
            {CREDITS, CP2},
            {"regular_price", "4.99"},
            {PRICE, "4.99" }
        },
        new Dictionary<string, object>{
            {"id", "blackjack_credits3"},
            {CREDITS, CP3},
            {"regular_price", "9.99"},
            {PRICE, "9.99" }
        },
        new Dictionary<string, object>{
            {"id", "blackjack_credits4"},
            {CREDITS, CP4},
            {"regular_price", "19.99"},
            {PRICE, "19.99" }
        },
        new Dictionary<string, object>{
            {"id", "blackjack_credits5"},
            {CREDITS, CP5},
            {"regular_price", "49.99"},
            {PRICE, "49.99" }
        },
        new Dictionary<string, object>{
            {"id", "blackjack_credits6"},
            {CREDITS, CP6},
            {"regular_price", "99.99"},
            {PRICE, "99.99" }
        },
        new Dictionary<string, object>{
            {"id", "blackjack_credits7"},
            {CREDITS, CP7},
            {"regular_price", "199.99"},
            {PRICE, "199.99" }
        }
    };

    /// <summary>
    /// The CREDITS numbers here are only starting values: AddDynamicBundleModifier replaces each
    /// one with the coins of the credit pack whose sale price equals modifier_price, times
    /// modifier. At base amounts bundle1 becomes 3000 * 12.5 = 37500. Every modifier_price must
    /// match a credit pack's sale price.
    /// </summary>
    static List<Dictionary<string, object>> Bundles = new List<Dictionary<string, object>>
    {
        new Dictionary<string, object>{
            {"id", "blackjack_bundle1"},
            {CREDITS, 13000},
            {KEYS, 0},
            {POWERUPS, 0},
            {EGGS, 0},
            {"regular_price", 25},
            {"on_sale", true},
            {"highest_purchase", 6.99},
            {PRICE, "6.99" },
            {"modifier_price", "1.99"},
            { "modifier", 12.5f }
        },
        new Dictionary<string, object>{
            {"id", "blackjack_bundle2"},
            {CREDITS, 22500+3000},
            {KEYS, 0},
            {POWERUPS, 0},
            {EGGS, 0},
            {"regular_price", 50},
            {"on_sale", true},
            {"highest_purchase", 14.99},
            {PRICE, "14.99" },
            {"modifier_price", "1.99"},
            { "modifier", 25f }
        },
        new Dictionary<string, object>{
            {"id", "blackjack_bundle3"},
            {CREDITS, 52500+13000},
            {KEYS, 0},
            {POWERUPS, 0},
            {EGGS, 0},
            {"regular_price", 130},
            {"on_sale", true},
            {"highest_purchase", 39.99},
            {PRICE, "39.99" },
            {"modifier_price", "4.99"},
            { "modifier", 25f }
        },
        new Dictionary<string, object>{
            {"id", "blackjack_bundle4"},
            {CREDITS, 126000+25000},
            {KEYS, 0},
            {POWERUPS, 0},
            {EGGS, 0},
            {"regular_price", 300},
            {"on_sale", true},
            {"highest_purchase", 89.99},
            {PRICE, "89.99" },
            {"modifier_price", "9.99"},
            { "modifier", 30f }
        },
        new Dictionary<string, object>{
            {"id", "blackjack_bundle5"},
            {CREDITS, 252000+50000},
            {KEYS, 0},
            {POWERUPS, 0},
            {EGGS, 0},
            {"regular_price", 600},
            {"on_sale", true},
            {"highest_purchase", 999999},
            {PRICE, "199.99" },
            {"modifier_price", "19.99"},
            { "modifier", 30f }
        }
    };

    /// <summary>
    /// Key, egg and powerup tables use the tag, amount, bonus and price keys, the layout that
    /// GetTotalAmountByPackage(JsonDictionary) reads, with bonus as a whole percentage.
    /// </summary>
    static List<Dictionary<string, object>> KeyPackages = new List<Dictionary<string, object>>
    {
        new Dictionary<string, object>{
            {"tag", "slots_keys1"},
            {"amount", 3},
            {"bonus", 0},
            {"price", "0.99"}
        },
        new Dictionary<string, object>{
            {"tag", "slots_keys2"},
            {"amount", 16},
            {"bonus", 0},
            {"price", "4.99"}
        },
        new Dictionary<string, object>{
            {"tag", "slots_keys3"},
            {"amount", 30},
            {"bonus", 18},
            {"price", "9.99"}
        },
        new Dictionary<string, object>{
            {"tag", "slots_keys4"},
            {"amount", 80},
            {"bonus", 25},
            {"price", "19.99"}
        },
        new Dictionary<string, object>{
            {"tag", "slots_keys5"},
            {"amount", 240},
            {"bonus", 25},
            {"price", "49.99"}
        },
    };

    static List<Dictionary<string, object>> EggPackages = new List<Dictionary<string, object>>
    {
        new Dictionary<string, object>{
            {"tag", "slots_eggs2"},
            {"amount", 3},
            {"bonus", 0},
            {"price", "4.99"}
        },
        new Dictionary<string, object>{
            {"tag", "slots_eggs3"},
            {"amount", 6},
            {"bonus", 0},
            {"price", "9.99"}
        },
        new Dictionary<string, object>{
            {"tag", "slots_eggs4"},
            {"amount", 13},
            {"bonus", 15},
            {"price", "19.99"}
        },
        new Dictionary<string, object>{
            {"tag", "slots_eggs5"},
            {"amount", 40},
            {"bonus", 25},
            {"price", "49.99"}
        },
    };

    static List<Dictionary<string, object>> PowerupPackages = new List<Dictionary<string, object>>
    {
        new Dictionary<string, object>{
            {"tag", "slots_powerups1"},
            {"amount", 10},
            {"bonus", 0},
            {"price", "1.99"}
        },
        new Dictionary<string, object>{
            {"tag", "slots_powerups2"},
            {"amount", 55},
            {"bonus", 0},
            {"price", "9.99"}
        },
        new Dictionary<string, object>{
            {"tag", "slots_powerups3"},
            {"amount", 100},
            {"bonus", 15},
            {"price", "19.99"}
        },
        new Dictionary<string, object>{
            {"tag", "slots_powerups4"},
            {"amount", 240},
            {"bonus", 25},
            {"price", "49.99"}
        },
        new Dictionary<string, object>{
            {"tag", "slots_powerups5"},
            {"amount", 480},
            {"bonus", 25},
            {"price", "99.99"}
        },
    };

    static Dictionary<string, int> im;

    /// <summary>
    /// Returns coins per currency unit of the first credit pack after the bonus step; with 3000
    /// coins and a price read as 1.99 this is about 1507.5. Dividing an int by a float gives a
    /// float, so nothing is truncated.
    /// </summary>
    public static float GetAmountPerUnitSpent()
    {
        List<Dictionary<string, object>> creditPackages = GetListToUseForGame(CREDITS);
        var firstPackage = new JsonDictionary(creditPackages[0]);
        float price = firstPackage.getFloat(PRICE, 0);
        int amount = firstPackage.getInt(CREDITS, 0);
        return (amount / price);
    }

    public static JsonDictionary GetBundleByIndex(int index)
    {
        // Each call reruns the bundle rewrite; an index outside 0 to count minus one throws
        // ArgumentOutOfRangeException from the list indexer.
        return new JsonDictionary(GetListToUseForGame(BUNDLES)[index]);
    }

    public static JsonDictionary GetBundleById(string bundleId)
    {
        List<Dictionary<string, object>> bundles = GetListToUseForGame(BUNDLES);
        foreach (var bundle in bundles)
        {
            // Exact, case-sensitive match on the id; the first hit wins, and null is returned when
            // nothing matches.
            if (bundle["id"].ToString() == bundleId)
            {
                return new JsonDictionary(bundle);
            }
        }
        return null;
    }

    public static int GetBundlesCount()
    {
        var bundlePackages = GetListToUseForGame(BUNDLES);
        // Returns 0 rather than throwing if the lookup yields null.
        return bundlePackages != null ? bundlePackages.Count : 0;
    }

    private static List<Dictionary<string, object>> GetListToUseForGame(string packageType)
    {
        List<Dictionary<string, object>> packages;
        // KEYS, POWERUPS and EGGS yield null, so callers that index or iterate the result throw
        // for them, while GetPackagesByType passes the null on. Any unlisted type, including
        // CREDITS, falls to the default branch and gets the credit packs.
        switch (packageType)
        {
            case KEYS:
                packages = null;
                break;
            case POWERUPS:
                packages = null;
                break;
            case EGGS:
                packages = null;
                break;
            case BUNDLES:
                // The bundle step calls back into this method for credits, so credit amounts are
                // rebuilt before bundle amounts are derived from them.
                packages = AddDynamicBundleModifier(Bundles);
                break;
            case SPECIAL:
                packages = SpecialPackages;
                break;
            default:
                packages = AddDynamiCreditModifier(CreditPackages, CREDITS);
                break;
        }
        return packages;
    }

    public static int GetCreditsAmountByIndex(string packageType, int packageIndex)
    {
        var packages = GetListToUseForGame(packageType);
        // Reads the CREDITS key as the base amount, with the bonus key applied on top.
        return GetTotalAmountByPackage(new JsonDictionary(packages[packageIndex]), CREDITS);
    }

    public static float GetSalePriceByIndex(string packageType, int index)
    {
        var packages = GetListToUseForGame(packageType);
        var package = new JsonDictionary(packages[index]);

        // Reads the sale price key, falling back to 1.00.
        var price = package.getFloat(PRICE, 1.00f);
        return price;
    }

    public static float GetPriceByIndex(string packageType, int index)
    {
        var packages = GetListToUseForGame(packageType);
        var package = new JsonDictionary(packages[index]);

        var price = package.getFloat("price", 1.00f);
        return price;
    }

    public static JsonDictionary GetPackageByIndex(string packageType, int index)
    {
        var packages = GetListToUseForGame(packageType);
        var package = new JsonDictionary(packages[index]);

        return package;
    }

    /// <summary>
    /// Wraps the raw dictionary so that the JsonDictionary overload does the work.
    /// </summary>
    public static int GetTotalAmountByPackage(IDictionary thePack)
    {
        return GetTotalAmountByPackage(new JsonDictionary(thePack));
    }

    public static int GetTotalAmountByPackage(JsonDictionary thePack)
    {
        // Bonus is read as text and placed after "1.", so it acts as a percentage: 25 gives 1.25,
        // and 0 gives 1.00. A single digit is padded, so 5 gives 1.05 rather than 1.5. Three or
        // more digits become extra decimal places, so 100 gives 1.100.
        var bonus = thePack.getString("bonus", "0");
        if (bonus.Length == 1) bonus = "0" + bonus;

        var multiplier = float.Parse("1." + bonus, CultureInfo.InvariantCulture);

        // A missing amount falls back to 100. For example, amount 80 with bonus 25 gives 80 * 1.25
        // = 100; Math.Round goes to the nearest whole number, with ties going to even.
        return (int)Math.Round(thePack.getInt("amount", 100) * multiplier);
    }

    /// <summary>
    /// Same bonus rule as above, but the base amount comes from the key named by currencyType, such
    /// as CREDITS.
    /// </summary>
    public static int GetTotalAmountByPackage(JsonDictionary thePack, string currencyType)
    {
        var bonus = thePack.getString("bonus", "0");
        if (bonus.Length == 1) bonus = "0" + bonus;

        var multiplier = float.Parse("1." + bonus, CultureInfo.InvariantCulture);

        return (int)Math.Round(thePack.getInt(currencyType, 100) * multiplier);
    }

    public static string GetIdByIndex(string packageType, int packageIndex)
    {
        var packages = GetListToUseForGame(packageType);
        // Throws if the entry has no id key, so only tables whose entries use id rather than tag
        // work here.
        return packages[packageIndex]["id"].ToString();
    }

    /// <summary>
    /// Returns the same List&lt;JsonDictionary&gt; typed as a non-generic IList, including null for
    /// types that have no list.
    /// </summary>
    public static IList GetPackages(string packageType)
    {
        return GetPackagesByType(packageType);
    }

    public static List<JsonDictionary> GetPackagesByType(string packageType)
    {
        List<Dictionary<string, object>> packages = GetListToUseForGame(packageType);
        List<JsonDictionary> jsonDictionaries = new List<JsonDictionary>();
        // Types without a list give null here rather than an empty list.
        if (packages != null)
        {
            for (int i = 0; i < packages.Count; i++)
            {
                jsonDictionaries.Add(new JsonDictionary(packages[i]));
            }
            return jsonDictionaries;
        }
        return null;
    }

    public static List<Dictionary<string, object>> AddDynamiCreditModifier(List<Dictionary<string, object>> creditPackages, string key = CREDITS)
    {
        // The bonus is read fresh on every call, so the amounts follow its current value.
        int modifier = GeneralBonusCollectWindow.CreditsBonus;

        // A bonus of zero or below skips the loop and leaves each entry as it was, whether that is
        // the base value or an earlier rewrite.
        if (modifier > 0)
        {
            foreach (Dictionary<string, object> item in creditPackages)
            {
                // The sale price text is parsed and formatted back so it can key into
                // dynamicModifier; prices without an entry keep their amount.
                float salePrice = System.Convert.ToSingle(item[PRICE], CultureInfo.InvariantCulture);
                float currentModifier = 1;
                if (dynamicModifier.ContainsKey(salePrice.ToString(CultureInfo.InvariantCulture)))
                {
                    currentModifier = System.Convert.ToSingle(dynamicModifier[salePrice.ToString(CultureInfo.InvariantCulture)]);
                    // Equals base * (1 + (bonus - 100) / 500), so each 5 points above 100 adds 1
                    // percent, and a bonus below 100 lowers the amount. For example, base 30 with
                    // bonus 150 gives (3000 + 30 * 50 / 5) / 100 = 33.
                    float newModifier = (((currentModifier * 100) + ((currentModifier * (modifier - 100)) / 5)) / 100);

                    // Rounds to a whole number of hundreds, with ties going away from zero, then
                    // scales up, so 33 becomes 3300 coins. The value is computed from the table
                    // and not the old amount, so repeated calls do not compound; the stored value
                    // is a double.
                    item[key] = Math.Round((double)newModifier, MidpointRounding.AwayFromZero) * 100;
                }
            }
        }
        return creditPackages;
    }

    public static List<Dictionary<string, object>> AddDynamicBundleModifier(List<Dictionary<string, object>> bundlePackages)
    {
        var creditPackages = GetListToUseForGame(CREDITS);

        foreach (Dictionary<string, object> item in bundlePackages)
        {
            // Both modifier values go through ToString and a parse, so numeric entries of any type
            // are accepted.
            float modifier = float.Parse(item["modifier"].ToString());
            string price = item["modifier_price"].ToString();
            // The match is on exact sale price text; a modifier_price with no matching credit pack
            // leaves packResult null, and the next line throws.
            var packResult = creditPackages.Find(x => x[PRICE].ToString() == price);
            // For example, bundle4 takes the 9.99 pack, 21000 coins at base, times 30 for 630000;
            // the product is stored as a float.
            item[CREDITS] = float.Parse(packResult[CREDITS].ToString()) * modifier;
        }
        return bundlePackages;
    }

    public static float GetPriceForSpecialPurchase(string packageId)
    {
        // Reads SpecialPackages directly, so no bonus step runs.
        foreach (Dictionary<string, object> item in SpecialPackages)
        {
            // Substring test on the passed id, and the first entry wins: blackjack_removeads1
            // contains removeads, so it matches the first entry before its own. Both cost 2.99, so
            // the price is the same.
            if (packageId.Contains(item["id"].ToString()))
            {
                // NumberStyles.Any lets the text carry signs, separators or a currency symbol.
                return float.Parse(item[PRICE].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture);
            }
        }

        // Unknown ids log an error and fall back to 0.99 rather than throwing.
        Debug.LogError("PackagesManager :: Purchase " + packageId + " needs to be added to special packages.");
        return 0.99f;
    }

    public static JsonDictionary GetPackageById(string packageId)
    {
        string packageKind = InferPackageKind(packageId);
        var packages = GetListToUseForGame(packageKind);

        // For KEYS, POWERUPS and EGGS the list is null, and this loop throws
        // NullReferenceException.
        foreach (Dictionary<string, object> item in packages)
        {
            if (item["id"].ToString() == packageId)
            {
                return new JsonDictionary(item);
            }
        }

        // Logs an error and returns null when no entry has that exact id.
        Debug.LogError("No package found for id " + packageId);
        return null;
    }

    private static string InferPackageKind(string packageId)
    {
        // The tests run in this order and the first substring hit wins, so an id containing both
        // credits and bundle counts as credits.
        if (packageId.LastIndexOf(CREDITS) > -1)
        {
            return CREDITS;
        }
        else if (packageId.LastIndexOf(KEYS) > -1)
        {
            return KEYS;
        }
        else if (packageId.LastIndexOf(POWERUPS) > -1)
        {
            return POWERUPS;
        }
        else if (packageId.LastIndexOf(EGGS) > -1)
        {
            return EGGS;
        }
        else if (packageId.LastIndexOf("bundle") > -1)
        {
            // Tests for the singular bundle because ids such as blackjack_bundle1 never contain
            // the BUNDLES text.
            return BUNDLES;
        }
        else
        {
            // Anything else, such as blackjack_buyboth1 or removeads, is treated as special.
            return SPECIAL;
        }
    }
}
