namespace pririto.plugins
{
	/// <summary>
	/// How a local notification repeats after its first time.
	/// </summary>
	public enum NotificationInterval
	{
		NO_INTERVAL,
		WEEKLY
	}
}
