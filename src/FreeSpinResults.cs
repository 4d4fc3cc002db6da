/*
 * Closes the results panel. On continue it releases the held currency display, resets the coin
 * stacks, plays an effect and clears SlotsEngine.isFreeSpining, then hides itself 2 s later.
 */
using UnityEngine;

public class FreeSpinResults : MonoBehaviour
{
    public UILabel spinsResultsLabel;

    public UIButton continueButton;

    public ParticleSystem continueEffect;

    private void Awake()
    {
        UIEventListener.Get(this.continueButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnContinueClick);
    }

    private void OnContinueClick(GameObject sender)
    {
        if (MonoSingleton<FreeSpinUI>.Instance.playerCurrencyStatView)
        {
            MonoSingleton<FreeSpinUI>.Instance.playerCurrencyStatView.HoldDisplayValue(false);
        }
        MonoSingleton<GameControlUI>.Instance.coinStacks.ResetToDefaultPosition();
        this.continueEffect.Play();
        // Disabled at once so that clicks during the 2 s delay are ignored.
        this.continueButton.isEnabled = false;
        SlotsEngine.Instance.isFreeSpining = false;
        base.Invoke("DisableSelf", 2f);
    }

    private void DisableSelf()
    {
        NGUITools.SetActive(base.gameObject, false);
    }
}
