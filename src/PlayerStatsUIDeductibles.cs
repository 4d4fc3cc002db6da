/*
 * Static running totals of credits and keys held as deductions against the player's balances.
 * Amounts are added and removed only in non-negative steps, and removals clamp at zero. When
 * either getter finds its deduction larger than the player's balance, it zeroes both totals and
 * posts UpdatePlayerStats.
 */
using UnityEngine;
	
/// <summary>
/// This class is going to help clean up the deductible concept.
/// </summary>
public static class PlayerStatsUIDeductibles
{

    private static decimal _credits = 0;
    
    ///
    /// Credits logic.
    /// 
    public static decimal credits
    {
        get { 
            // For example, a player with 100 credits and a deduction of 150 gives 100-150 < 0, so
            // both totals reset and 0 is returned.
            if (App.Player != null && ((App.Player.credits - _credits) < 0)) { 
                Debug.LogError("GUI Display Update: UI Deductible credits (" + _credits + ") > Player Credits (" + App.Player.credits + ")! Something probably messed up. Resetting Deductible.");                
                DoEmergencyZeroOut();
            }
            return _credits;
        }
    }

    /// <summary>
    /// Keys logic.
    /// </summary>
    private static int _keys = 0;

    public static int keys
    {
        get
        {
            // Same check against keys; a failure here also clears the credits deduction.
            if (App.Player != null && ((App.Player.Properties.keys - _keys) < 0))
            {
                Debug.LogError("GUI Display Update: UI Deductible keys (" + _keys + ") > Player Credits (" + App.Player.Properties.keys + ")! Something probably messed up. Resetting Deductible.");
                DoEmergencyZeroOut();
            }
            return _keys;
        }
    }

    private static void DoEmergencyZeroOut()
    {
        _credits = 0;
        _keys = 0;
        NotificationCenter.DefaultCenter.PostNotification(null, "UpdatePlayerStats");
    }
    

    public static void AddCreditsDeduction(int amt)
    {
        AddCreditsDeduction((decimal)amt);
    }

    public static void AddCreditsDeduction(decimal amt)
    {
        // Negative amounts are logged and ignored rather than treated as removals.
        if (amt < 0)
        {
            Debug.LogError("Cannot add negative here.");
            return;
        }
        _credits += amt;
    }

    public static void RemoveCreditsDeduction(int amt)
    {
        RemoveCreditsDeduction((decimal)amt);
    }

    public static void RemoveCreditsDeduction(decimal amt)
    {
        if (amt < 0)
        {
            Debug.LogError("Cannot remove negative here.");
            return;
        }
        _credits -= amt;
        // Removing too much clamps to zero, so 30 minus 50 leaves 0.
        _credits = System.Math.Max(0, _credits);
    }

  

       

    public static void AddKeysDeduction(int amt)
    {
        if (amt < 0)
        {
            Debug.LogError("Cannot add negative here.");
            return;
        }
        _keys += amt;
    }

    public static void RemoveKeysDeduction(int amt)
    {
        if (amt < 0)
        {
            Debug.LogError("Cannot remove negative here.");
            return;
        }

        _keys -= amt;
        // Clamped to zero the same way as credits.
        _keys = Mathf.Max(0, _keys);
    }
}
