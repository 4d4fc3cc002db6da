/// <summary>
/// The prize a purchase's scratch card hides; ScratchCardHandler draws one when a pack earns a card.
/// </summary>
public enum ScratchCardType
{
	NONE,
	FREE_CREDITS_10,
	FREE_CREDITS_25,
	FREE_CREDITS_50,
	JACKPOT,
	INSTANT_BONUS_UPSELL
}
