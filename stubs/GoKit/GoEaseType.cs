// Stands in for GoKit's GoEaseType and its easing curves (EngineLoop.Easing's).
using EngineLoop;

public enum GoEaseType
{
	Linear,
	SineIn, SineOut, SineInOut,
	QuadIn, QuadOut, QuadInOut,
	CubicIn, CubicOut, CubicInOut,
	QuartIn, QuartOut, QuartInOut,
	QuintIn, QuintOut, QuintInOut,
	ExpoIn, ExpoOut, ExpoInOut,
	CircIn, CircOut, CircInOut,
	ElasticIn, ElasticOut, ElasticInOut,
	BackIn, BackOut, BackInOut,
	BounceIn, BounceOut, BounceInOut,
	Punch
}

internal static class GoEase
{
	// the eased progress for t from 0 to 1: 0 at the start and 1 at the end (0 again for Punch)
	public static float apply(GoEaseType type, float t)
	{
		if (type == GoEaseType.Linear)
			return t;
		if (type == GoEaseType.Punch)
			return Easing.Punch(t);
		string name = type.ToString();
		if (name.EndsWith("InOut"))
			return Easing.InOut(name.Substring(0, name.Length - 5), t);
		if (name.EndsWith("Out"))
			return Easing.Out(name.Substring(0, name.Length - 3), t);
		return Easing.In(name.Substring(0, name.Length - 2), t);
	}
}
