using UnityEngine;

/// <summary>
/// The clubs screen. A player may be in a club once the CLUBS feature is unlocked (level 8 unless
/// the feature locker says otherwise).
/// </summary>
public class UIClub : MonoBehaviour
{
	public static bool UserMeetsClubRequirements
	{
		get
		{
			return FeatureLocker.IsFeatureUnlocked("CLUBS", 8);
		}
	}
}
