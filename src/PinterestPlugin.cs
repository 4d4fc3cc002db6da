/// <summary>
/// Pins a page and an image to Pinterest through its app. The device side is not present on this
/// platform: the app is not installed, nothing is pinned and no answer comes back.
/// </summary>
public class PinterestPlugin
{
	public static bool CanPinIt()
	{
		return false;
	}

	public static void PinIt(string url, string imageUrl, string description)
	{
	}
}
