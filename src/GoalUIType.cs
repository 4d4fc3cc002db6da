/// <summary>
/// How a daily goal is shown: as text only, or as a button that starts its action (styled for
/// Twitter or Facebook). LabelOnly is the other name of Text.
/// </summary>
public enum GoalUIType
{
	Text,
	DefaultButton,
	TwitterButton,
	FacebookButton,
	LabelOnly = Text
}
