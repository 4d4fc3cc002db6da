/// <summary>
/// Which packages an upsell offers: the cheapest ones, those around the package the player is
/// steered to after their last purchase, or the dearest ones.
/// </summary>
public enum PackagePreference
{
	TARGET,
	LOWEST,
	HIGHEST
}
