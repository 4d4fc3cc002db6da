/*
 * Supplies the blackjack rules that DailyGoalsManager consults: whether a goal's conditions hold,
 * how its description is localized, which parameter values it gets, how event values are compared,
 * and what its button does. BlackjackGoalSet lists goals using the identifiers, condition names
 * and parameter keys that these methods test as plain strings, so the two files must change
 * together. Facebook goals keep a FacebookAvailableTask parameter that UpdateGoal refreshes from
 * FacebookPlugin and getTaskLocalization turns into text.
 */
using UnityEngine;
using System;
using System.Globalization;

public class BlackjackDailyGoalHelper : DailyGoalHelper {
	
	/// <summary>
	/// Returns true only when every listed condition holds, and a null or empty list passes. A name
	/// not handled below never counts, so any unknown name makes the result false. Example:
	/// {"email","non_purchaser"} passes only for a player whose email is empty and whose total
	/// purchase is zero.
	/// </summary>
	public override bool availableConditions (string goalId, string[] conditions)
	{
		if (conditions == null)
			return true;
		
		if (conditions.Length == 0)
			return true;
		
		int conditionsOk = 0;
		
		for (int i = 0; i < conditions.Length; i++)
		{
			if (conditions[i] == "email")
			{
				if (App.Player.Email == string.Empty)
				{
					conditionsOk++;
				}
			}
			else if (conditions[i] == "twitter")
			{
				if (pririto.plugins.IntentPlugin.isAppInstalledInDevice(pririto.plugins.IntentPlugin.Network.TWITTER))
				{
					conditionsOk++;
				}
			}
			else if (conditions[i] == "non_purchaser")
			{
				if (App.Player.TotalPurchase == 0f)
				{
					conditionsOk++;
				}
			}
			else if (conditions[i] == "login_facebook")
			{

				if (FacebookPlugin.AvailableTask == "task_none" || FacebookPlugin.AvailableTask == "task_login")
				{
					conditionsOk++;
				}
			}
			else if (conditions[i] == "invite_facebook")
			{
				if (FacebookPlugin.AvailableTask == "task_invite")
				{
					conditionsOk++;
				}
			}
		}
		
		return conditionsOk == conditions.Length;
	}
	
	public override string getTaskLocalization(ref GoalInfo goal)
	{
		// Identifiers containing "_x_" (such as goal_win_x_hands), plus the blackjack and
		// tournament goals, put currentGoalValue into the localized text, and "_above_x" goals put
		// the win_adove parameter there instead. Any case that lacks the data it needs falls
		// through to the base text.
		if (goal.identifier.Contains("_x_") ||
		    goal.identifier == BlackjackGoalSet.GOAL_GET_BLACKJACKS ||
		    goal.identifier == BlackjackGoalSet.GOAL_PLAY_TOURNAMENTS)
		{
			return string.Format(Localization.Localize(goal.identifier, goal.defaultDescription), goal.currentGoalValue);
		}
		else if (goal.identifier.Contains("_above_x"))
		{
			if (goal.parameters.ContainsKey("win_adove"))
			{
				int value = (int)goal.parameters["win_adove"];
				return string.Format(Localization.Localize(goal.identifier, goal.defaultDescription), value);
			}
		}
		else if (goal.identifier == BlackjackGoalSet.GOAL_FACEBOOK_ACTION)
		{
			if (goal.parameters != null && goal.parameters.ContainsKey("FacebookAvailableTask"))
			{
				string task = (string)goal.parameters["FacebookAvailableTask"];
				
				// Invite and login get their own keys; any other task, including task_none, shows
				// the loading text.
				if (task == "task_invite")
					return Localization.Localize(BlackjackGoalSet.KEY_FACEBOOK_INVITE, goal.defaultDescription);
				else if (task == "task_login")
					return Localization.Localize(BlackjackGoalSet.KEY_FACEBOOK_CONNECT, goal.defaultDescription);
				else
					return Localization.Localize(BlackjackGoalSet.KEY_FACEBOOK_LOADING, goal.defaultDescription);
			}
		}
		
		return base.getTaskLocalization(ref goal);
	}
	
	
	public override bool isDailyGoalsAvailable()
	{
		return FeatureLocker.IsFeatureUnlocked("DAILY_GOALS", 7);
	}
	
	public override object getParameter(string parameter)
	{
		if (parameter == "FacebookAvailableTask")
		{
			return FacebookPlugin.AvailableTask;
		}
		else if (parameter == "over_17")
		{
			return 17;
		}
		if (parameter == "win_adove")
		{
			// Random.Range with ints excludes the upper bound, so the threshold is 10000 to 25000
			// in steps of 1000.
			return UnityEngine.Random.Range(10, 26) * 1000;
		}
		
		return null;
	}
	
	public override bool compareParameter(string parameterName, ref object goalValue, object eventValue){
		
		if (parameterName == "over_17" ||
		    parameterName == "win_adove")
		{
			// Both values are parsed from their string form, so boxed ints, floats and strings
			// compare alike. A null eventValue or non-numeric text throws instead of returning
			// false. Example: a goal of 17 and an event of 19 give true, and an event of 16 gives
			// false.
			decimal event_value = decimal.Parse(eventValue.ToString(), NumberStyles.Any);
			decimal goal_value = decimal.Parse(goalValue.ToString(), NumberStyles.Any);
			
			
			return event_value >= goal_value;
			
		}
		
		return base.compareParameter(parameterName, ref goalValue, eventValue);
	}

	public override void dispatchAction (string goalId)
	{
		if (goalId == BlackjackGoalSet.GOAL_POST_A_TWEET)
		{
			string text = App.Config.twitterViralText;
			string imgPath = BlackjackGoalSet.TwitterPathToImage;
			
			// An empty path becomes null, so the intent is sent without an image.
			if (string.IsNullOrEmpty(imgPath)){
				imgPath = null;
			}
			Debug.Log("GB: Twitter daily goal > text: " + text);
			Debug.Log("GB: Twitter daily goal > img: " + imgPath);
			
			// The tweet goal's Action event is sent right after the share intent opens, without
			// waiting for a result.
			pririto.plugins.IntentPlugin.showIntent(pririto.plugins.IntentPlugin.Network.TWITTER, text, imgPath);
			
			//twitter viral sent (post tweet)
			DailyGoalsManager.sendEvent(GoalType.Action, 0, 0, BlackjackGoalSet.GOAL_POST_A_TWEET);
        }
        else if (goalId == BlackjackGoalSet.GOAL_SMS_INVITE)
        {
			pririto.plugins.ContactsPlugin.SelectContacts(true, 0, 0, "Chips", "Select Friends and Press Send", App.Config.smsViralText + " " + App.Config.recommenderUrl, App.Config.emailSubjectViralText, App.Config.emailBodyViralText + " " + App.Config.recommenderUrl);
        }
		else if (goalId == BlackjackGoalSet.GOAL_PURCHASE)
		{
			MonoSingleton<StoreController>.Instance.ShowBuyWindow(Consumable.credits, "none");

			App.Tracker.track(Events.BUY_BUTTON);
		}
		else if (goalId == BlackjackGoalSet.GOAL_FACEBOOK_ACTION)
		{
			FacebookPlugin.PerformTask();
		}
		else if (goalId == BlackjackGoalSet.GOAL_SUBSCRIBE_BY_EMAIL)
		{
			// The popup itself sends the GOAL_SUBSCRIBE_BY_EMAIL event once a valid address is
			// saved.
			ConnectionlessPopupManager.EnableWindow<EmailCollectionPopUp>();
		}
	}

	public override void UpdateGoal (ref GoalInfo goal)
	{
		// Only an unfinished Facebook goal is touched. When its stored task differs from
		// FacebookPlugin's current one, the value is replaced and the description is localized
		// again: task_login gets the connect text and anything else gets the loading text.
		if (goal.identifier == BlackjackGoalSet.GOAL_FACEBOOK_ACTION && !goal.completed)
		{
			foreach (string name in goal.ParameterKeys)
			{
				if (name == "FacebookAvailableTask" && goal.parameters[name] != (object)FacebookPlugin.AvailableTask)
				{
					goal.parameters[name] = FacebookPlugin.AvailableTask;
					if(FacebookPlugin.AvailableTask == "task_login")
					{
						goal.description = Localization.Localize(BlackjackGoalSet.KEY_FACEBOOK_CONNECT, goal.defaultDescription);
					}
					else
					{
						goal.description = Localization.Localize(BlackjackGoalSet.KEY_FACEBOOK_LOADING, goal.defaultDescription);
					}
				}
			}
		}
	}

	public override void showDailyGoalWindow ()
	{
		ConnectionlessPopupManager.EnableWindow<DailyGoalsWindow>(131);
	}
}
