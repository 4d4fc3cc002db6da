using UnityEngine;

/// <summary>
/// One service of the app (purchases, tracking, ads, notifications…). App builds each one listed in
/// its GameComponents with the game's name and the name of the object that the native side sends
/// its callbacks to, then runs its lifecycle: initializeOnMainThread at start for those that
/// RunInMainThread, onStartApp once the app has started, onInitialServerUpdate after the first
/// server answer and onServerUpdate after each later one, and onApplicationPause.
/// </summary>
public class AppComponent
{
	public string componentName = "AppComponent";
	public readonly string gameName;
	public readonly string GAME_OBJECT_NAME;

	public AppComponent(string gameName, string gameObjectName)
	{
		this.gameName = gameName;
		GAME_OBJECT_NAME = gameObjectName;
	}

	public virtual bool RunInMainThread
	{
		get
		{
			return false;
		}
	}

	public virtual void initializeOnMainThread()
	{
	}

	public virtual void onStartApp()
	{
	}

	public virtual void onApplicationPause(bool pauseStatus)
	{
	}

	public virtual void onInitialServerUpdate()
	{
	}

	public virtual void onServerUpdate()
	{
	}

	public void Log(string message)
	{
		Debug.Log(componentName + ": " + message);
	}
}
