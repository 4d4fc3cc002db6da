/*
 * Quits the application on click. When App.Tracker exists, it first sends two GAMEPLAY_QUIT
 * events, one tagged "YesButtonPressed" and one tagged "AppClosed".
 */
using UnityEngine;
using System.Collections.Generic;

public class QuitGameButton : MonoBehaviour
{
	public void OnClick ()
	{
		if (App.Tracker != null)
		{
			Dictionary<string, object> quitGameData = new Dictionary<string, object>();
			quitGameData.Add("YesButtonPressed", null);
			App.Tracker.track(Events.GAMEPLAY_QUIT, quitGameData);
			// The second tracked event, and the quit itself, come from OnQuitGamePressed, which
			// needs App.Tracker to be non-null.
			OnQuitGamePressed();
		}
		else
		{
			Application.Quit();
		}
	}
	
	public void OnQuitGamePressed()
	{
		Dictionary<string, object> quitGameData = new Dictionary<string, object>();
		quitGameData.Add("AppClosed", null);
		App.Tracker.track(Events.GAMEPLAY_QUIT, quitGameData);
		Application.Quit();
	}
}
