/*
 * Shows which kinds of symbol are locked on the reels and how many respins remain. OnEnable hides
 * the wild, high and locked-in indicators. RefreshLocked, run from OnSpinEnded, scans the
 * machine's lock grid and turns indicators on. The respin count is refreshed on both spin start
 * and spin end.
 */
using UnityEngine;

public class FreeSpinLockedSymbolsIndicator : MonoBehaviour
{
    public Transform unlockedWild;
    public Transform unlockedHigh;
    public UILabel lockedIn;
    public UILabel respinsRemaining;

    public void Awake()
    {
    }

    public void OnEnable()
    {
        NGUITools.SetActive(this.unlockedWild.gameObject, false);
        NGUITools.SetActive(this.unlockedHigh.gameObject, false);
        NGUITools.SetActive(this.lockedIn.gameObject, false);
    }

    public void OnSpinEnded(Notification notification)
    {
        this.RefreshLocked();
    }

    public void OnSpinStarted()
    {
        this.UpdateRemainingRespins();
    }

    /// <summary>
    /// Indicators are only switched on here, so once both wild and high are showing, a scan could
    /// change nothing and is skipped. A locked SYMBOL_WILD shows the wild indicator, any other
    /// locked symbol shows the high one, and any lock shows lockedIn.
    /// </summary>
    public void RefreshLocked()
    {
        this.UpdateRemainingRespins();
        if (this.unlockedWild.gameObject.activeSelf && this.unlockedHigh.gameObject.activeSelf)
        {
            return;
        }
        for (int i = 0; i < SlotsEngine.Instance.machine.numberOfReels; i++)
        {
            for (int j = 0; j < SlotsEngine.Instance.machine.numberOfRows; j++)
            {
                if (SlotsEngine.Instance.machine.symbolsLocked[i, j])
                {
                    if (SlotsEngine.Instance.machine.GetSymbol(i, j) == SlotMachine.SYMBOL_WILD)
                    {
                        NGUITools.SetActive(this.unlockedWild.gameObject, true);
                    }
                    else
                    {
                        NGUITools.SetActive(this.unlockedHigh.gameObject, true);
                    }
                    NGUITools.SetActive(this.lockedIn.gameObject, true);
                }
            }
        }
    }

    private void UpdateRemainingRespins()
    {
        // The label is optional; if it is unassigned, the count is not written.
        if (this.respinsRemaining)
        {
            this.respinsRemaining.text = SlotsEngine.Instance.machine.GetTokenCount(SlotMachine.SpinType.RESPIN).ToString();
        }
    }

    public void Show()
    {
        NGUITools.SetActive(base.gameObject, true);
    }

    public void Hide()
    {
        NGUITools.SetActive(base.gameObject, false);
    }
}
