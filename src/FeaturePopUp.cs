/*
 * Shows the unlock pop-up that FeatureLocker creates for a newly unlocked feature: its title,
 * icon, info text and a "go to" button label. Launching either hands the feature name to
 * FeatureLocker.LaunchingFeature and destroys the pop-up, or first swaps to a warning message
 * whose confirmation calls ContinueLaunchFeature.
 */
using UnityEngine;

public class FeaturePopUp : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel buttonLabel;
    public UILabel infoLabel;
    public UISprite featureIcon;
    public GameObject optionGroup;
    public TweenAlpha alphaTween;

    public GameObject mainMessage;
    public GameObject warningMessage;
    
    private bool showGroup;
    private bool showWarning;

    private string m_featureName = string.Empty;

    private string fiveStarWarnring = "[ffc800]Warning:[-] This will exit the machine. Any star progress will be lost.";

    /// <summary>
    /// Resets the pop-up to its main message with the options hidden. The fade tween runs only for
    /// features without launch options. An atlas of null keeps the icon's existing atlas.
    /// </summary>
    public void SetUp(string featureName, string localizedName, string spriteName, UIAtlas atlas, bool launchOptions, bool warningOptions, string infoText)
    {

        NGUITools.SetActive(optionGroup, false);
        NGUITools.SetActive(warningMessage, false);
        NGUITools.SetActive(mainMessage, true);
        showGroup = launchOptions;
        m_featureName = featureName;
        titleLabel.text = localizedName;
        if (atlas != null)
        {
            featureIcon.atlas = atlas;
        }
        featureIcon.spriteName = spriteName;
        featureIcon.MakePixelPerfect();

        alphaTween.enabled = !launchOptions;

        buttonLabel.text = Localization.Localize("go_to") + " " + localizedName;

        infoLabel.text = infoText;
        showWarning = warningOptions;
    }

    public void DestroyPopUp()
    {
        NGUITools.SetActive(this.gameObject, false);
        NGUITools.Destroy(this.gameObject);
    }

    /// <summary>
    /// Shows the option group only when SetUp received launchOptions as true; otherwise the group
    /// stays hidden.
    /// </summary>
    public void ShowOptions()
    {
        NGUITools.SetActive(optionGroup, showGroup);

    }

    /// <summary>
    /// Confirmation path from the warning message: it launches without checking showWarning again.
    /// </summary>
    public void ContinueLaunchFeature()
    {
        Debug.Log("[LAUNCHING FEATURE, " + m_featureName + "]");
        FeatureLocker.Instance.LaunchingFeature(m_featureName);
        DestroyPopUp();
    }

    /// <summary>
    /// When a warning is configured, the first press only swaps the main message for the warning;
    /// launching then waits for ContinueLaunchFeature.
    /// </summary>
    public void LaunchFeature()
    {
        if (!showWarning)
        {
            Debug.Log("[LAUNCHING FEATURE, " + m_featureName + "]");
            FeatureLocker.Instance.LaunchingFeature(m_featureName);
            DestroyPopUp();
        }
        else
        {
            NGUITools.SetActive(mainMessage, false);
            NGUITools.SetActive(warningMessage, true);
        }
        
    }
}
