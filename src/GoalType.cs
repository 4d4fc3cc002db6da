/// <summary>
/// The kind of deed a daily goal counts; events are matched to goals by it.
/// </summary>
public enum GoalType
{
	Collect,
	Action,
	Play,
	Use,
	Purchase
}
