namespace pririto.plugins
{
	/// <summary>
	/// Shares a text and an image through another app of the device. The device side is not present
	/// on this platform: no such app is installed, and nothing is shared.
	/// </summary>
	public class IntentPlugin
	{
		public enum Network
		{
			TWITTER
		}

		public static bool isAppInstalledInDevice(Network network)
		{
			return false;
		}

		public static void showIntent(Network network, string text, string imagePath)
		{
		}
	}
}
