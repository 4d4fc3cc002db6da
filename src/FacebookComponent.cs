/// <summary>
/// Starts the Facebook plugin at start, with the object that receives its native callbacks.
/// </summary>
public class FacebookComponent : AppComponent
{
	public FacebookComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName)
	{
		componentName = "FacebookComponent";
	}

	public override bool RunInMainThread
	{
		get
		{
			return true;
		}
	}

	public override void initializeOnMainThread()
	{
		FacebookPlugin.init(GAME_OBJECT_NAME);
	}
}
