/// <summary>
/// The dim shown behind a queued window: none, the whole screen, or the slots banner only.
/// </summary>
public enum WindowDarkenType
{
	None,
	Full,
	Banner
}
