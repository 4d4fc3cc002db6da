/*
 * Sets up the fourth age machine, the one that pays by ways: waysPay is on, its four lineStrings
 * are just the four straight rows, and both the bet and the scatter multipliers are fixed at 40.
 */
using UnityEngine;

public class Age4SlotMachine : SlotMachine
{
	protected override void InitMachineData()
	{
		type = MachineType.Age4;
		numberOfReels = 5;
		numberOfRows = 4;
		waysPay = true;
		hitrateAvg = 0.5954m;
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 42.75m;
		freespinRTP = 0.1934m;
		minigameHitrate = 117.26m;
		minigameRTP = 0.07m;
		// Each entry is one whole row from 0 to 3, so the four lines cover the window once, with
		// no zigzags.
		lineStrings = new int[4][]
		{
			new int[5] { 0, 0, 0, 0, 0 },
			new int[5] { 1, 1, 1, 1, 1 },
			new int[5] { 2, 2, 2, 2, 2 },
			new int[5] { 3, 3, 3, 3, 3 }
		};
		// "wi" appears only on the middle three strips, twice on each, so the first and last
		// strips have none; "sc" and "mg" sit once on every strip, and "bo" twice on the first,
		// third and fifth strips and once on the second and fourth.
		reelsData = new string[5][]
		{
			new string[44]
			{
				"sc", "01", "05", "09", "04", "04", "06", "04", "07", "03",
				"09", "bo", "01", "07", "05", "08", "01", "03", "06", "01",
				"07", "05", "bo", "02", "03", "05", "10", "01", "04", "02",
				"02", "06", "03", "mg", "02", "08", "01", "02", "06", "01",
				"04", "02", "01", "03"
			},
			new string[44]
			{
				"08", "sc", "02", "03", "01", "06", "03", "07", "04", "06",
				"04", "09", "03", "05", "03", "bo", "02", "01", "02", "05",
				"wi", "01", "02", "01", "05", "05", "wi", "02", "02", "08",
				"mg", "01", "03", "10", "06", "01", "07", "09", "06", "04",
				"07", "04", "04", "01"
			},
			new string[44]
			{
				"02", "01", "07", "01", "04", "06", "sc", "03", "08", "02",
				"01", "04", "02", "05", "04", "01", "05", "bo", "10", "09",
				"08", "07", "05", "04", "04", "03", "02", "02", "bo", "02",
				"wi", "03", "01", "03", "07", "06", "06", "01", "05", "mg",
				"09", "wi", "03", "06"
			},
			new string[44]
			{
				"05", "sc", "01", "02", "06", "06", "08", "03", "04", "01",
				"09", "10", "04", "wi", "01", "bo", "02", "06", "04", "01",
				"02", "06", "08", "07", "03", "03", "05", "07", "04", "02",
				"mg", "05", "04", "07", "01", "02", "02", "05", "wi", "09",
				"01", "03", "03", "01"
			},
			new string[44]
			{
				"03", "01", "05", "01", "04", "09", "sc", "08", "09", "06",
				"03", "01", "05", "04", "05", "05", "01", "bo", "04", "04",
				"02", "02", "07", "01", "02", "03", "08", "06", "bo", "06",
				"03", "01", "01", "07", "02", "02", "04", "07", "06", "mg",
				"02", "03", "10", "01"
			}
		};
		// Unlike in the line ages, no symbol has a nonzero first amount, and the top amounts are
		// far lower, 200 at most.
		payoutData.Add("01", new int[4] { 0, 4, 9, 20 });
		payoutData.Add("02", new int[4] { 0, 4, 9, 20 });
		payoutData.Add("03", new int[4] { 0, 4, 9, 20 });
		payoutData.Add("04", new int[4] { 0, 4, 15, 25 });
		payoutData.Add("05", new int[4] { 0, 4, 15, 35 });
		payoutData.Add("06", new int[4] { 0, 9, 20, 45 });
		payoutData.Add("07", new int[4] { 0, 9, 20, 70 });
		payoutData.Add("08", new int[4] { 0, 15, 35, 90 });
		payoutData.Add("09", new int[4] { 0, 20, 45, 130 });
		payoutData.Add("10", new int[4] { 0, 20, 70, 200 });
		// "wi" gets an all-zero row here, while each line age prices it above every other symbol.
		payoutData.Add("wi", new int[4]);
		payoutData.Add("sc", new int[4] { 0, 2, 10, 50 });
		payoutData.Add("bo", new int[4] { 0, 2, 5, 20 });
		payoutData.Add("mg", new int[4]);
		stairwayData = STAIRWAY;
	}

	// all 1024 ways pay for one price, whatever the line selection
	public override decimal betBaseMult
	{
		get
		{
			return 40m;
		}
	}

	/// <summary>
	/// Also 40, the same figure as betBaseMult.
	/// </summary>
	protected override decimal scatterPayoutMult
	{
		get
		{
			return 40m;
		}
	}
}
