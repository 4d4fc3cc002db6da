/*
 * Groups inspector-assigned references: labels, a count-up total, a tween, multiplier objects, the
 * locked-symbols indicator and a coin destination. It has no logic.
 */
using UnityEngine;

public class FreeSpinStatusBar : MonoBehaviour
{
    public UILabel spinsRemainingLabel;

    public CountUpLabel spinsTotalWonLabel;

    public TweenPosition spinHUDTween;

    public GameObject freeSpin2XLabel;

    public GameObject freeSpin3XLabel;

    public UILabel oddsLabel;

    public FreeSpinLockedSymbolsIndicator freeSpinLockedSymbols;

    public GameObject freeSpinCoinDestination;
}
