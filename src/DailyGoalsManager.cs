using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

/// <summary>
/// Daily goals: each day one goal is picked from each page of the game's GoalSet, by weight, among
/// those the player's level and the helper's conditions allow. Game events sent with sendEvent
/// move them on; when all are done the player collects their total reward, once a day. The day's
/// goals, progress and collection are kept in PlayerPrefs; days follow DateTimeCheat.Now.
/// </summary>
public class DailyGoalsManager
{
	private const string SAVE_KEY = "daily_goals";

	private static DailyGoalsManager instance;

	private GoalSet goalSet;
	private DailyGoalHelper helper;
	private List<GoalInfo> currentGoals = new List<GoalInfo>();
	private List<int> currentIndexes = new List<int>();
	private DateTime day;

	public bool isInitialized { get; private set; }

	public bool RewardCollected { get; private set; }

	public static DailyGoalsManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new DailyGoalsManager();
			}
			return instance;
		}
	}

	public int completedGoals
	{
		get
		{
			return currentGoals.FindAll(g => g.completed).Count;
		}
	}

	public int TotalReward
	{
		get
		{
			int total = 0;
			foreach (GoalInfo goal in currentGoals)
			{
				total += goal.reward;
			}
			return total;
		}
	}

	public void InitDailyGoals(GoalSet set, DailyGoalHelper goalHelper)
	{
		goalSet = set;
		helper = goalHelper;
		goalSet.LoadDefinition();
		currentGoals.Clear();
		currentIndexes.Clear();
		RefreshDailyGoals();
	}

	/// <summary>
	/// Picks the day's goals when the day has changed (or restores them after a restart) and
	/// brings their texts up to date. Goals are unavailable until the helper allows them.
	/// </summary>
	public void RefreshDailyGoals()
	{
		if (goalSet == null || !helper.isDailyGoalsAvailable())
		{
			isInitialized = false;
			return;
		}

		if (currentGoals.Count == 0 || day != DateTimeCheat.Now.Date)
		{
			if (!Load())
			{
				PickGoals();
			}
		}

		for (int i = 0; i < currentGoals.Count; i++)
		{
			GoalInfo goal = currentGoals[i];
			goal.description = helper.getTaskLocalization(ref goal);
			helper.UpdateGoal(ref goal);
			currentGoals[i] = goal;
		}
		isInitialized = currentGoals.Count > 0;
	}

	public TimeSpan remainTime()
	{
		DateTime now = DateTimeCheat.Now;
		return now.Date.AddDays(1) - now;
	}

	public GoalInfo getCurrentGoalInfo(int index)
	{
		return index < currentGoals.Count ? currentGoals[index] : new GoalInfo();
	}

	public void DispatchAction(string goalId)
	{
		helper.dispatchAction(goalId);
	}

	/// <summary>
	/// Gives the day's total reward once all the goals are done.
	/// </summary>
	public void collectReward()
	{
		if (RewardCollected || currentGoals.Count == 0 || completedGoals < currentGoals.Count)
		{
			return;
		}
		RewardCollected = true;
		App.Player.AddCredits(TotalReward);
		Save();
	}

	#region Events
	/// <summary>
	/// Counts a game event towards the matching goals: value is how many times it happened (an
	/// event with no value counts once), added to the progress, or, without accumulate, the
	/// progress reached in one go.
	/// </summary>
	public static void sendEvent(GoalType type, int item, decimal value, string goalId = null, bool accumulate = true, Dictionary<string, object> properties = null)
	{
		Instance.CountEvent(type, item, value, goalId, accumulate, properties);
	}

	public static void ProcessPurchase(ref PurchaseModel purchase, bool isRestore)
	{
		if (!isRestore)
		{
			sendEvent(GoalType.Purchase, 0, 1m, null, true, null);
		}
	}

	private void CountEvent(GoalType type, int item, decimal value, string goalId, bool accumulate, Dictionary<string, object> properties)
	{
		// the goals of the day the event happens on, once the player has reached them
		RefreshDailyGoals();
		if (!isInitialized)
		{
			return;
		}

		bool justCompleted = false;
		for (int i = 0; i < currentGoals.Count; i++)
		{
			GoalInfo goal = currentGoals[i];
			if (goal.completed || goal.type != type || (goalId != null ? goal.identifier != goalId : goal.item != item) || !ParametersMatch(ref goal, properties))
			{
				continue;
			}

			decimal amount = value > 0 ? value : 1;
			goal.progress = accumulate ? goal.progress + amount : Math.Max(goal.progress, amount);
			if (goal.progress >= goal.currentGoalValue)
			{
				goal.completed = true;
				justCompleted = true;
			}
			currentGoals[i] = goal;
		}
		Save();

		if (justCompleted)
		{
			helper.showDailyGoalWindow();
		}
	}

	private bool ParametersMatch(ref GoalInfo goal, Dictionary<string, object> properties)
	{
		foreach (string key in goal.ParameterKeys)
		{
			if (properties == null || !properties.ContainsKey(key) || !goal.parameters.ContainsKey(key))
			{
				return false;
			}
			object goalValue = goal.parameters[key];
			if (!helper.compareParameter(key, ref goalValue, properties[key]))
			{
				return false;
			}
			goal.parameters[key] = goalValue;
		}
		return true;
	}
	#endregion

	#region Picking and saving
	private void PickGoals()
	{
		day = DateTimeCheat.Now.Date;
		RewardCollected = false;
		currentGoals.Clear();
		currentIndexes.Clear();

		List<GoalInfo> goals = goalSet.Goals;
		List<int> pages = new List<int>();
		foreach (GoalInfo goal in goals)
		{
			if (!pages.Contains(goal.page))
			{
				pages.Add(goal.page);
			}
		}
		pages.Sort();

		foreach (int page in pages)
		{
			RandomSet candidates = new RandomSet();
			int count = 0;
			for (int i = 0; i < goals.Count; i++)
			{
				GoalInfo goal = goals[i];
				if (goal.page == page && !goal.hidden && goal.weight > 0 && App.Player.level >= goal.minLevel && helper.availableConditions(goal.identifier, goal.conditions))
				{
					candidates.add(i, goal.weight);
					count++;
				}
			}
			if (count > 0)
			{
				int index = candidates.roll(false);
				currentIndexes.Add(index);
				currentGoals.Add(StartGoal(goals[index]));
			}
		}
		Save();
	}

	/// <summary>
	/// A fresh copy of a goal with its target and parameters drawn for the day.
	/// </summary>
	private GoalInfo StartGoal(GoalInfo goal)
	{
		goal.currentGoalValue = DrawTarget(goal.targets);
		goal.progress = 0;
		goal.completed = false;
		goal.parameters = new Dictionary<string, object>();
		foreach (string key in goal.ParameterKeys)
		{
			goal.parameters[key] = helper.getParameter(key);
		}
		return goal;
	}

	private static int DrawTarget(string targets)
	{
		if (targets.Contains(","))
		{
			string[] choices = targets.Split(',');
			return int.Parse(choices[RandomSet.singleInRange(0, choices.Length - 1)].Trim());
		}
		if (targets.Contains("-"))
		{
			string[] range = targets.Split('-');
			return RandomSet.singleInRange(int.Parse(range[0].Trim()), int.Parse(range[1].Trim()));
		}
		return int.Parse(targets.Trim());
	}

	private void Save()
	{
		List<object> goals = new List<object>();
		for (int i = 0; i < currentGoals.Count; i++)
		{
			goals.Add(new Dictionary<string, object>
			{
				{ "index", currentIndexes[i] },
				{ "id", currentGoals[i].identifier },
				{ "target", currentGoals[i].currentGoalValue },
				{ "progress", currentGoals[i].progress.ToString(System.Globalization.CultureInfo.InvariantCulture) },
				{ "completed", currentGoals[i].completed },
				{ "parameters", new Dictionary<string, object>(currentGoals[i].parameters) }
			});
		}
		Dictionary<string, object> data = new Dictionary<string, object>
		{
			{ "day", day.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) },
			{ "collected", RewardCollected },
			{ "goals", goals }
		};
		PlayerPrefs.SetString(SAVE_KEY, Json.Serialize(data));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Restores today's goals from PlayerPrefs; false when none are saved for today or the saved
	/// ones no longer match the goal set.
	/// </summary>
	private bool Load()
	{
		IDictionary data = Json.Deserialize(PlayerPrefs.GetString(SAVE_KEY, "{}")) as IDictionary;
		DateTime today = DateTimeCheat.Now.Date;
		if (data == null || !data.Contains("day") || (string)data["day"] != today.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture))
		{
			return false;
		}

		List<GoalInfo> goals = new List<GoalInfo>();
		List<int> indexes = new List<int>();
		foreach (object entry in (IList)data["goals"])
		{
			IDictionary saved = (IDictionary)entry;
			int index = Convert.ToInt32(saved["index"]);
			if (index >= goalSet.Goals.Count || goalSet.Goals[index].identifier != (string)saved["id"])
			{
				return false;
			}
			GoalInfo goal = goalSet.Goals[index];
			goal.currentGoalValue = Convert.ToInt32(saved["target"]);
			goal.progress = decimal.Parse((string)saved["progress"], System.Globalization.CultureInfo.InvariantCulture);
			goal.completed = (bool)saved["completed"];
			goal.parameters = new Dictionary<string, object>();
			foreach (DictionaryEntry parameter in (IDictionary)saved["parameters"])
			{
				// JSON gives whole numbers back as long; the helpers expect the ints they drew.
				goal.parameters[(string)parameter.Key] = parameter.Value is long ? (object)Convert.ToInt32(parameter.Value) : parameter.Value;
			}
			goals.Add(goal);
			indexes.Add(index);
		}

		day = today;
		RewardCollected = (bool)data["collected"];
		currentGoals = goals;
		currentIndexes = indexes;
		return true;
	}
	#endregion

	#region QA hacks
	/// <summary>
	/// Keeps today's goals but clears their progress and the collection.
	/// </summary>
	public void QAHACKResetDailyGoals()
	{
		for (int i = 0; i < currentGoals.Count; i++)
		{
			GoalInfo goal = currentGoals[i];
			goal.progress = 0;
			goal.completed = false;
			currentGoals[i] = goal;
		}
		RewardCollected = false;
		Save();
	}

	/// <summary>
	/// Picks a new set of goals for today.
	/// </summary>
	public void QAHACKResetRandomDailyGoals()
	{
		if (goalSet != null)
		{
			PickGoals();
			RefreshDailyGoals();
		}
	}

	public void QAHACKCompleteAllGoals()
	{
		for (int i = 0; i < currentGoals.Count; i++)
		{
			GoalInfo goal = currentGoals[i];
			goal.progress = goal.currentGoalValue;
			goal.completed = true;
			currentGoals[i] = goal;
		}
		Save();
	}
	#endregion
}
