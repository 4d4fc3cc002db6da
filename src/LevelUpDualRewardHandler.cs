/*
 * Handles the blackjack_buyboth1 purchase by giving both rewards through the ChooseBonusReward
 * window and adding 1.99 to the player's total spend. On failure it runs the base method and turns
 * that window's colliders back on.
 */
using UnityEngine;

public class LevelUpDualRewardHandler : SpecialPurchaseHandler
{
    public override string PackageId
    {
        get
        {
            return "blackjack_buyboth1";
        }
    }

    public override void HandlePurchase(string id)
    {
        ChooseBonusReward win = ConnectionlessPopupManager.GetWindow<ChooseBonusReward>();
        win.GiveBothRewards();

        // A non-zero TotalPurchase also makes GameOfTheWeek.init skip this player as a payer.
        App.Player.TotalPurchase += 1.99f;
    }

    public override void HandlePurchaseFailed()
    {
        base.HandlePurchaseFailed();
        
        ConnectionlessPopupManager.GetWindow<ChooseBonusReward>().SetCollidersActive(true);
    }

    public override bool CanHandlePurchase(string id)
    {
        return id == PackageId;
    }
}
