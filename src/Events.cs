/// <summary>
/// The names of the analytics events that the game tracks through App.Tracker. Several are
/// followed by a space and the machine, location or amount they concern.
/// </summary>
public static class Events
{
	/// <summary>
	/// Each value is the exact name that reaches the tracker, so editing a string records later
	/// events under a new name, while the constant's own name can change without effect.
	/// </summary>
	public const string APP_LAUNCHED = "App Launched";
	public const string GAMEPLAY_QUIT = "Gameplay Quit";
	public const string GAMEPLAY_RANK_UP = "Gameplay Rank Up";
	public const string GAMEPLAY_CHANGE_BET = "Gameplay Change Bet";
	public const string BUY_BUTTON = "Buy Button";
	public const string BONUS_COLLECTED = "Bonus Collected";
	public const string BONUS_DOUBLER_PURCHASED = "Bonus Doubler Purchased";
	public const string PERIODIC_CREDITS = "Periodic Credits";
	public const string MEGABONUS_CREDITS = "Megabonus Credits";
	public const string SOGAMO_TOPUP = "Sogamo Topup";

	/// <summary>
	/// Here the values begin with FTUX although the constant names end with it, so these events
	/// sort together by their recorded name.
	/// </summary>
	public const string GAME_INITIATED_FTUX = "FTUX Game Initiated";
	public const string SLOT_SELECTED_FTUX = "FTUX Slot Selected";
	public const string CHANGE_BET_FTUX = "FTUX Change Bet";
	public const string MAX_BET_FTUX = "FTUX Max Bet";

	/// <summary>
	/// Spend and win events come in pairs for slots and hands; tournaments have only a spend event
	/// here and duels only a win event.
	/// </summary>
	public const string SPIN_SPEND = "Spin Spend";
	public const string SPIN_WIN = "Spin Win";
	public const string FREE_SPIN_WIN = "Free Spin Win";
	public const string HAND_SPEND = "Hand Spend";
	public const string HAND_WIN = "Hand Win";
	public const string TOURNAMENT_SPEND = "Tournament Spend";
	public const string DUEL_WIN = "Duel Win";

	public const string LOCATION_SPIN = "Location Spin";
	public const string LOCATION_FREE_SPIN = "Location Free Spin";
	public const string LOCATION_BONUS_SPIN = "Location Bonus Spin";
	public const string LOCATION_MINIGAME = "Location Minigame";
	public const string PLAY_LANDSCAPE = "Play Landscape";
	public const string PLAY_PORTRAIT = "Play Portrait";
}
