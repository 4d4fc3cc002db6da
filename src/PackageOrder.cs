/// <summary>
/// How an upsell lays out its packages: by ascending price, or as the store picked them.
/// </summary>
public enum PackageOrder
{
	PRICE,
	NONE
}
