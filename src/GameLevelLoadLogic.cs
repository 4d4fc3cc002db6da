using UnityEngine;


/// <summary>
/// Setup to "handle" scene changes
/// </summary>
public class GameLevelLoadLogic
{
	const string clubsSceneName = "ClubsScene";
	const string scrapbooksSceneName = "ScrapbookScene";


	/// <summary>
	/// Name of the currently loaded level
	/// </summary>
	static string LoadedLevel
	{
		get { return Application.loadedLevelName; }
	}


	/// <summary>
	/// Execute load logic based on the scene we are loading into (sceneName) 
	/// </summary>
	public static void Execute(string sceneName = "")
	{
		//meaning we were in clubs, and are now leaving it.
		if (LoadedLevel == clubsSceneName || LoadedLevel == scrapbooksSceneName)
		{
			//if we are entering a new loaded level, we remove clubs overlay
			if (sceneName != clubsSceneName && sceneName != scrapbooksSceneName)
			{
				UnityEngine.Debug.LogWarning("-=- GameLevelLoadLogic :: Leaving Clubs -=-");

				//remove overlay
				SlotsEngine.Instance.RemoveOverlay();
			}
		}

		//if we are now entering clubs, we add the clubs overlay
		if (sceneName == clubsSceneName || sceneName == scrapbooksSceneName)
		{  
			UnityEngine.Debug.LogWarning("=-= GameLevelLoadLogic :: Entering Clubs =-=");

			//add overlay
			SlotsEngine.Instance.AddOverlay();
		}
	}
}
