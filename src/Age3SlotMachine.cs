/*
 * Sets up the third age machine, the first with four rows: 40 fixed lines over a five by four
 * window, 44-stop strips and the same symbol set as Age2, with every amount at or below Age2's.
 */
using UnityEngine;

public class Age3SlotMachine : SlotMachine
{
	protected override void InitMachineData()
	{
		type = MachineType.Age3;
		numberOfReels = 5;
		// With four rows, line entries may run from 0 to 3.
		numberOfRows = 4;
		waysPay = false;
		hitrateAvg = 0.4319m;
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 43.11m;
		freespinRTP = 0.2004m;
		minigameHitrate = 116.60m;
		minigameRTP = 0.07m;
		lineStrings = new int[40][]
		{
			new int[5] { 1, 1, 1, 1, 1 },
			new int[5] { 2, 2, 2, 2, 2 },
			new int[5] { 0, 0, 0, 0, 0 },
			new int[5] { 3, 3, 3, 3, 3 },
			new int[5] { 0, 0, 1, 0, 0 },
			new int[5] { 0, 1, 1, 1, 0 },
			new int[5] { 1, 0, 0, 0, 1 },
			new int[5] { 1, 1, 0, 1, 1 },
			new int[5] { 1, 1, 2, 1, 1 },
			new int[5] { 1, 2, 2, 2, 1 },
			new int[5] { 2, 1, 1, 1, 2 },
			new int[5] { 2, 2, 1, 2, 2 },
			new int[5] { 2, 2, 3, 2, 2 },
			new int[5] { 2, 3, 3, 3, 2 },
			new int[5] { 3, 2, 2, 2, 3 },
			new int[5] { 3, 3, 2, 3, 3 },
			new int[5] { 0, 1, 0, 1, 0 },
			new int[5] { 0, 1, 2, 1, 0 },
			new int[5] { 1, 0, 1, 0, 1 },
			new int[5] { 1, 2, 1, 2, 1 },
			new int[5] { 1, 2, 3, 2, 1 },
			new int[5] { 2, 1, 0, 1, 2 },
			new int[5] { 2, 1, 2, 1, 2 },
			new int[5] { 2, 3, 2, 3, 2 },
			new int[5] { 3, 2, 1, 2, 3 },
			new int[5] { 3, 2, 3, 2, 3 },
			new int[5] { 0, 0, 0, 0, 1 },
			new int[5] { 0, 0, 0, 1, 1 },
			new int[5] { 0, 0, 1, 1, 1 },
			new int[5] { 0, 1, 1, 1, 1 },
			new int[5] { 1, 0, 0, 0, 0 },
			new int[5] { 1, 1, 0, 0, 0 },
			new int[5] { 1, 1, 1, 0, 0 },
			new int[5] { 1, 1, 1, 1, 0 },
			new int[5] { 1, 1, 1, 1, 2 },
			new int[5] { 1, 1, 1, 2, 2 },
			new int[5] { 1, 1, 2, 2, 2 },
			new int[5] { 1, 2, 2, 2, 2 },
			new int[5] { 2, 1, 1, 1, 1 },
			new int[5] { 2, 2, 1, 1, 1 }
		};
		// On the second to fifth strips "wi" comes as two pairs of back-to-back stops, four per
		// strip, and the first strip has none; "sc" and "mg" appear once on every strip.
		reelsData = new string[5][]
		{
			new string[44]
			{
				"09", "sc", "01", "09", "01", "01", "10", "02", "06", "07",
				"03", "02", "bo", "04", "04", "02", "01", "01", "05", "03",
				"07", "02", "06", "bo", "08", "04", "04", "01", "03", "06",
				"08", "05", "06", "01", "mg", "02", "01", "05", "07", "03",
				"03", "05", "04", "02"
			},
			new string[44]
			{
				"06", "04", "02", "02", "05", "03", "03", "06", "03", "wi",
				"wi", "10", "sc", "07", "04", "08", "02", "01", "05", "08",
				"06", "04", "04", "01", "02", "09", "bo", "05", "01", "05",
				"01", "07", "03", "wi", "wi", "03", "04", "01", "09", "02",
				"01", "mg", "07", "06"
			},
			new string[44]
			{
				"01", "07", "04", "05", "01", "sc", "01", "03", "04", "06",
				"05", "06", "01", "08", "10", "07", "bo", "04", "02", "wi",
				"wi", "03", "07", "02", "03", "02", "05", "bo", "08", "wi",
				"wi", "03", "01", "06", "02", "03", "02", "09", "mg", "04",
				"09", "05", "06", "04"
			},
			new string[44]
			{
				"03", "08", "06", "04", "06", "07", "01", "02", "sc", "05",
				"03", "wi", "wi", "01", "07", "07", "01", "05", "02", "03",
				"03", "02", "bo", "06", "04", "04", "06", "02", "01", "wi",
				"wi", "05", "05", "09", "08", "01", "02", "mg", "01", "03",
				"09", "04", "10", "04"
			},
			new string[44]
			{
				"03", "01", "10", "08", "wi", "wi", "07", "08", "04", "sc",
				"04", "01", "09", "02", "04", "01", "02", "03", "06", "02",
				"bo", "05", "09", "02", "01", "05", "01", "03", "07", "03",
				"04", "bo", "03", "07", "06", "05", "06", "wi", "wi", "04",
				"06", "05", "mg", "02"
			}
		};
		// Amounts rise along each row; "09", "10" and "wi" are again the only symbols with a
		// nonzero first amount, here 3, 7 and 7.
		payoutData.Add("01", new int[4] { 0, 7, 15, 60 });
		payoutData.Add("02", new int[4] { 0, 7, 15, 70 });
		payoutData.Add("03", new int[4] { 0, 7, 20, 80 });
		payoutData.Add("04", new int[4] { 0, 7, 20, 100 });
		payoutData.Add("05", new int[4] { 0, 15, 30, 140 });
		payoutData.Add("06", new int[4] { 0, 15, 35, 140 });
		payoutData.Add("07", new int[4] { 0, 20, 60, 200 });
		payoutData.Add("08", new int[4] { 0, 30, 80, 300 });
		payoutData.Add("09", new int[4] { 3, 35, 140, 400 });
		payoutData.Add("10", new int[4] { 7, 60, 200, 1500 });
		// "wi" tops the table with 3500 as its last amount, against 1500 for "10".
		payoutData.Add("wi", new int[4] { 7, 70, 350, 3500 });
		payoutData.Add("sc", new int[4] { 0, 2, 10, 50 });
		payoutData.Add("bo", new int[4] { 0, 2, 5, 20 });
		// All four amounts are 0.
		payoutData.Add("mg", new int[4]);
		stairwayData = STAIRWAY;
	}
}
