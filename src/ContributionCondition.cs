/// <summary>
/// What earned the player's club its points.
/// </summary>
public enum ContributionCondition
{
	BONUS_COLLECT,
	PURCHASE_PACKAGE,
	LEVEL_UP
}
