/*
 * Each time the object is enabled, writes the play price of the highest bet level into the UILabel
 * on the same object. That price is shown either as it is or divided by 100, and either in full or
 * abbreviated. Awake caches that label, so OnEnable depends on Awake having run first. When
 * HighRollerManager.isEnabled, the computed text is overwritten with "NO LIMIT".
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UILabel))]
public class GamePriceLabel : MonoBehaviour {
    public UILabel priceLabel;
    private UILabel label;

    static Dictionary<string, int> nn;

    [Popup("Current Max Bet (Default)",
        "Current Max Bet (Pre-HighRoller)")]
    public string priceToDisplay = "Current Max Bet (Default)";

    private HighRollerManager manager;
    public bool abbreviate = false;

    void Awake() {
        label = gameObject.GetComponent<UILabel>();
    }

    void OnEnable() {
        SlotsLiteConstants.recalcPercentageBets();

        //if no bets
        if (SlotsLiteConstants.getBetCount() < 1) { return; }

        decimal priceLabelValue = new decimal(0);
        switch (priceToDisplay) {
            case "Current Max Bet (Default)":
                // The last index, getBetCount() - 1, is taken as the max bet; with 10 bets, bet
                // 9's play price is used.
                priceLabelValue = SlotsEngine.Instance.machine.PlayPriceForBetLevel(SlotsLiteConstants.getBet(SlotsLiteConstants.getBetCount() - 1));
                break;
            case "Current Max Bet (Pre-HighRoller)":
                // The Pre-HighRoller price is the same max-bet price divided by 100, so 5000 is
                // shown as 50.
                priceLabelValue = (SlotsEngine.Instance.machine.PlayPriceForBetLevel(SlotsLiteConstants.getBet(SlotsLiteConstants.getBetCount() - 1))) / 100;
                break;

            // An unknown option logs an error, and the value stays 0, which is still written to
            // the label below.
            default:
                Debug.LogError("'" + priceToDisplay + "' not implemented in GamePriceLabel", gameObject);
                break;
        }

        if (!abbreviate) {
            label.text = priceLabelValue.ToString(SlotsLiteGame.numberFormat);
        }
        else {
            label.text = MetricSystem.ConvertCurrencyToMetric(priceLabelValue, 2, 0, 1, 10);
        }


        if (HighRollerManager.isEnabled) {
            label.text = "NO LIMIT";
        }
    }
}
