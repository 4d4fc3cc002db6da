/*
 * Static helpers for the periodic credits bonus. GetCollectState compares the time since
 * App.Player.last_daily_credits against BonusRefresh. BonusCollected records the new collection
 * time, reschedules the bonus notifications and saves the player. The amount starts from
 * Economy.periodicCreditBonus plus ChooseBonusReward.BonusIncreaseAmount and is doubled while the
 * double_bonus_collect special is active. CalculateBonusAmount triples it when bonuses_collected +
 * 1 is a multiple of 5.
 */
using UnityEngine;
using System;
using pririto.plugins;
using pririto.playerevents;


public class GeneralBonusCollectWindow
{
    public GeneralBonusCollectWindow()
    {
    }

    public static bool hackedBonusCollect { get; set; }
    public static int hackedBonusAmount { get; set; }
	
    public static bool GetCollectState()
    {
        // The test is strictly greater: with a refresh of 3600 seconds, collecting opens only once
        // more than an hour has passed.
        if ((DateTime.UtcNow - App.Player.last_daily_credits).TotalSeconds > BonusRefresh)
        {
            return true;
        }
        return false;
    }

    public static void BonusCollected()
    {
        App.Player.last_daily_credits = DateTime.UtcNow;
        setLocaNotificationsForBonusCollect();
        App.Player.SaveState();
    }

    public static void setDailyGoalFlag()
    {
        DailyGoalsManager.sendEvent(GoalType.Collect, 1, new decimal(1), null, true, null);
    }

    private static void setLocaNotificationsForBonusCollect()
    {
        Debug.Log("GB: setLocaNotificationsForBonusCollect...");
        // Removes earlier BONUS_CREDITS notifications first so repeated collections don't pile up.
        // It then posts one when the bonus refreshes and one after the reminder interval, each 5
        // seconds late.
        LocalNotificationsPlugin.KillNotification(NotificationType.BONUS_CREDITS);
        LocalNotificationsPlugin.PostNotification(NotificationType.BONUS_CREDITS, DateTime.UtcNow.AddSeconds(BonusRefresh+5), null, null);
        LocalNotificationsPlugin.PostNotification(NotificationType.BONUS_CREDITS, DateTime.UtcNow.AddSeconds(Economy.reminderIntervalSeconds+5), null, null);
    }

    public static int CalculateBonusAmount()
    {
        // With CreditsBonus 200 and bonuses_collected 4, 4 + 1 is 5, so the result is 600; with 3
        // it is 200.
        int bonusAmount = CreditsBonus * ((App.Player.bonuses_collected + 1) % 5 == 0 ? 3 : 1);
        return bonusAmount;
    }

    public static int BonusRefresh
    {
        get
        {
            // A stored value of 1 halves the interval, so 14400 becomes 7200.
            if (PlayerPrefs.GetInt("player_half_bonus_time", 0) == 1)
            {
                return Economy.getPeriodicIntervalSeconds() / 2;
            }
            return Economy.getPeriodicIntervalSeconds();
        }
    }
	
    public static int CreditsBonus
    {
        get
        {
            int returnAmount = Economy.periodicCreditBonus + ChooseBonusReward.BonusIncreaseAmount;

            if (SpecialsManager.IsActive(SpecialsManager.double_bonus_collect))
            {
                returnAmount *= 2;
            }

            // Doubling happens before this, so hackedBonusAmount is added undoubled.
            if (hackedBonusCollect)
            {
                returnAmount += hackedBonusAmount;
            }

            return returnAmount;

        }
    }



}
