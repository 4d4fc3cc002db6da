/*
 * Holds the blackjack goal identifiers and localization keys, and LoadDefinition registers the
 * goal catalogue through AddGoal. BlackjackDailyGoalHelper compares goal ids against these
 * constants to pick descriptions and button actions, so changing a value changes that behaviour as
 * well. Condition arrays use the names that availableConditions checks, and parameter arrays use
 * the keys that getParameter answers.
 */
using System;
using UnityEngine;

public class BlackjackGoalSet : GoalSet {

	/// <summary>
	/// Image path for the tweet goal, read by BlackjackDailyGoalHelper.dispatchAction; null or
	/// empty shares text only.
	/// </summary>
	public static string TwitterPathToImage = null;
	
	/// <summary>
	/// Ids containing "_x_" or "_above_x" select the formatted descriptions in getTaskLocalization,
	/// so keep those fragments when renaming.
	/// </summary>
	public const string GOAL_COLLECT_BONUS_CREDITS = "goal_collect_bonus_credits";
	public const string GOAL_WIN_X_HANDS = "goal_win_x_hands";
	public const string GOAL_PLAY_TOURNAMENTS = "goal_play_tournaments";
	public const string GOAL_PLACE_X_SIDEBETS = "goal_place_x_sidebets";
	public const string GOAL_WIN_X_SIDEBETS = "goal_win_x_sidebets";
	public const string GOAL_SMS_INVITE = "goal_sms_invite";
	public const string GOAL_PURCHASE = "goal_purchase";
	public const string GOAL_PURCHASE_ABOVE_X = "goal_purchase_above_x";
	public const string GOAL_GET_BLACKJACKS = "goal_get_blackjacks";
	public const string GOAL_HIGH_SCORE_X_TIMES = "goal_high_score_x_times";
	public const string GOAL_WIN_HAND_ABOVE_X = "goal_win_hand_above_x";
	public const string GOAL_WIN_SIDEBET_ABOVE_X = "goal_win_sidebets_above_x";
	public const string GOAL_SUBSCRIBE_BY_EMAIL = "goal_subscribe_by_email";
	public const string GOAL_POST_A_TWEET = "goal_post_tweet";
	public const string GOAL_FACEBOOK_ACTION = "goal_facebook_action";
	public const string GOAL_FACEBOOK_ACTION_INVITE = "goal_facebook_action_invite";

	/// <summary>
	/// These are localization keys, not goal ids; the helper picks among them using the Facebook
	/// goal's stored task.
	/// </summary>
	public const string KEY_FACEBOOK_LOADING = "goal_facebook_loading";
	public const string KEY_FACEBOOK_CONNECT = "goal_facebook_connect";
	public const string KEY_FACEBOOK_INVITE = "goal_facebook_invite";


	public override void LoadDefinition ()
	{
        string[] conditions;
		
		//1st page constraints.
         AddGoal(new GoalInfo( GOAL_COLLECT_BONUS_CREDITS,   GoalType.Collect, 1, 40, 1, 50, null, "1", 1, false, GoalUIType.Text, null, null));
         AddGoal(new GoalInfo( GOAL_WIN_X_HANDS,             GoalType.Collect, 1, 40, 2, 50, null, "10,15", 1, false, GoalUIType.Text, null, null));
		
		//2nd page constraints.
		if (pririto.plugins.ContactsPlugin.ContactsExist()){
            conditions = new string[] { "non_purchaser" };
            AddGoal(new GoalInfo( GOAL_SMS_INVITE,              GoalType.Action,  2, 30, 0, 250, null, "1", 1, false, GoalUIType.DefaultButton, null, conditions));
		}

		
		AddGoal(new GoalInfo( GOAL_PLAY_TOURNAMENTS,        GoalType.Play,    2, 10, 3, 150, null, "2-3", 8, false, GoalUIType.Text, null, null));
        AddGoal(new GoalInfo( GOAL_PLACE_X_SIDEBETS,        GoalType.Use,     2, 10, 4, 100, null, "5-10", 3, false, GoalUIType.Text, null, null));
        AddGoal(new GoalInfo( GOAL_WIN_X_SIDEBETS,          GoalType.Collect, 2, 10, 4, 150, null, "3-5", 3, false, GoalUIType.Text, null, null));

        // Each assignment to conditions creates a new array, so goals added earlier keep their own
        // list.
        conditions = new string[] { "email", "non_purchaser" };
        AddGoal(new GoalInfo( GOAL_SUBSCRIBE_BY_EMAIL,  	    GoalType.Action,  2, 30, 0, 300, null, "1", 3, false, GoalUIType.DefaultButton, null, conditions));
		//3rd page constraints
        AddGoal(new GoalInfo( GOAL_GET_BLACKJACKS,              GoalType.Collect, 3, 20, 5, 150, null, "7-12", 1, false, GoalUIType.Text, null, null));
        // over_17 makes getParameter supply 17, and compareParameter counts an event only when its
        // value is at least that.
        AddGoal(new GoalInfo( GOAL_HIGH_SCORE_X_TIMES,          GoalType.Collect, 3, 20, 6, 100, null, "20-30", 1, false, GoalUIType.Text, new string[]{"over_17"}, null));
        AddGoal(new GoalInfo( GOAL_PURCHASE,                    GoalType.Purchase,   3, 10, 0, 500, null, "1", 1, false, GoalUIType.Text, null, null));
        // win_adove gives each of these goals a random threshold from 10000 to 25000, which an
        // event must reach or exceed.
        AddGoal(new GoalInfo( GOAL_WIN_HAND_ABOVE_X,            GoalType.Collect, 3, 10, 2, 300,  null, "1", 1, false, GoalUIType.Text, new string[]{"win_adove"}, null));
        AddGoal(new GoalInfo( GOAL_WIN_SIDEBET_ABOVE_X,         GoalType.Collect, 3, 10, 4, 300,  null, "1", 1, false, GoalUIType.Text, new string[]{"win_adove"}, null));
        
		    conditions = new string[] { "twitter", "non_purchaser" };
            AddGoal(new GoalInfo( GOAL_POST_A_TWEET,                GoalType.Action,  2, 25, 0, 250, null, "1", 1, false, GoalUIType.TwitterButton, null, conditions));
        
        conditions = new string[] { "FacebookAvailableTask" };
        string[] conditionsForVisibility = new string[] { "login_facebook", "non_purchaser" };
        // Both Facebook entries share the GOAL_FACEBOOK_ACTION id, so every id-based branch in the
        // helper applies to either of them.
        AddGoal(new GoalInfo( GOAL_FACEBOOK_ACTION, GoalType.Action, 2, 90, 0, 400, null, "1", 1, false, GoalUIType.FacebookButton, conditions, conditionsForVisibility));
        
        conditionsForVisibility = new string[] { "FacebookAvailableTask" };
        conditions = new string[] { "invite_facebook", "non_purchaser" };
        AddGoal(new GoalInfo( GOAL_FACEBOOK_ACTION, GoalType.Action, 2, 45, 0, 250, null, "1", 1, false, GoalUIType.FacebookButton, conditionsForVisibility, conditions));
    }
}
