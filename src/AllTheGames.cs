/// <summary>
/// The maker's games that share this code; GameAppBootstrapper loads the "SlotsApp_" prefab of the
/// one it is set to.
/// </summary>
public enum AllTheGames
{
	SlotsLite,
	SlotsHeaven,
	BibleSlots,
	SuperRomanSlots,
	Shakespeare,
	FairyTale,
	Favorites,
	MC1,
	Blackjack
}
