/*
 * Fills in the first of the four age machines: five reels of three rows, nine fixed lines, one
 * 36-stop strip per reel and a pay table, all set in InitMachineData for the SlotMachine base to
 * work from.
 */
using UnityEngine;

public class Age1SlotMachine : SlotMachine
{
	protected override void InitMachineData()
	{
		type = MachineType.Age1;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.3918m;
		// The chained assignment sets both trigger counts to 3; giving one of them its own value
		// means splitting the chain.
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 55.61m;
		freespinRTP = 0.1519m;
		minigameHitrate = 160.21m;
		minigameRTP = 0.07m;
		// Each line names one row per reel, from 0 to 2 here since there are three rows; Age2
		// starts with these same nine lines in the same order.
		lineStrings = new int[9][]
		{
			new int[5] { 1, 1, 1, 1, 1 },
			new int[5] { 0, 0, 0, 0, 0 },
			new int[5] { 2, 2, 2, 2, 2 },
			new int[5] { 0, 1, 2, 1, 0 },
			new int[5] { 2, 1, 0, 1, 2 },
			new int[5] { 0, 0, 1, 2, 2 },
			new int[5] { 2, 2, 1, 0, 0 },
			new int[5] { 1, 0, 0, 0, 1 },
			new int[5] { 1, 2, 2, 2, 1 }
		};
		// "wi" sits only on the second to fifth strips, twice on each; "sc" and "mg" sit once on
		// every strip, and "bo" twice on the first, third and fifth strips and once on the other
		// two.
		reelsData = new string[5][]
		{
			new string[36]
			{
				"01", "03", "06", "02", "01", "sc", "02", "03", "02", "01",
				"06", "01", "02", "03", "bo", "01", "03", "04", "01", "04",
				"05", "04", "04", "bo", "05", "04", "02", "06", "05", "05",
				"03", "02", "mg", "03", "01", "02"
			},
			new string[36]
			{
				"01", "03", "03", "04", "06", "02", "02", "03", "sc", "03",
				"05", "04", "03", "02", "04", "01", "04", "01", "02", "05",
				"bo", "02", "02", "01", "wi", "01", "wi", "02", "04", "01",
				"03", "06", "mg", "01", "05", "05"
			},
			new string[36]
			{
				"01", "04", "01", "06", "06", "sc", "04", "04", "03", "01",
				"05", "05", "wi", "01", "bo", "05", "03", "03", "02", "wi",
				"03", "01", "02", "bo", "02", "03", "02", "02", "06", "01",
				"04", "02", "mg", "05", "03", "04"
			},
			new string[36]
			{
				"01", "04", "04", "02", "02", "sc", "01", "03", "02", "03",
				"01", "05", "02", "04", "03", "04", "05", "bo", "02", "05",
				"01", "03", "03", "wi", "01", "01", "02", "03", "06", "mg",
				"02", "wi", "04", "05", "06", "01"
			},
			new string[36]
			{
				"sc", "01", "04", "03", "02", "04", "02", "05", "01", "bo",
				"03", "04", "01", "02", "01", "05", "03", "03", "bo", "03",
				"05", "06", "04", "wi", "02", "04", "03", "mg", "02", "05",
				"01", "wi", "06", "06", "02", "01"
			}
		};
		payoutData.Add("01", new int[4] { 0, 4, 15, 45 });
		payoutData.Add("02", new int[4] { 0, 4, 15, 60 });
		payoutData.Add("03", new int[4] { 0, 9, 20, 90 });
		payoutData.Add("04", new int[4] { 0, 15, 35, 130 });
		payoutData.Add("05", new int[4] { 2, 15, 60, 200 });
		payoutData.Add("06", new int[4] { 4, 35, 130, 850 });
		payoutData.Add("wi", new int[4] { 4, 45, 200, 2250 });
		payoutData.Add("sc", new int[4] { 0, 2, 10, 50 });
		payoutData.Add("bo", new int[4] { 0, 2, 5, 20 });
		// A fresh int[4] holds only zeros, so every amount for "mg" is 0.
		payoutData.Add("mg", new int[4]);
		stairwayData = STAIRWAY;
	}
}
