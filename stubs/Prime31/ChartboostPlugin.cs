// Stands in for Prime31's Chartboost partner SDK plugin (P31.PartnerSDKs.Chartboost): it is started with an
// app id and signature; the ad network is never reached and has no ad.
namespace P31.PartnerSDKs.Chartboost
{
	public class ChartboostPlugin
	{
		public ChartboostPlugin(string appId, string appSignature) { }
	}
}
