/*
 * Reward window that, whenever enabled, shows the first credits package's credit amount with a
 * plus sign, and hides itself when Collected runs.
 */
using UnityEngine;

public class OOCWhaleRewardWindow : MonoBehaviour
{
    [SerializeField]
    private UILabel creditsLabel;

    void OnEnable()
    {
        if (creditsLabel)
        {
            creditsLabel.text = "+" + PackagesManager.GetPackageByIndex("credits", 0).getInt(PackagesManager.CREDITS);
        }
    }

    void OnDisable()
    {
    }

    void Collected()
    {
        NGUITools.SetActive(this.gameObject, false);
    }
}
