/*
 * Sets up the second age machine in the same shape as Age1, with three rows on five reels, but
 * with 25 lines, ten numbered symbols instead of six, 42-stop strips and higher amounts in the pay
 * table.
 */
using UnityEngine;

public class Age2SlotMachine : SlotMachine
{
	protected override void InitMachineData()
	{
		type = MachineType.Age2;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.3349m;
		// Both trigger counts are 3 in every one of the four ages.
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 85.98m;
		freespinRTP = 0.0939m;
		minigameHitrate = 262.81m;
		minigameRTP = 0.07m;
		// The first nine lines match Age1's in the same order; the other 16 add zigzag and V
		// shapes that still use only rows 0 to 2.
		lineStrings = new int[25][]
		{
			new int[5] { 1, 1, 1, 1, 1 },
			new int[5] { 0, 0, 0, 0, 0 },
			new int[5] { 2, 2, 2, 2, 2 },
			new int[5] { 0, 1, 2, 1, 0 },
			new int[5] { 2, 1, 0, 1, 2 },
			new int[5] { 0, 0, 1, 2, 2 },
			new int[5] { 2, 2, 1, 0, 0 },
			new int[5] { 1, 0, 0, 0, 1 },
			new int[5] { 1, 2, 2, 2, 1 },
			new int[5] { 1, 0, 1, 2, 1 },
			new int[5] { 1, 2, 1, 0, 1 },
			new int[5] { 0, 1, 0, 1, 0 },
			new int[5] { 2, 1, 2, 1, 2 },
			new int[5] { 1, 1, 0, 1, 1 },
			new int[5] { 1, 1, 2, 1, 1 },
			new int[5] { 0, 1, 1, 1, 0 },
			new int[5] { 2, 1, 1, 1, 2 },
			new int[5] { 0, 2, 0, 2, 0 },
			new int[5] { 2, 0, 2, 0, 2 },
			new int[5] { 0, 2, 2, 2, 0 },
			new int[5] { 1, 0, 1, 0, 1 },
			new int[5] { 1, 2, 1, 2, 1 },
			new int[5] { 0, 0, 2, 0, 0 },
			new int[5] { 2, 2, 0, 2, 2 },
			new int[5] { 0, 2, 1, 2, 0 }
		};
		// Each strip has 42 stops; the first strip has no "wi" and the other four have two each,
		// while "sc" and "mg" appear once on every strip.
		reelsData = new string[5][]
		{
			new string[42]
			{
				"04", "08", "sc", "05", "09", "03", "01", "04", "01", "07",
				"02", "01", "bo", "05", "02", "06", "01", "04", "03", "09",
				"05", "02", "02", "bo", "01", "02", "08", "06", "07", "02",
				"07", "04", "01", "mg", "03", "06", "10", "03", "03", "06",
				"04", "05"
			},
			new string[42]
			{
				"04", "06", "02", "wi", "05", "04", "wi", "03", "04", "sc",
				"07", "04", "06", "07", "01", "01", "03", "02", "05", "09",
				"09", "08", "02", "bo", "03", "02", "01", "01", "06", "01",
				"02", "06", "05", "07", "08", "03", "10", "mg", "04", "03",
				"01", "05"
			},
			new string[42]
			{
				"04", "02", "03", "06", "06", "02", "04", "sc", "04", "03",
				"07", "05", "06", "03", "wi", "08", "02", "bo", "08", "01",
				"01", "03", "wi", "02", "05", "01", "07", "07", "bo", "10",
				"04", "09", "01", "02", "09", "06", "01", "04", "mg", "05",
				"05", "03"
			},
			new string[42]
			{
				"03", "sc", "01", "02", "02", "wi", "05", "01", "06", "08",
				"04", "06", "05", "06", "02", "bo", "03", "03", "04", "06",
				"10", "08", "wi", "04", "02", "07", "05", "04", "01", "mg",
				"03", "01", "01", "07", "07", "05", "01", "09", "09", "02",
				"03", "04"
			},
			new string[42]
			{
				"wi", "04", "06", "08", "sc", "04", "06", "09", "04", "03",
				"05", "01", "02", "02", "bo", "03", "06", "08", "09", "07",
				"wi", "05", "04", "01", "07", "bo", "06", "05", "01", "02",
				"03", "02", "03", "02", "04", "mg", "01", "01", "07", "03",
				"10", "05"
			}
		};
		// Amounts never fall from left to right along a row; only "09", "10" and "wi" have a
		// nonzero first amount (6, 15 and 15).
		payoutData.Add("01", new int[4] { 0, 15, 30, 120 });
		payoutData.Add("02", new int[4] { 0, 15, 30, 150 });
		payoutData.Add("03", new int[4] { 0, 15, 45, 180 });
		payoutData.Add("04", new int[4] { 0, 15, 45, 200 });
		payoutData.Add("05", new int[4] { 0, 30, 60, 300 });
		payoutData.Add("06", new int[4] { 0, 30, 70, 300 });
		payoutData.Add("07", new int[4] { 0, 45, 120, 450 });
		payoutData.Add("08", new int[4] { 0, 60, 180, 600 });
		payoutData.Add("09", new int[4] { 6, 70, 300, 900 });
		payoutData.Add("10", new int[4] { 15, 120, 450, 3000 });
		payoutData.Add("wi", new int[4] { 15, 150, 750, 7500 });
		// "sc" and "bo" keep the same amounts in all four ages, while the numbered symbols and
		// "wi" are priced per age.
		payoutData.Add("sc", new int[4] { 0, 2, 10, 50 });
		payoutData.Add("bo", new int[4] { 0, 2, 5, 20 });
		// A fresh int[4] holds only zeros.
		payoutData.Add("mg", new int[4]);
		// Every age assigns the same STAIRWAY from the base.
		stairwayData = STAIRWAY;
	}
}
