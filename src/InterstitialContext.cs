/// <summary>
/// Where in the game an interstitial ad is asked for.
/// </summary>
public enum InterstitialContext
{
	OOCFLOW,
	EXTERNAL_FEATURE
}
