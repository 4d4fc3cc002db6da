/*
 * Hides the debug panel at start and disables its own object unless AllowedDevices.CompanyDevice()
 * passes. Each OnDoubleClick message flips the panel's visibility, and ShowFPS and HideFPS switch
 * FPSPanel on and off.
 */
using UnityEngine;

public class DebugGameTriggerBox : MonoBehaviour
{
	bool showDebug = false;

	public GameObject debugObject;
    public GameObject FPSPanel;

	public void Start()
	{
		NGUITools.SetActive(debugObject,false);

		if (!AllowedDevices.CompanyDevice())
		{
			NGUITools.SetActive(gameObject,false);
		}
	}

    public void OnDoubleClick()
    {
        showDebug = !showDebug;
		
		NGUITools.SetActive(debugObject,showDebug);
    }

    public void ShowFPS()
    {
        NGUITools.SetActive(FPSPanel, true);
    }

    public void HideFPS()
    {
        NGUITools.SetActive(FPSPanel, false);
    }
}
