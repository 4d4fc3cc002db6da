/// <summary>
/// The table events that SoundController plays a sound for.
/// </summary>
public enum SoundCondition
{
	DEAL,
	WIN,
	LOSE,
	PUSH,
	LEVEL_UP,
	PURCHASE
}
