/// <summary>
/// The app's number formats for amounts on screen: numberFormat is the slots game's own
/// (SlotsLiteGame.numberFormat, which a game may change), intFormat shows whole amounts.
/// </summary>
public static class Game
{
	public static string intFormat = "#,##0";

	public static string numberFormat
	{
		get { return SlotsLiteGame.numberFormat; }
	}
}
