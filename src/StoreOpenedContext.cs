/// <summary>
/// Why the store was opened, so that closing it can follow up (out of credits offers ways to earn more).
/// </summary>
public enum StoreOpenedContext
{
	NONE,
	OUT_OF_CREDITS
}
