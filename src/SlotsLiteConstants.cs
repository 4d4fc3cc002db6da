using System;

/// <summary>
/// The slots game's constants: which game of the family this build is (App.Config.gamePathName,
/// which also names its folders under Resources/game/), and its bet ladder, which the shared
/// Economy keeps (machine price, high-roller bet and percentage bets included).
/// </summary>
public static class SlotsLiteConstants
{
	public enum GameNames
	{
		SlotsLite,
		SlotsHeaven,
		BibleSlots,
		SuperRomanSlots,
		Shakespeare,
		FairyTale,
		Favorites,
		MC1
	}

	public static GameNames getGame()
	{
		GameNames game;
		if (App.Config != null && Enum.TryParse<GameNames>(App.Config.gamePathName, out game))
		{
			return game;
		}
		return GameNames.SlotsLite;
	}

	public static decimal getBet(int index = 0)
	{
		return Economy.getBet(index);
	}

	public static int getBetCount()
	{
		return Economy.getBetCount();
	}

	public static void recalcPercentageBets()
	{
		Economy.recalcPercentageBets();
	}
}
