using UnityEngine;

/// <summary>
/// This class is attached to the upper right corner HELP button and toggles the
/// Helpshift view when the button is clicked.
/// </summary>
[RequireComponent(typeof(UIButton))] 
public class ButtonFullScreenHelpToggle : MonoBehaviour
{
    private FullScreenManager fullScreenManager;
	private UIButton button;
    private void Awake()
    {
        fullScreenManager = GameObject.FindObjectOfType<FullScreenManager>();

        // Help button is on the screen always, disabling HelpshiftPlugin cannot disable
        // the button, we should do it here:
		button = base.gameObject.GetComponent(typeof(UIButton)) as UIButton;
        if (fullScreenManager == null)
        {
            Debug.LogWarning("ButtonFullScreenHelp: Did not find FullScreenManager, disabling myself");
            button.isEnabled = false;
        }
    }

    void OnClick()
    {       
        if (ButtonAutoSpin.Instance) {
			// While auto spin is ongoing, clicking this button stops the auto spin instead of opening the help
			if (!ButtonAutoSpin.Instance.autoSpinActive) {
				fullScreenManager.ToggleFullScreen(true);
			} else {
				ButtonAutoSpin.Instance.CancelAutoSpin();
			}
		} else {
			fullScreenManager.ToggleFullScreen(true);
		}
    }
}
