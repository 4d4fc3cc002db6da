/*
 * NGUI click handler that marks free spinning active before starting free spins.
 */
using UnityEngine;

public class FreeSpinSpinEmButton : MonoBehaviour
{
    private void OnClick()
    {
        SlotsEngine.Instance.isFreeSpining = true;
        MonoSingleton<FreeSpinUI>.Instance.OnStartFreeSpinPressed();
    }
}
