/*
 * Sets up the fortunate-wheel machine by filling the SlotMachine base's fields in InitMachineData:
 * five reels of three rows paid on the shared 5x3 lines, one 40-stop strip per reel, a payout row
 * per symbol code, the hit-rate and feature figures, and the stairway data; the class adds no spin
 * or feature logic of its own.
 */
using UnityEngine;

public class FortunateWheelSlotMachine : SlotMachine
{
	protected override void InitMachineData()
	{
		type = MachineType.FortunateWheel;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.4022m;
		// The chained assignment sets both trigger counts to 3 at once.
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 73.20m;
		freespinRTP = 0.1114m;
		minigameHitrate = 226.40m;
		minigameRTP = 0.07m;
		lineStrings = LINES_5X3;
		// "sc" and "mg" sit once on every strip, while "wi" is absent from the first strip and
		// appears twice on each of the others.
		reelsData = new string[5][]
		{
			new string[40]
			{
				"02", "sc", "01", "04", "05", "01", "03", "04", "05", "04",
				"06", "bo", "02", "03", "07", "02", "06", "04", "06", "02",
				"05", "bo", "03", "02", "01", "07", "02", "05", "04", "02",
				"04", "mg", "01", "03", "01", "03", "01", "08", "03", "01"
			},
			new string[40]
			{
				"04", "wi", "01", "01", "04", "03", "02", "02", "sc", "04",
				"02", "05", "01", "04", "05", "04", "07", "02", "02", "03",
				"01", "bo", "01", "05", "06", "03", "03", "06", "06", "05",
				"08", "08", "03", "02", "mg", "03", "04", "wi", "01", "07"
			},
			new string[40]
			{
				"03", "07", "02", "02", "06", "05", "05", "01", "04", "sc",
				"01", "03", "05", "04", "01", "03", "08", "06", "08", "bo",
				"02", "07", "wi", "02", "03", "01", "06", "04", "02", "bo",
				"04", "wi", "04", "01", "02", "01", "01", "03", "05", "mg"
			},
			new string[40]
			{
				"04", "01", "sc", "05", "02", "wi", "03", "04", "04", "wi",
				"03", "01", "04", "01", "01", "bo", "02", "06", "02", "02",
				"03", "05", "06", "06", "03", "03", "04", "08", "mg", "01",
				"03", "08", "02", "04", "01", "05", "07", "02", "07", "05"
			},
			new string[40]
			{
				"07", "03", "wi", "04", "06", "08", "03", "sc", "02", "01",
				"06", "04", "02", "01", "05", "02", "04", "bo", "02", "05",
				"01", "05", "01", "06", "08", "01", "07", "bo", "03", "wi",
				"02", "04", "03", "03", "04", "01", "05", "mg", "02", "01"
			}
		};
		// Each row holds four values that grow from left to right, and only "07", "08" and "wi"
		// have a non-zero first entry.
		payoutData.Add("01", new int[4] { 0, 9, 20, 90 });
		payoutData.Add("02", new int[4] { 0, 9, 30, 110 });
		payoutData.Add("03", new int[4] { 0, 9, 30, 140 });
		payoutData.Add("04", new int[4] { 0, 20, 35, 190 });
		payoutData.Add("05", new int[4] { 0, 20, 60, 300 });
		payoutData.Add("06", new int[4] { 0, 30, 90, 350 });
		payoutData.Add("07", new int[4] { 4, 35, 140, 550 });
		payoutData.Add("08", new int[4] { 9, 70, 300, 1750 });
		payoutData.Add("wi", new int[4] { 9, 90, 450, 4750 });
		payoutData.Add("sc", new int[4] { 0, 2, 10, 50 });
		payoutData.Add("bo", new int[4] { 0, 2, 5, 20 });
		// new int[4] is zero-filled, so "mg" earns nothing from this table.
		payoutData.Add("mg", new int[4]);
		stairwayData = STAIRWAY;
	}
}
