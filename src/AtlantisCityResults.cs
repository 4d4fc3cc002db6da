/*
 * Continue button handler for a results panel: it hands control to FreeSpinUI.SpinResults, removes
 * the SlotsEngine overlay and hides the panel.
 */
using UnityEngine;

public class AtlantisCityResults : MonoBehaviour
{
    public UILabel atlantasTotalBonusValue;
    public UILabel atlantasTotalBonusCount;
    public UIButton continueButton;

    private void Awake()
    {
        UIEventListener.Get(this.continueButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnContinueClick);
    }

    private void OnContinueClick(GameObject sender)
    {
        MonoSingleton<FreeSpinUI>.Instance.SpinResults();
        MonoSingletonSelfGenerating<SlotsEngine>.Instance.RemoveOverlay();
        NGUITools.SetActive(base.gameObject, false);
    }
}
