/*
 * Opens the Helpshift support screen through the plugin's shared instance when clicked.
 */
using UnityEngine;

public class ButtonOpenHelpShift : MonoBehaviour
{
    private void OnClick()
    {
        HelpshiftPlugin.Instance.ShowSupport();
    }
}
