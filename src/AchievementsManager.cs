/*
 * Static wrapper that forwards achievement display and unlock requests to GameServicesPlugin. The
 * public static string fields hold the achievement ids that callers pass to UnlockAchievement.
 */
using UnityEngine;
using pririto.plugins;

public static class AchievementsManager 
{
	/// <summary>
	/// These are writable statics rather than constants, so any code can reassign an id before it
	/// is unlocked.
	/// </summary>
	public static string BLACKJACK_WIN_5_IN_A_ROW = "YOUR_ACHIEVEMENT_ID_WIN_5_IN_A_ROW";
	public static string BLACKJACK_GET_A_BLACKJACK = "YOUR_ACHIEVEMENT_ID_GET_A_BLACKJACK";
	public static string BLACKJACK_REACH_LEVEL_7 = "YOUR_ACHIEVEMENT_ID_REACH_LEVEL_7";
	public static string BLACKJACK_PLAY_7_TOURNAMENTS = "YOUR_ACHIEVEMENT_ID_PLAY_7_TOURNAMENTS";
	public static string BLACKJACK_HIGH_SCORE = "YOUR_ACHIEVEMENT_ID_HIGH_SCORE";
	
	public static void DisplayAchievements()
	{
		GameServicesPlugin.DisplayAchievements();
	}
	
	public static void UnlockAchievement(string achievementId)
	{
		GameServicesPlugin.UnlockAchievement(achievementId);
	}
}
