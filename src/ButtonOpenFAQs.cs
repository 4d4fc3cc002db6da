/*
 * Opens the Helpshift FAQ screen through the plugin's shared instance when clicked.
 */
using UnityEngine;

public class ButtonOpenFAQs : MonoBehaviour
{
    private void OnClick()
    {
        HelpshiftPlugin.Instance.ShowFAQs();
    }
}
