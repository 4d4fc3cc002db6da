namespace pririto.plugins
{
	/// <summary>
	/// The kinds of local notification the game schedules, each switched on and off on its own in the
	/// settings; ALL stands for the switch over all of them.
	/// </summary>
	public enum NotificationType
	{
		ALL,
		BONUS_CREDITS,
		BRIBE_CYCLE,
		COUPON_EXPIRATION,
		EGG_HATCH,
		NEW_SCRAPBOOK,
		HAPPY_HOUR,
		DAILY_REMINDER,
		NEW_MACHINE
	}
}
