using UnityEngine;
using System.Collections.Generic;
using System;
using pririto.plugins;
using MiniJSON;

public class VipRecognitionFriday : MonoSingleton<VipRecognitionFriday>
{
	enum TypeOfUser
	{
		NonBuyer,
		Buyer,
		Whale
	}

	[SerializeField]
	bool debug = false;
	[SerializeField]
	bool cheat = false;

	private bool isInitialized = false;

	#region defines
	private static string futureGiftKey = "player_scheduled_friday_gift";
	#endregion


	//Five Dollar Package + VIP Plus (etc)
	private PurchaseModel FiveDollarPackage
	{
		get
		{
			return StoreController.GetNearestPackagesToPrice(Consumable.credits, 4.50f)[0];
		}
	}

	private int FiveDollarCredits
	{
		get
		{
			decimal extraCredits = VipHandler.Instance.GetAdditionalAmountByAmountDecimal(FiveDollarPackage.Credits);
			return (int)Math.Min(FiveDollarPackage.Credits + extraCredits, int.MaxValue);
		}
	}

	private bool PlayerIsPurchaser
	{
		get
		{
			return AdsWrapper.IsPurchaser();
		}
	}

	public static bool IsFridayMorning
	{
		get
		{
			return DateTime.Now.DayOfWeek == DayOfWeek.Friday
				&& DateTime.Now.Hour >= 7 && DateTime.Now.Hour <= 17;
		}
	}

	private static DateTime LastFridayGranted
	{
		get
		{
			string cachedTime = PlayerPrefs.GetString("last_friday_reward", string.Empty);

			if (string.IsNullOrEmpty(cachedTime))
			{
				return DateTime.UtcNow.AddDays(-15);
			}

			DateTime date;
			DateTime.TryParse(cachedTime, out date);
			return date;
		}
		set
		{
			PlayerPrefs.SetString("last_friday_reward", value.ToString());
		}
	}

	private TimeSpan TimeSinceLastGranted { get { return DateTime.UtcNow - LastFridayGranted; } }

	private void OnBonusCollected()
	{
		FridayGiftLogic();
	}
	
	private void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnBonusCollected");
	}

	private void OnDataReady()
	{
		Initialize();
	}

	private void Initialize()
	{
		if(isInitialized)
		{
			FridayGiftLogic();
			return;
		}

		App.Purchases.addPurchaseListener(OnPurchaseCompleted, OnPurchaseFailed);

		isInitialized = true;
	}

	public static void Reset()
	{
		PlayerPrefs.DeleteKey("last_friday_reward");
		PlayerPrefs.DeleteKey(futureGiftKey);
		PlayerPrefs.Save();

		if (MonoSingleton<VipRecognitionFriday>.Instance)
		{
			MonoSingleton<VipRecognitionFriday>.Instance.ScheduleFutureGiftAndNotification();
			MonoSingleton<VipRecognitionFriday>.Instance.FridayGiftLogic();
		}
	}

	private void OnPurchaseCompleted(NativePurchase purchased)
	{
		string sku = purchased.Sku; 

		FridayGiftLogic();
	}
	public void OnPurchaseFailed(NativePurchase purchaseFailed)
	{

	}
	
	
	private void DoCheckFridayReward()
	{
		if (IsFridayMorning && VipRecognitionManager.PlayerIsWhale || cheat)
		{
			if (TimeSinceLastGranted.Days >= 6 || cheat)
			{
				GrantFridayAward();
			}
		}
	}

	public void DebugHackShowFridayAward()
	{
		GrantFridayAward();
	}

	private void GrantFridayAward()
	{
		ConnectionlessPopupManager.GetWindow<VIPGiftPopup>().SetData(FiveDollarCredits);
		ConnectionlessPopupManager.EnableWindow<VIPGiftPopup>(113);
	}

	public static void HandleCollected()
	{
		LastFridayGranted = DateTime.UtcNow;

	}

	#region similar to reminders, fire events at a specific time & handle accordingly

	float LastCheckTime = -600;

	[SerializeField]
	float updateIntervalSeconds = 30;

	private void Update()
	{
		if (isInitialized == false || Time.time < 5)
		{
			return;
		}

		if (Time.time > LastCheckTime + updateIntervalSeconds)
		{
			LastCheckTime = Time.time;
			FridayGiftLogic();
		}
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) return;
		if (Time.time > 5 && App.Player != null)
		{
			FridayGiftLogic();
		}
	}
	/// <summary>
	/// Posts the notification.
	/// </summary>
	/// <param name="targetTime">Target time.</param>
	/// <param name="interval">Repeat interval.</param>
	/// <param name="description">Description.</param>
	/// <param name="title">Title.</param>
	private void PostNotification(DateTime targetTime, NotificationInterval interval, string description, string title)
	{
		DateTime targetDate = new DateTime(targetTime.Year, targetTime.Month, targetTime.Day, 9, 0, 0, DateTimeKind.Local);
		LocalNotificationsPlugin.PostNotification(NotificationType.HAPPY_HOUR, targetDate,
		                                          interval, title, description);
	}
	#endregion

	#region gift logic
	/// <summary>
	/// Friday gift logic.
	/// </summary>
	/// <returns><c>true</c>, if a new gift was scheduled, <c>false</c> otherwise.</returns>
	private bool FridayGiftLogic()
	{
		Dictionary<string, object> scheduledGift = ReadCurrentGift();
		if (scheduledGift == null)
		{
			return ScheduleFutureGiftAndNotification();
		}
		else
		{
			DateTime targetDate;
			DateTime.TryParse(scheduledGift["target_date"] as string, out targetDate);
			//Check if gift has to be granted
			if (SameDate(DateTime.Now, targetDate))
			{
				if (GiftStillApplies(scheduledGift))
				{
					GrantFridayAward();

				}
				return ScheduleFutureGiftAndNotification(); //Remove gift!
			}
			else
			{
				if (!GiftStillApplies(scheduledGift) || targetDate.Date < DateTime.Now.Date)
				{
					return ScheduleFutureGiftAndNotification(); // Remove gift!
				}
				else
				{
					return false;
				}
			}
		}

	}

	/// <summary>
	/// Gifts still applies.
	/// </summary>
	/// <returns><c>true</c>, if still applies was gifted, <c>false</c> otherwise.</returns>
	/// <param name="scheduledGift">Scheduled gift.</param>
	private bool GiftStillApplies(Dictionary<string, object> scheduledGift)
	{
		TypeOfUser type = (TypeOfUser)Enum.Parse(typeof(TypeOfUser), scheduledGift["type"].ToString());
		TypeOfUser currentType = FindOutTypeOfUser();

		if (currentType != type)
		{
			return false;
		}
		DateTime scheduledGiftTargetDate;
		DateTime.TryParse(scheduledGift["target_date"] as string, out scheduledGiftTargetDate);
		if (currentType == TypeOfUser.NonBuyer)
		{
			if ((scheduledGiftTargetDate - App.Player.last_daily_credits.ToLocalTime()).TotalDays >= 14)
			{
				return true;
			}
		}
		if (currentType == TypeOfUser.Buyer)
		{
			if ((scheduledGiftTargetDate - App.Player.last_purchase.ToLocalTime()).TotalDays >= 7)
			{
				return true;
			}
		}
		if (currentType == TypeOfUser.Whale)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sames the date.
	/// </summary>
	/// <returns><c>true</c>, if date equals today, <c>false</c> otherwise.</returns>
	/// <param name="dateOne">Date one.</param>
	/// <param name="dateTwo">Date two.</param>
	private bool SameDate(DateTime dateOne, DateTime dateTwo)
	{
		return dateOne.Day == dateTwo.Day
			&& dateOne.Month == dateTwo.Month
			&& dateOne.Year == dateTwo.Year;
	}

	/// <summary>
	/// Reads the current gift.
	/// </summary>
	/// <returns>The current gift.</returns>
	private Dictionary<string, object> ReadCurrentGift()
	{
		if (!PlayerPrefs.HasKey(futureGiftKey))
		{
			return null;
		}
		return Json.Deserialize(PlayerPrefs.GetString(futureGiftKey)) as Dictionary<string, object>;
	}

	/// <summary>
	/// Schedules the future gift and notification.
	/// </summary>
	/// <returns><c>true</c>, if future gift and notification was scheduled, <c>false</c> otherwise.</returns>
	private bool ScheduleFutureGiftAndNotification()
	{
		CleanupFutureGifts();
		Dictionary<string, object> scheduledGift = new Dictionary<string, object>();

		TypeOfUser type = FindOutTypeOfUser();

		switch (type)
		{
			case TypeOfUser.NonBuyer:
				scheduledGift.Add("target_date", GetNextDateWhenGiftWillApply(type));
				scheduledGift.Add("amount", FiveDollarCredits);
				scheduledGift.Add("type", type.ToString());

				break;
			case TypeOfUser.Whale:

				scheduledGift.Add("target_date", GetNextDateWhenGiftWillApply(type));
				scheduledGift.Add("amount", FiveDollarCredits);
				scheduledGift.Add("type", type.ToString());

				break;
			case TypeOfUser.Buyer:

				scheduledGift.Add("target_date", GetNextDateWhenGiftWillApply(type));
				scheduledGift.Add("amount", FiveDollarCredits);
				scheduledGift.Add("type", type.ToString());

				break;
		}
		int repeatTime = 60 * 60 * 24 * 7;

		PostNotification((DateTime)scheduledGift["target_date"], NotificationInterval.WEEKLY, "Thank You Gift Waiting for You!", "HAPPY FRIDAY!");
		PlayerPrefs.SetString(futureGiftKey, Json.Serialize(scheduledGift));
		PlayerPrefs.Save();

		return true;
	}

	/// <summary>
	/// Gets the next date when the gift will apply.
	/// </summary>
	/// <returns>The next date when gift will apply.</returns>
	/// <param name="userType">User type.</param>
	private DateTime GetNextDateWhenGiftWillApply(TypeOfUser userType)
	{
		switch (userType)
		{
			case TypeOfUser.NonBuyer:
				var nextDate = DateTime.Now.AddDays(DaysUntilNextFriday(7)); // at least 7days again.
				var timeSpan = nextDate - App.Player.last_daily_credits;
				//If it can still apply next week, return one week. Otherwise swap it to two weeks from today
				if ( timeSpan.TotalDays >= 14)
				{
					return nextDate;
				}
				return DateTime.Now.AddDays(DaysUntilNextFriday(14));
			case TypeOfUser.Buyer:
				int minDaysUntilNextFriday = DaysUntilNextFriday();
				TimeSpan nextBuyerTimeSpan = DateTime.Now - App.Player.last_purchase.ToLocalTime();
				if (nextBuyerTimeSpan.TotalDays + minDaysUntilNextFriday < 7)
				{
					minDaysUntilNextFriday = DaysUntilNextFriday(7);
				}


				return DateTime.Now.AddDays(minDaysUntilNextFriday);
			case TypeOfUser.Whale:
				return DateTime.Now.AddDays(DaysUntilNextFriday());
		}
		return DateTime.Now.AddDays(DaysUntilNextFriday(7));

	}

	/// <summary>
	/// Determines whether day of week is friday
	/// </summary>
	/// <returns><c>true</c>, if friday was ised, <c>false</c> otherwise.</returns>
	private bool IsFriday()
	{
		return DateTime.Now.DayOfWeek == DayOfWeek.Friday;
	}

	/// <summary>
	/// Dayses the until next friday.
	/// </summary>
	/// <returns>The until next friday.</returns>
	/// parameter allows us to set a baseline before the actual day when this needs to be set
	/// to adjust to periods of time with minimum amounts of days
	private int DaysUntilNextFriday(int minimumDays = 0)
	{
		int daysUntilNextFriday;
		switch (DateTime.Now.DayOfWeek)
		{
			case DayOfWeek.Friday:
				daysUntilNextFriday = 7 + minimumDays;
				break;
			case DayOfWeek.Saturday:
				daysUntilNextFriday = 6 + minimumDays;
				break;
			case DayOfWeek.Sunday:
				daysUntilNextFriday = 5 + minimumDays;
				break;
			case DayOfWeek.Monday:
				daysUntilNextFriday = 4 + minimumDays;
				break;
			case DayOfWeek.Tuesday:
				daysUntilNextFriday = 3 + minimumDays;
				break;
			case DayOfWeek.Wednesday:
				daysUntilNextFriday = 2 + minimumDays;
				break;
			case DayOfWeek.Thursday:
				daysUntilNextFriday = 1 + minimumDays;
				break;
			default:
				daysUntilNextFriday = 7;
				break;
		}
		return daysUntilNextFriday;
	}

	/// <summary>
	/// Cleanups the future notification.
	/// </summary>
	private void CleanupFutureGifts()
	{
		LocalNotificationsPlugin.KillNotification(NotificationType.HAPPY_HOUR);

		PlayerPrefs.DeleteKey(futureGiftKey);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Finds out type of user.
	/// </summary>
	/// <returns>The out type of user.</returns>
	private TypeOfUser FindOutTypeOfUser()
	{
		if (App.Player.TotalPurchase <= 0)
		{
			return TypeOfUser.NonBuyer;
		}
		if (VipRecognitionManager.PlayerIsWhale)
		{
			return TypeOfUser.Whale;
		}
		return TypeOfUser.Buyer;
	}
	#endregion

}
