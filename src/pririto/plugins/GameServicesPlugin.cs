using System.Collections.Generic;
using UnityEngine;

namespace pririto.plugins
{
	/// <summary>
	/// The platform's game services (achievements). Unlocked achievements are recorded, and kept in
	/// PlayerPrefs as the services keep them for the player; the device side that would send them and
	/// show the achievements screen is not present on this platform, so DisplayAchievements shows
	/// nothing.
	/// </summary>
	public class GameServicesPlugin
	{
		private const string ACHIEVEMENTS_KEY = "game_services_achievements";

		private static List<string> unlocked;

		public static void Init()
		{
			Debug.Log("GameServicesPlugin: " + UnlockedAchievements.Count + " achievements unlocked");
		}

		public static List<string> UnlockedAchievements
		{
			get
			{
				if (unlocked == null)
				{
					string saved = PlayerPrefs.GetString(ACHIEVEMENTS_KEY, string.Empty);
					unlocked = new List<string>(saved.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
				}
				return unlocked;
			}
		}

		public static void UnlockAchievement(string achievementId)
		{
			if (string.IsNullOrEmpty(achievementId) || UnlockedAchievements.Contains(achievementId))
			{
				return;
			}
			UnlockedAchievements.Add(achievementId);
			PlayerPrefs.SetString(ACHIEVEMENTS_KEY, string.Join(",", UnlockedAchievements.ToArray()));
			PlayerPrefs.Save();
		}

		public static void DisplayAchievements()
		{
			Debug.Log("GameServicesPlugin: achievements " + string.Join(", ", UnlockedAchievements.ToArray()));
		}
	}
}
