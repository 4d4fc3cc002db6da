/// <summary>
/// The look of a game's main currency (GameCurrencyTheme.mainCurrencyType), which picks its sprites
/// and textures.
/// </summary>
public enum StoreCurrencySprites
{
	Credits,
	Coins,
	Chips,
	Cash,
	GoldChips
}
