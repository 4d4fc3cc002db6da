using UnityEngine;

/// <summary>
/// The player's contributions to their club: collecting a bonus, buying a package (per dollar)
/// and levelling up earn club points, added to the player's total once they meet the club
/// requirements. The total is kept in PlayerPrefs.
/// </summary>
public static class ClubManager
{
	public const int ClubPointsEarned_CollectBonus = 10;
	public const int ClubPointsEarned_PurchaseMultiplier = 10;
	public const int ClubPointsEarned_LevelUp = 25;

	private const string POINTS_KEY = "club_points_contributed";

	public static void contribute(int points, ContributionCondition condition, bool showNotification = false)
	{
		if (points <= 0 || !UIClub.UserMeetsClubRequirements)
		{
			return;
		}
		int total = PlayerPrefs.GetInt(POINTS_KEY, 0) + points;
		PlayerPrefs.SetInt(POINTS_KEY, total);
		PlayerPrefs.Save();
		Debug.Log("ClubManager: +" + points + " club points for " + condition + ", " + total + " in all");

		if (showNotification)
		{
			ClubScoreNotificationManager.ClubContribution(points, condition, false);
		}
	}
}
