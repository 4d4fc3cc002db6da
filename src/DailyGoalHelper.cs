/// <summary>
/// A game's hooks into the daily goals: which goals may be offered, their texts and parameters,
/// and the actions their buttons start. This base offers every goal with plain texts.
/// </summary>
public class DailyGoalHelper
{
	/// <summary>
	/// Whether a goal with these visibility conditions may be offered now.
	/// </summary>
	public virtual bool availableConditions(string goalId, string[] conditions)
	{
		return true;
	}

	/// <summary>
	/// The goal's text: its localized string (or default description) with the target put in.
	/// </summary>
	public virtual string getTaskLocalization(ref GoalInfo goal)
	{
		return string.Format(Localization.Localize(goal.identifier, goal.defaultDescription ?? goal.identifier), goal.currentGoalValue);
	}

	public virtual bool isDailyGoalsAvailable()
	{
		return true;
	}

	/// <summary>
	/// The value a goal parameter takes for the day.
	/// </summary>
	public virtual object getParameter(string parameter)
	{
		return null;
	}

	/// <summary>
	/// Whether an event's value satisfies the goal's value of a parameter.
	/// </summary>
	public virtual bool compareParameter(string parameterName, ref object goalValue, object eventValue)
	{
		return Equals(goalValue, eventValue);
	}

	public virtual void dispatchAction(string goalId)
	{
	}

	/// <summary>
	/// Brings a picked goal up to date with the game's state before it is shown.
	/// </summary>
	public virtual void UpdateGoal(ref GoalInfo goal)
	{
	}

	public virtual void showDailyGoalWindow()
	{
	}
}
