using System.Collections.Generic;

/// <summary>
/// One daily goal: its definition, as a GoalSet lists it, and, once picked for the day, its
/// target, progress and texts. Targets read "1" (that count), "10,15" (one of the counts) or "2-3"
/// (a count in the range). An event counts towards the goal when its type matches and either its
/// goal id or its item (a GoalItem code) does, and its properties satisfy the goal's parameters,
/// whose values the helper draws for the day.
/// </summary>
public struct GoalInfo
{
	public string identifier;
	public GoalType type;
	public int page;
	public int weight;
	public int item;
	public int reward;
	public string defaultDescription;
	public string targets;
	public int minLevel;
	public bool hidden;
	public GoalUIType uiType;
	public string[] ParameterKeys;
	public string[] conditions;

	public int currentGoalValue;
	public decimal progress;
	public bool completed;
	public string description;
	public IDictionary<string, object> parameters;

	public GoalInfo(string identifier, GoalType type, int page, int weight, int item, int reward, string defaultDescription, string targets,
	                int minLevel, bool hidden, GoalUIType uiType, string[] parameterKeys, string[] conditions)
	{
		this.identifier = identifier;
		this.type = type;
		this.page = page;
		this.weight = weight;
		this.item = item;
		this.reward = reward;
		this.defaultDescription = defaultDescription;
		this.targets = targets;
		this.minLevel = minLevel;
		this.hidden = hidden;
		this.uiType = uiType;
		this.ParameterKeys = parameterKeys ?? new string[0];
		this.conditions = conditions;

		currentGoalValue = 0;
		progress = 0;
		completed = false;
		description = defaultDescription;
		parameters = new Dictionary<string, object>();
	}
}
