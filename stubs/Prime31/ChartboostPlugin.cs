// Stands in for Prime31's Chartboost partner SDK plugin (P31.PartnerSDKs.Chartboost): it keeps the
// app id and signature it is started with; the ad network is never reached and has no ad.
namespace P31.PartnerSDKs.Chartboost
{
	public class ChartboostPlugin
	{
		public readonly string appId;
		public readonly string appSignature;

		public ChartboostPlugin(string appId, string appSignature)
		{
			this.appId = appId;
			this.appSignature = appSignature;
		}
	}
}
