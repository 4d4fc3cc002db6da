/// <summary>
/// Gives each window kind an int value, counting from zero in declared order.
/// </summary>
public enum ConnectionlessWindowType
{
	MoreGamesWindow,
	WatchVideosPopupStandalone,
	SettingsWindow,
	DailyGoals,
	DoubleUp,
	DailyTresure,
	QuitPopup,
	SecretGiftPopUp,
	BonusCollect,
	HappyHour,
	LimitedTimePackage,
}
