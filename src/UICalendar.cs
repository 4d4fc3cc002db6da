/*
 * Builds a seven-day table once in Awake from a day prefab. On each enable it fills the days with
 * happy hour keys starting from today and marks today. Days are indexed from Monday at 0 to Sunday
 * at 6, both for the table rows and for the localized weekday names.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UICalendar : MonoBehaviour
{
    public GameObject dayPrefab;

    public UITable table;

    /// <summary>
    /// Holds exactly seven entries after CreateDays; the index is the weekday, with Monday at 0.
    /// </summary>
    private List<UICalendarDay> calendarDays = new List<UICalendarDay>();

    /// <summary>
    /// Awake runs before OnEnable, so the day rows exist before they are filled.
    /// </summary>
    private void Awake()
    {
        CreateDays();
    }

    private void OnEnable()
    {
        List<string> happyHours = SpecialsManager.GetAllHappyHours();

        int todayIndex = GetTodayIndex();

        for (int blips = 0; blips < 7; blips++)
        {
            if (blips < happyHours.Count)
            {
                // The happy hour list is read as starting today and wraps through the week.
                // Example: today is Friday (4) and there are three entries, so Friday, Saturday
                // and Sunday get entries 0, 1 and 2, and Monday to Thursday get the placeholder.
                SetDetailForDay((todayIndex+blips) % 7, happyHours[blips]);    
            }
            else
            {
                // Days without an entry get this placeholder key, which is passed through Localize
                // like the real keys.
                SetDetailForDay((todayIndex+blips) % 7, "-----");    
            }

        }

        MarkToday(todayIndex);
    }

    public void MarkToday(int dayIndex)
    {
        for (int blips = 0; blips < calendarDays.Count; ++blips)
        {
            // Turns on only today's marker and turns off the other six.
            NGUITools.SetActive(calendarDays[blips].marker, (blips == dayIndex));
        }
    }

    public void SetDetailForDay(int dayIndex, string localizeKey)
    {
        // The detail key and the weekday name are both localized with an empty default.
        calendarDays[dayIndex].detailLabel.text = Localization.Localize(localizeKey, string.Empty);
        calendarDays[dayIndex].dayLabel.text = Localization.Localize(GetStringFromIndex(dayIndex), string.Empty);
    }

    private void CreateDays()
    {
        for (int blips = 0; blips < 7; ++blips)
        {
            // NGUITools.AddChild creates the prefab under the table, and the prefab must carry a
            // UICalendarDay component.
            GameObject dayObj = NGUITools.AddChild(table.gameObject, dayPrefab);

            UICalendarDay calendarDay = dayObj.GetComponent<UICalendarDay>();

            dayObj.name = "calendarDay_" + blips;

            calendarDays.Add(calendarDay);
        }

        // Reposition lays out the seven new children in the table.
        table.Reposition();
    }

    private int GetTodayIndex()
    {
        // Uses local time, so the marked day follows the device's clock and time zone.
        string dayOfWeek = DateTime.Now.DayOfWeek.ToString();
        switch (dayOfWeek)
        {
            case "Monday":
                return 0;

            case "Tuesday":
                return 1;

            case "Wednesday":
                return 2;

            case "Thursday":
                return 3;

            case "Friday":
                return 4;

            case "Saturday":
                return 5;

            case "Sunday":
                return 6;

            default:
                return 0;
        }
    }

    private string GetStringFromIndex(int dayIndex)
    {
        switch (dayIndex)
        {
            case 0:
                return "monday";

            case 1:
                return "tuesday";

            case 2:
                return "wednesday";

            case 3:
                return "thursday";

            case 4:
                return "friday";

            case 5:
                return "saturday";

            case 6:
                return "sunday";

            default:
                return string.Empty;
        }
    }
}
