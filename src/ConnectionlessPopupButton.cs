/*
 * On click, maps the serialized windowType to a window component type and opens that window
 * through ConnectionlessPopupManager. The window is either queued or shown at once by activating
 * its object.
 */
using UnityEngine;

public class ConnectionlessPopupButton : MonoBehaviour
{
	[SerializeField] private ConnectionlessWindowType windowType;
	[SerializeField] private bool queueTheWindow = true;

	void OnClick()
	{
		DetermineTypeAndOpen();

	}

	public ConnectionlessWindowType GetWindowType() 
	{ 
		return windowType;
	}

	void DetermineTypeAndOpen()
	{
		// Window types without a case here do nothing when clicked.
		switch (windowType)
		{
			case ConnectionlessWindowType.MoreGamesWindow:
				DoPopup<MoreGamesWindow>();
				return;
			case ConnectionlessWindowType.WatchVideosPopupStandalone:
				DoPopup<WatchVideosPopupStandalone>();
				return;
			case ConnectionlessWindowType.SettingsWindow:
				DoPopup<SettingsWindow>();
				return;
			case ConnectionlessWindowType.DailyGoals:
				DoPopup<DailyGoalsWindow>();
				return;
			case ConnectionlessWindowType.DoubleUp:
				DoPopup<DoubleUpManager>();
				return;
			case ConnectionlessWindowType.BonusCollect:
				DoPopup<BonusCollectPopUp>();
				return;
			case ConnectionlessWindowType.QuitPopup:
				DoPopup<QuitConfirmPopup>();
				return;
			case ConnectionlessWindowType.SecretGiftPopUp:
				DoPopup<SecretGiftWindow>();
				return;
			case ConnectionlessWindowType.HappyHour:
				DoPopup<HappyHourPopup>();
				return;
			case ConnectionlessWindowType.LimitedTimePackage:
				DoPopup<LimitedTimePackage>();
				break;
		}
	}

	void DoPopup<T>() where T : Component
	{
		if (queueTheWindow)
		{
			// The queued path hands the window type to EnableWindow and does not touch the window
			// object itself.
			ConnectionlessPopupManager.EnableWindow<T>(128, true);
		}
		else
		{
			// The direct path skips the queue and activates the window at once; GetWindow must
			// return a component, or reading its gameObject throws.
			Component win = ConnectionlessPopupManager.GetWindow<T>();
			NGUITools.SetActive(win.gameObject, true);
		}
	}
}
