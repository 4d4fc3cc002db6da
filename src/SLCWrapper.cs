/*
 * Routes scene loads through hooks that run before the load: GameLevelLoadLogic first, then saving
 * player state, then clearing any queued windows.
 */
using UnityEngine;

public class SLCWrapper
{	
	public static void LoadLevel(string sceneName)
	{
		ExecuteBeforeLevelLoad(sceneName);
		
		Application.LoadLevel(sceneName);		
		
		ExecuteAfterLevelLoad(sceneName);
	}
	
	public static void LoadLevel(int levelIndex)
	{
		// Index loads pass a fixed descriptive string as the scene name, so the hooks never see
		// the real scene name.
		ExecuteBeforeLevelLoad("loaded via number index");
				
		Application.LoadLevel(levelIndex);		
				
		ExecuteAfterLevelLoad("loaded via number index");
	}
	
	private static void ExecuteBeforeLevelLoad(string sceneName)
	{
		GameLevelLoadLogic.Execute(sceneName);
		
		App.Player.SaveState();
		
		// The window queue is cleared only when a windows manager instance exists.
		if (AbstractWindowsManager.Instance != null)
		{
			AbstractWindowsManager.Instance.ClearQueueAndDisableCurrentWindow();
		}
	}
	
	private static void ExecuteAfterLevelLoad(string sceneName)
	{
	}
}
