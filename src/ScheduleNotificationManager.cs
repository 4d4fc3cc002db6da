using UnityEngine;
using System.Collections.Generic;
using pririto.plugins;

public class ScheduleNotificationManager
{
	public const string UnixTimeString = "01/01/1970 00:00:00";
	//Daily
	private static Dictionary<string, object>[] schedule_notifications = 
	{
		new Dictionary<string, object>
		{
			{"messageKey", "NM_DAILY_2"},
			{"default", "Don’t waste your FREE CREDITS! Play NOW!"},
			{"onlyClubMember", false}
		},
		new Dictionary<string, object>
		{
			{"messageKey", "NM_DAILY_3"},
			{"default", "FREE CREDITS: Have you collected yours?" },
			{"onlyClubMember", false}
		},
		new Dictionary<string, object>
		{
			{"messageKey", "NM_DAILY_4"},
			{"default", "HELP YOUR CLUB! Collect your bonus now!" },
			{"onlyClubMember", true}
		},
		new Dictionary<string, object>
		{
			{"messageKey", "NM_DAILY_5"},
			{"default", "Can you beat your HIGH SCORE? Try it now!" },
			{"onlyClubMember", false}
		}
	};
	//the amount of days the daily schedule begins (will add 1 to schedule DAY_>INIT_DAY_SCHEDULE<_PUSH KEY) - Set to 3_PUSH_NOTIFICATION_SCHEDULE_START
	private static int initAtDay = 2;
	//amount of scheduled push send each push group, if you have more push notification added to dicitionay array, just have increase the number below
	private static int cycles = 3;

	public static void scheduleLocalNotifications(NotificationType type)
	{
		if (schedule_notifications.Length == 0)
		{
			return;//no need to schedule anything
		}
		
		System.DateTime lastScheduledTime;
		System.DateTime.TryParse(PlayerPrefs.GetString("notifications_lastschedule", UnixTimeString), out lastScheduledTime);
		System.TimeSpan span = System.DateTime.UtcNow - lastScheduledTime;
		if (span.Days < 1)
		{
			return;//less than a day had passed
		}
		PlayerPrefs.SetString("notifications_lastschedule",System.DateTime.UtcNow.ToString());
		PlayerPrefs.Save();
		LocalNotificationsPlugin.KillNotification(type);
		RandomSet set = new RandomSet();
		set.replacement = true;
		for (int i = 0; i < schedule_notifications.Length; i++)
		{
			set.add(i,1);
		}
		if (!FeatureLocker.IsFeatureUnlocked("CLUBS", (int)FeatureLocker.ClubFeature.CLUB_JOINED))
		{
			set.use(2);//no daily push notifications about the club, because no one is on a club
		}

		int day = initAtDay;
		for (int i = 0; i < schedule_notifications.Length; i++)
		{
			int notificationId = set.roll();

			Dictionary<string, object> notification = schedule_notifications[notificationId];
			bool onlyClubMember = System.Convert.ToBoolean(notification["onlyClubMember"]);
			string message = Localization.Localize(notification["messageKey"].ToString(), notification["default"].ToString());
			if (!onlyClubMember || UIClub.UserMeetsClubRequirements)
			{
				LocalNotificationsPlugin.PostRandomizedNotification(type, System.DateTime.UtcNow.AddSeconds(day * 60 * 60 * 24), message);
			}
			day++;
		}
	}

	public static void QueueAllNotifications()
	{
		LocalNotificationsPlugin.KillNotification(NotificationType.DAILY_REMINDER);//kill current notifications

		List<Dictionary<string, object>> givenNotifications = new List<Dictionary<string, object>>();

		int cyclesToConsider = 0;
		if (FeatureLocker.IsFeatureUnlocked("CLUBS", (int)FeatureLocker.ClubFeature.CLUB_JOINED))
		{
			// Give all notifications
			cyclesToConsider = schedule_notifications.Length;
		}
		else
		{
			//no daily push notifications about the club, because no one is on a club
			cyclesToConsider = schedule_notifications.Length - 1;
		}
		
		for (int i = 0; i < schedule_notifications.Length && givenNotifications.Count < cyclesToConsider; i++)
		{
			if (cyclesToConsider < schedule_notifications.Length && System.Convert.ToBoolean(schedule_notifications[i]["onlyClubMember"]))
			{
				continue;
			}
			givenNotifications.Add(schedule_notifications[i]);
		}

		for (int i = 0; i < givenNotifications.Count; i++)
		{
			Dictionary<string, object> notification = givenNotifications[i];
			bool onlyClubMember = System.Convert.ToBoolean(notification["onlyClubMember"]);
			string message = Localization.Localize(notification["messageKey"].ToString(), notification["default"].ToString());
			if (!onlyClubMember || UIClub.UserMeetsClubRequirements)
			{
				LocalNotificationsPlugin.PostRandomizedNotification(NotificationType.DAILY_REMINDER, System.DateTime.UtcNow.AddSeconds(i * 60 * 60 * 24), message);
			}
		}
	}
	
}
