/// <summary>
/// Goal codes are plain ints, so unset int fields default to None.
/// </summary>
public class GoalItem
{
	public const int None = 0;
	public const int BonusCollect = 1;
	public const int Hand = 2;
	public const int Tournament = 3;
	public const int SideBet = 4;
	public const int Blackjack = 5;
	public const int Score = 6;
}
