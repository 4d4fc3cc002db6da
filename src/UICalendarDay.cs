/*
 * Holds the weekday label, detail label and today marker that UICalendar fills for one day.
 */
using UnityEngine;

public class UICalendarDay : MonoBehaviour
{
    public UILabel dayLabel;

    public UILabel detailLabel;

    public GameObject marker;
}
