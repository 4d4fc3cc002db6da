/// <summary>
/// Initializes DailyGoalsManager on the main thread with a BlackjackGoalSet and a
/// BlackjackDailyGoalHelper, which supply the goal list and the game-specific checks.
/// </summary>
public class BlackjackDailyGoalComponent : AppComponent
{		
    public BlackjackDailyGoalComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName)
    {
		componentName = "SlotsDailyGoalComponent";
    }

	public override bool RunInMainThread { get { return true; } }
	
	public override void initializeOnMainThread()
	{
		Log(componentName + "                 initializeOnMainThread ");
		DailyGoalsManager.Instance.InitDailyGoals (new BlackjackGoalSet(), new BlackjackDailyGoalHelper());
	}
}
