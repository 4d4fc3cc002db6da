using UnityEngine;

/// <summary>
/// The device's back button (Escape): it closes the window on top, and with no window open it asks
/// whether to quit (QuitConfirmPopup). Each app makes sure it exists at start; it lives through
/// scene loads.
/// </summary>
public class BackButtonController : MonoSingletonSelfGenerating<BackButtonController>
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		if (!Input.GetKeyDown(KeyCode.Escape))
		{
			return;
		}

		OtherWindowsManager windows = AbstractWindowsManager.Instance as OtherWindowsManager;
		if (windows != null && windows.CurrentActiveWindow != null)
		{
			NGUITools.SetActive(windows.CurrentActiveWindow, false);
		}
		else if (ConnectionlessPopupManager.Instance != null)
		{
			ConnectionlessPopupManager.EnableWindow<QuitConfirmPopup>(WindowDepths.DEPTH_128);
		}
	}
}
