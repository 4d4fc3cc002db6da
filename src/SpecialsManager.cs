using System;
using System.Collections;
using System.Collections.Generic;
using pririto.storage;

/// <summary>
/// The happy hours: weekly specials that the server sends as the "specials" data (SpecialsModel),
/// each { id, weekday, start_hour, end_hour } in local time, such as double bonus collect all
/// Saturday. A special is active while the clock is in its hours on its weekday; its id is also
/// the localization key of its name.
/// </summary>
public static class SpecialsManager
{
	public const string SPECIALS = "specials";

	public const string double_bonus_collect = "double_bonus_collect";
	public const string bonus_each_2_hours = "bonus_each_2_hours";
	public const string double_levelup_reward = "double_levelup_reward";
	public const string double_xp_tournament = "double_xp_tournament";
	public const string ten_xp_top_tournament = "ten_xp_top_tournament";
	public const string half_price_tournament = "half_price_tournament";

	// What the calendar shows for a day without a special.
	private const string NO_SPECIAL = "-----";

	private static List<IDictionary> GetSpecials()
	{
		List<IDictionary> specials = new List<IDictionary>();
		if (App.Storage == null)
		{
			return specials;
		}
		IDictionary data = App.Storage.getModel(SPECIALS).getData();
		// SpecialsModel keeps an update under "specials", the data it was made with at its root.
		if (data != null && data.Contains(SPECIALS) && data[SPECIALS] is IDictionary)
		{
			data = data[SPECIALS] as IDictionary;
		}
		if (data == null)
		{
			return specials;
		}
		foreach (object special in data.Values)
		{
			if (special is IDictionary)
			{
				specials.Add(special as IDictionary);
			}
		}
		return specials;
	}

	private static bool IsOnDay(IDictionary special, DayOfWeek day)
	{
		JsonDictionary s = new JsonDictionary(special);
		return string.Equals(s.getString("weekday", string.Empty), day.ToString(), StringComparison.OrdinalIgnoreCase);
	}

	private static bool IsActiveAt(IDictionary special, DateTime time)
	{
		JsonDictionary s = new JsonDictionary(special);
		return IsOnDay(special, time.DayOfWeek) && time.Hour >= s.getInt("start_hour", 0) && time.Hour < s.getInt("end_hour", 24);
	}

	public static bool IsActive(string id)
	{
		DateTime now = DateTime.Now;
		foreach (IDictionary special in GetSpecials())
		{
			if (id == new JsonDictionary(special).getString("id", string.Empty) && IsActiveAt(special, now))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The special active now, or one with an empty id when there is none.
	/// </summary>
	public static IDictionary GetCurrentHappyHour()
	{
		DateTime now = DateTime.Now;
		foreach (IDictionary special in GetSpecials())
		{
			if (IsActiveAt(special, now))
			{
				return special;
			}
		}
		return new Dictionary<string, object> { { "id", string.Empty } };
	}

	/// <summary>
	/// The id of the special on each of the next seven days, today first ("-----" for a day without).
	/// </summary>
	public static List<string> GetAllHappyHours()
	{
		List<IDictionary> specials = GetSpecials();
		List<string> days = new List<string>();
		for (int i = 0; i < 7; i++)
		{
			DayOfWeek day = DateTime.Now.AddDays(i).DayOfWeek;
			string id = NO_SPECIAL;
			foreach (IDictionary special in specials)
			{
				if (IsOnDay(special, day))
				{
					id = new JsonDictionary(special).getString("id", string.Empty);
					break;
				}
			}
			days.Add(id);
		}
		return days;
	}
}
