/// <summary>
/// The offer wall (SponsorPay). Its network is not reached on this platform, so no offer is
/// available.
/// </summary>
public class SponsorPayPlugin
{
	public static bool OffersAvailable
	{
		get { return false; }
	}
}
