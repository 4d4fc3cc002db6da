/*
 * Records the bonus doubler purchase by tracking an event, setting the player_half_bonus_time
 * preference to 1, closing the offer window and queueing the receipt. CanHandlePurchase is false,
 * so SpecialPurchaseManager's id lookup never selects this handler.
 */
using System.Collections.Generic;
using UnityEngine;

public class HalfBonusTimePurchasedHandler : SpecialPurchaseHandler
{
    [SerializeField]
    private GameObject _BonusDoublerWindow;

    [SerializeField]
    private GameObject _BonusDoubledReceipt;

    public override void HandlePurchase(string id = "")
    {
        App.Tracker.track(Events.BONUS_DOUBLER_PURCHASED, new Dictionary<string, object>(), false);

        PlayerPrefs.SetInt("player_half_bonus_time", 1);
        // Saves the preference right away instead of waiting for Unity to write it later.
        PlayerPrefs.Save();
        NGUITools.SetActive(_BonusDoublerWindow, false);
        AbstractWindowsManager.Instance.AddToQueue(_BonusDoubledReceipt);

    }

    public override bool CanHandlePurchase(string id)
    {
        return false;
    }

    public override string PackageId
    {
        get { return string.Empty; }
    }
}
