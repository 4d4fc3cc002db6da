/*
 * Serializable name tables for several reel set layouts, whose fields can be edited in the
 * inspector and default to the sprite names shown. Each GetSpriteName maps a numeric symbol id to
 * a sprite name, and the mapping differs from layout to layout, so the same id can be a different
 * symbol in each table. Any id without a case returns "none".
 */
using UnityEngine;
using System;


[Serializable]
public class ReelSetOneDef
{
	public string HighValue4 = "p4";
	public string HighValue3 = "p3";
	public string HighValue2 = "p2";
	public string HighValue1 = "p1";
	
	public string LowValue4 = "ace";
	public string LowValue3 = "king";
	public string LowValue2 = "queen";
	public string LowValue1 = "jack";
	
	public string Wild = "wild";
	public string Scatter = "scatter";
	public string Bonus = "bonus";
	public string PowerUp = "power";
	public string[] Minigame = { "gates" };
	
	/// <summary>
	/// Ids 1 to 4 are low values and 5 to 8 are high values; id 12 has no case and returns "none".
	/// </summary>
	public string GetSpriteName(int num)
	{
		switch (num)
		{
			case 1:  return LowValue1;
			case 2:  return LowValue2;
			case 3:  return LowValue3;
			case 4:  return LowValue4;
			case 5:  return HighValue1;
			case 6:  return HighValue2;
			case 7:  return HighValue3;
			case 8:  return HighValue4;
			case 9:  return Bonus;
			case 10:  return Wild;
			case 11:  return Scatter;
			// Reads the first Minigame entry, so the array needs at least one element when id 13
			// is looked up.
			case 13: return Minigame[0];
			case 14:  return PowerUp;
			default: return "none";
		}
	}
}

// stacked reelset
[Serializable]
public class ReelSetStackedDef
{
	public string HighValue4 = "p4";
	public string HighValue3 = "p3";
	public string HighValue2 = "p2";
	public string HighValue1 = "p1";
	
	public string LowValue6 = "ace";
	public string LowValue5 = "king";
	public string LowValue4 = "queen";
	public string LowValue3 = "jack";
	public string LowValue2 = "ten";
	public string LowValue1 = "nine"; 
	
	public string Wild = "wild";
	public string Scatter = "scatter";
	public string Bonus = "bonus";
	public string PowerUp = "power";
	public string[] Minigame = { "gates" };
	
	/// <summary>
	/// In this layout id 1 is Wild, ids 2 to 7 are the six low values and 8 to 11 are the high
	/// values, so the ids do not match ReelSetOneDef.
	/// </summary>
	public string GetSpriteName(int num)
	{
		switch (num)
		{
			case 1:  return Wild;
			case 2:  return LowValue1;
			case 3:  return LowValue2;
			case 4:  return LowValue3;
			case 5:  return LowValue4;
			case 6:  return LowValue5;
			case 7:  return LowValue6;
			case 8:  return HighValue1;
			case 9:  return HighValue2;
			case 10:  return HighValue3;
			case 11:  return HighValue4;
			case 12: return Minigame[0];
			case 13: return Bonus;
			case 14:  return PowerUp;
			default: return "none";
		}
	}	
}

// tumbler reelset
[Serializable]
public class ReelSetTumblerDef
{
	public string HighValue6 = "p6";
	public string HighValue5 = "p5";
	public string HighValue4 = "p4";
	public string HighValue3 = "p3";
	public string HighValue2 = "p2";
	public string HighValue1 = "p1";
	
	public string LowValue2 = "ace";
	public string LowValue1 = "king";
	
	public string Wild = "wild";
	public string Scatter = "scatter";
	public string Bonus = "bonus";
	public string PowerUp = "power";
	public string[] Minigame = { "gates" };
	
	/// <summary>
	/// Ids 1 and 2 are the two low values and 3 to 8 are six high values; id 12 returns "none".
	/// </summary>
	public string GetSpriteName(int num)
	{
		switch (num)
		{
			case 1:  return LowValue1;
			case 2:  return LowValue2;
			case 3:  return HighValue1;
			case 4:  return HighValue2;
			case 5:  return HighValue3;
			case 6:  return HighValue4;
			case 7:  return HighValue5;
			case 8:  return HighValue6;
			case 9:  return Bonus;
			case 10:  return Wild;
			case 11:  return Scatter;
			case 13: return Minigame[0];
			case 14:  return PowerUp;
			default: return "none";
		}
	}
}

[Serializable]
public class ReelSetBlazingSevensDef
{
	public string Value6 = "b7";
	public string Value5 = "r7";
	public string Value4 = "3b";
	public string Value3 = "2b";
	public string Value2 = "1b";
	public string Value1 = "bl";
	
	public string Double = "dj";
	
	/// <summary>
	/// Only ids 1 to 7 are mapped, with 7 giving the Double symbol.
	/// </summary>
	public string GetSpriteName(int num)
	{
		switch (num)
		{
			case 1:  return Value1;
			case 2:  return Value2;
			case 3:  return Value3;
			case 4:  return Value4;
			case 5:  return Value5;
			case 6:  return Value6;
			case 7:  return Double;
			default: return "none";
		}
	}	
}

// stacked five star
[Serializable]
public class ReelSetFiveStarDef
{
	public string HighValue4 = "p4";
	public string HighValue3 = "p3";
	public string HighValue2 = "p2";
	public string HighValue1 = "p1";
	
	public string LowValue6 = "ace";
	public string LowValue5 = "king";
	public string LowValue4 = "queen";
	public string LowValue3 = "jack";
	public string LowValue2 = "ten";
	public string LowValue1 = "nine"; 
	
	public string Wild = "wild";
	public string Bonus = "bonus";
	public string PowerUp = "power";
	
	/// <summary>
	/// This layout has no Scatter or Minigame, so ids run straight from 1 to 13, ending with Wild,
	/// Bonus and PowerUp.
	/// </summary>
	public string GetSpriteName(int num)
	{
		switch (num)
		{
			case 1:  return LowValue1;
			case 2:  return LowValue2;
			case 3:  return LowValue3;
			case 4:  return LowValue4;
			case 5:  return LowValue5;
			case 6:  return LowValue6;
			case 7:  return HighValue1;
			case 8:  return HighValue2;
			case 9:  return HighValue3;
			case 10:  return HighValue4;
			case 11:  return Wild;
			case 12: return Bonus;
			case 13:  return PowerUp;
			default: return "none";
		}
	}	
}

	
public class ReelSetsUI : MonoBehaviour
{
}
