/// <summary>
/// The colours of a machine's LevelDefinition that widgets can take: its background, buttons, machine
/// level, reels and spin button.
/// </summary>
public enum ColorTheme
{
	BackgroundColor,
	ButtonColor,
	MachineLevelColor,
	ReelColor,
	SpinButtonColor
}
