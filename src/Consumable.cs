/// <summary>
/// The kinds of goods the store sells and the game grants. The names are lower case because they
/// double as the catalogue's type names and as Resources folder names (ToString), and awards are
/// parsed back from them by name.
/// </summary>
public enum Consumable
{
	credits,
	keys,
	eggs,
	powerups,
	powerspins,
	bundles,
	special,
	coupons,
	chest,
	sale,
	subscription
}
