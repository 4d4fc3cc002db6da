/*
 * Settings row that shows and changes the screen orientation choice. Awake caches a localized name
 * for each option. OnEnable shows the recognizer's current index. A selection forces the matching
 * ScreenRecognizer orientation and updates the label, with 0 mapping to BOTH.
 */
using UnityEngine;
using System.Collections.Generic;


public class ScreenOrientationOption : MonoBehaviour
{
    /// <summary>
    /// The numeric values match the selection ints and the recognizer index, because
    /// UpdateSelection casts an int straight to this enum.
    /// </summary>
    public enum ScreenOption
    {
        NONE = 0,
        PORTRAIT = 1,
        LANDSCAPE = 2
    }

    [SerializeField]
    private UILabel selectedLabel;

    private ScreenOption currentOption;

    private Dictionary<ScreenOption, string> ScreenOptionPrettyNames = new Dictionary<ScreenOption, string>();

    private void Awake()
    {
        // The names are localized once in Awake, so a later language change does not update them.
        ScreenOptionPrettyNames.Add(ScreenOption.NONE, Localization.Localize("orientation_none", string.Empty));
        ScreenOptionPrettyNames.Add(ScreenOption.PORTRAIT, Localization.Localize("orientation_portrait", string.Empty));
        ScreenOptionPrettyNames.Add(ScreenOption.LANDSCAPE, Localization.Localize("orientation_landscape", string.Empty));
    }
    private void OnEnable()
    {
        // OrientationIndex must be 0, 1 or 2, or the dictionary lookup in UpdateSelection throws
        // KeyNotFoundException.
        UpdateSelection(ScreenRecognizer.OrientationIndex);
    }

    private void onSelectedScreenOption(int selection)
    {
        switch (selection)
        {
            case 0:
                // Selection 0 lets both orientations through, and its label is the NONE name.
                ScreenRecognizer.YieldForceOrientation(ScreenRecognizer.Orientation.BOTH);
                break;
            case 1:
                ScreenRecognizer.YieldForceOrientation(ScreenRecognizer.Orientation.PORTRAIT);
                break;
            case 2:
                ScreenRecognizer.YieldForceOrientation(ScreenRecognizer.Orientation.LANDSCAPE);
                break;
        }

        UpdateSelection(selection);
    }

    private void UpdateSelection(int selection)
    {
        currentOption = (ScreenOption)selection;
        // The label shows the cached localized name for the chosen option.
        selectedLabel.text = ScreenOptionPrettyNames[currentOption];
    }

}
