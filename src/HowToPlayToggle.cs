/*
 * Opens and closes a how-to-play window and remembers where it was opened from, so SendAction
 * closes it the right way. When it is opened from the option wheel, the settings window is hidden
 * and closing restores it. When it is opened from the paytable, SendAction toggles the window.
 */
using UnityEngine;

public class HowToPlayToggle : MonoBehaviour
{
	public GameObject SettingsWindow;
	public GameObject HowToPlayWindow;
    /// <summary>
    /// Stays on the option wheel until one of the Send methods sets it.
    /// </summary>
    private FROM_LOCATION fromLocation = FROM_LOCATION.OPTION_WHEEL;
    private enum FROM_LOCATION
    {
        NONE,
        OPTION_WHEEL,
        PAYTABLE
    }

	public void Toggle()
	{
		NGUITools.SetActive(HowToPlayWindow, !HowToPlayWindow.activeSelf);
	}


	public void TurnOnWindow()
	{
		NGUITools.SetActive(HowToPlayWindow, true);
	}

	public void TurnOffWindow()
	{
		NGUITools.SetActive(HowToPlayWindow, false);
	}

    private void DetermineAction(FROM_LOCATION location)
    {
        switch (location)
        {
            case FROM_LOCATION.OPTION_WHEEL:
			TurnOffWindow();
			NGUITools.SetActive(SettingsWindow,true);
            break;
            case FROM_LOCATION.PAYTABLE:
            Toggle();
            break;
            // Any other location, including NONE, behaves like the option wheel.
            default:
			TurnOffWindow();
			NGUITools.SetActive(SettingsWindow,true);
            break;

        }
    }
    public void SendFromPayTable()
    {
        fromLocation = FROM_LOCATION.PAYTABLE;
		TurnOnWindow();
    }

    public void SendFromOptionWheel()
    {
		fromLocation = FROM_LOCATION.OPTION_WHEEL;
		TurnOnWindow();
		NGUITools.SetActive(SettingsWindow,false);
    }

    public void SendAction()
    {
        DetermineAction(fromLocation);
    }

}
