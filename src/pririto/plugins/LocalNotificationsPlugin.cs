using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using MiniJSON;

namespace pririto.plugins
{
	/// <summary>
	/// The game's local notifications. A posted notification is scheduled under its type for its
	/// moment (kept in UTC), with its repeat interval and texts, unless notifications are off, all of
	/// them or its type, as the settings sliders switch them; KillNotification cancels a type. The
	/// schedule and the switches are kept in PlayerPrefs, as the device keeps its alarms across
	/// starts. The device side that would raise them on the screen is not present on this platform:
	/// nothing is ever raised.
	/// </summary>
	public class LocalNotificationsPlugin
	{
		public class ScheduledNotification
		{
			public NotificationType type;
			public DateTime fireDate;
			public NotificationInterval interval;
			public string title;
			public string message;
			public string data;
		}

		private const string SCHEDULE_KEY = "local_notifications_schedule";
		private const string ENABLED_KEY = "local_notifications_enabled_";

		private static string gameName = string.Empty;
		private static bool enabledByDefault = true;
		private static List<ScheduledNotification> scheduled;

		/// <summary>
		/// gameName is the title of a notification posted without one; enabledByDefault is each
		/// switch's state until the player sets it. The schedule is read from PlayerPrefs anew.
		/// </summary>
		public static void Initialize(string gameName, bool enabledByDefault)
		{
			LocalNotificationsPlugin.gameName = gameName;
			LocalNotificationsPlugin.enabledByDefault = enabledByDefault;
			scheduled = null;
		}

		public static void PostNotification(NotificationType type, DateTime fireDate, string title = null, string message = null)
		{
			PostNotification(type, fireDate, NotificationInterval.NO_INTERVAL, title, message, null);
		}

		/// <summary>
		/// data is handed back to the game when the player opens the notification.
		/// </summary>
		public static void PostNotification(NotificationType type, DateTime fireDate, NotificationInterval interval, string title, string message, string data = null)
		{
			if (!IsNotificationEnabled(NotificationType.ALL) || !IsNotificationEnabled(type))
			{
				Debug.Log("LocalNotificationsPlugin: " + type + " is off, not scheduled");
				return;
			}
			ScheduledNotification notification = new ScheduledNotification();
			notification.type = type;
			notification.fireDate = fireDate.Kind == DateTimeKind.Local ? fireDate.ToUniversalTime() : DateTime.SpecifyKind(fireDate, DateTimeKind.Utc);
			notification.interval = interval;
			notification.title = string.IsNullOrEmpty(title) ? gameName : title;
			notification.message = message;
			notification.data = data;
			Schedule.Add(notification);
			Save();
		}

		/// <summary>
		/// A notification whose message the caller drew at random from its set.
		/// </summary>
		public static void PostRandomizedNotification(NotificationType type, DateTime fireDate, string message)
		{
			PostNotification(type, fireDate, null, message);
		}

		/// <summary>
		/// Cancels every scheduled notification of the type (of every type for ALL).
		/// </summary>
		public static void KillNotification(NotificationType type)
		{
			Schedule.RemoveAll(delegate(ScheduledNotification n) { return type == NotificationType.ALL || n.type == type; });
			Save();
		}

		public static bool IsNotificationEnabled(NotificationType type)
		{
			return PlayerPrefs.GetInt(ENABLED_KEY + type, enabledByDefault ? 1 : 0) == 1;
		}

		public static void EnableNotifications()
		{
			EnableNotification(NotificationType.ALL);
		}

		/// <summary>
		/// Turns all notifications off and cancels what is scheduled.
		/// </summary>
		public static void DisableNotifications()
		{
			DisableNotification(NotificationType.ALL);
		}

		public static void EnableNotification(NotificationType type)
		{
			PlayerPrefs.SetInt(ENABLED_KEY + type, 1);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Turns the type off and cancels what is scheduled of it.
		/// </summary>
		public static void DisableNotification(NotificationType type)
		{
			PlayerPrefs.SetInt(ENABLED_KEY + type, 0);
			KillNotification(type);
		}

		private static List<ScheduledNotification> Schedule
		{
			get
			{
				if (scheduled == null)
				{
					scheduled = new List<ScheduledNotification>();
					IList saved = Json.Deserialize(PlayerPrefs.GetString(SCHEDULE_KEY, "[]")) as IList;
					if (saved != null)
					{
						foreach (IDictionary item in saved)
						{
							ScheduledNotification n = new ScheduledNotification();
							n.type = (NotificationType)Enum.Parse(typeof(NotificationType), item["type"].ToString());
							n.fireDate = DateTime.Parse(item["fireDate"].ToString(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
							n.interval = (NotificationInterval)Enum.Parse(typeof(NotificationInterval), item["interval"].ToString());
							n.title = item["title"] as string;
							n.message = item["message"] as string;
							n.data = item["data"] as string;
							scheduled.Add(n);
						}
					}
				}
				return scheduled;
			}
		}

		private static void Save()
		{
			List<object> items = new List<object>();
			foreach (ScheduledNotification n in Schedule)
			{
				Dictionary<string, object> item = new Dictionary<string, object>();
				item["type"] = n.type.ToString();
				item["fireDate"] = n.fireDate.ToString("o", CultureInfo.InvariantCulture);
				item["interval"] = n.interval.ToString();
				item["title"] = n.title;
				item["message"] = n.message;
				item["data"] = n.data;
				items.Add(item);
			}
			PlayerPrefs.SetString(SCHEDULE_KEY, Json.Serialize(items));
			PlayerPrefs.Save();
		}
	}
}
