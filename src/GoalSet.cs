using System.Collections.Generic;

/// <summary>
/// The goals a game offers for its daily goals: LoadDefinition adds them with AddGoal.
/// </summary>
public abstract class GoalSet
{
	private List<GoalInfo> goals = new List<GoalInfo>();

	public List<GoalInfo> Goals
	{
		get
		{
			return goals;
		}
	}

	public abstract void LoadDefinition();

	public void AddGoal(GoalInfo goal)
	{
		goals.Add(goal);
	}
}
