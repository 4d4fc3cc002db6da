using System;
using UnityEngine;

/// <summary>
/// Debug tool that moves the game's calendar by whole days, for testing what happens from one day
/// to the next. Now is the simulated time; the daily goals follow it. Moving the date refreshes
/// them unless the move is quiet.
/// </summary>
public class DateTimeCheat : MonoBehaviour
{
	private static int dayOffset = 0;

	public static DateTime Now
	{
		get
		{
			return DateTime.Now.AddDays(dayOffset);
		}
	}

	public static string GetSimulatedDate()
	{
		return Now.ToString("ddd yyyy-MM-dd HH:mm", System.Globalization.CultureInfo.InvariantCulture) + (dayOffset != 0 ? " (" + dayOffset.ToString("+0;-0") + " days)" : string.Empty);
	}

	public void AddDays(int days, bool notify = true)
	{
		dayOffset += days;
		if (notify)
		{
			DailyGoalsManager.Instance.RefreshDailyGoals();
		}
	}

	public void ResetDays(GameObject sender)
	{
		dayOffset = 0;
		DailyGoalsManager.Instance.RefreshDailyGoals();
	}
}
