/*
 * Fills in the data of another ways-paid 5-by-3 machine for its SlotMachine base, with ten paying
 * ids, 42-stop strips and a smaller hitrateAvg, and with the bet and scatter multipliers fixed at
 * 25.
 */
using UnityEngine;

public class WealthGodSlotMachine : SlotMachine
{
	protected override void InitMachineData()
	{
		type = MachineType.WealthGod;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = true;
		hitrateAvg = 0.3424m;
		// Both trigger counts end up as 3 through the chained assignment.
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 85.27m;
		freespinRTP = 0.1008m;
		minigameHitrate = 273.82m;
		minigameRTP = 0.07m;
		// One row index per line for all five reels, giving the three straight rows.
		lineStrings = new int[3][]
		{
			new int[5] { 0, 0, 0, 0, 0 },
			new int[5] { 1, 1, 1, 1, 1 },
			new int[5] { 2, 2, 2, 2, 2 }
		};
		// Five strips of 42 ids; each holds exactly one "sc", one "mg" and one "10", and the first
		// and last strips hold no "wi".
		reelsData = new string[5][]
		{
			new string[42]
			{
				"04", "07", "02", "06", "02", "07", "sc", "01", "05", "10",
				"08", "04", "01", "02", "04", "06", "bo", "02", "01", "09",
				"01", "08", "02", "04", "05", "09", "04", "bo", "07", "03",
				"01", "03", "06", "02", "05", "01", "03", "mg", "05", "06",
				"03", "03"
			},
			new string[42]
			{
				"01", "wi", "03", "03", "08", "01", "03", "04", "04", "sc",
				"01", "09", "06", "04", "01", "wi", "02", "01", "03", "02",
				"05", "02", "04", "bo", "06", "05", "03", "02", "01", "07",
				"09", "07", "08", "07", "04", "06", "06", "mg", "02", "05",
				"10", "05"
			},
			new string[42]
			{
				"02", "09", "wi", "07", "04", "03", "sc", "06", "04", "03",
				"08", "06", "01", "05", "01", "07", "bo", "02", "04", "wi",
				"07", "01", "05", "05", "03", "09", "03", "bo", "08", "01",
				"05", "03", "04", "06", "02", "06", "04", "mg", "01", "02",
				"02", "10"
			},
			new string[42]
			{
				"01", "07", "sc", "01", "09", "07", "05", "01", "10", "05",
				"04", "02", "05", "06", "wi", "06", "bo", "07", "02", "01",
				"02", "06", "01", "09", "05", "03", "wi", "04", "03", "08",
				"mg", "02", "04", "03", "03", "02", "04", "08", "06", "03",
				"01", "04"
			},
			new string[42]
			{
				"05", "06", "01", "05", "09", "09", "01", "04", "sc", "08",
				"05", "03", "02", "06", "04", "01", "07", "08", "bo", "07",
				"03", "02", "05", "01", "01", "10", "03", "06", "04", "bo",
				"04", "04", "02", "07", "01", "06", "03", "02", "02", "mg",
				"02", "03"
			}
		};
		// Rows rise with the index; "02" and "03" share the same row, and "10" has the largest
		// entry at every index.
		payoutData.Add("01", new int[4] { 0, 10, 25, 50 });
		payoutData.Add("02", new int[4] { 0, 10, 25, 60 });
		payoutData.Add("03", new int[4] { 0, 10, 25, 60 });
		payoutData.Add("04", new int[4] { 0, 10, 35, 70 });
		payoutData.Add("05", new int[4] { 0, 10, 35, 100 });
		payoutData.Add("06", new int[4] { 0, 25, 50, 120 });
		payoutData.Add("07", new int[4] { 0, 25, 60, 190 });
		payoutData.Add("08", new int[4] { 0, 35, 100, 250 });
		payoutData.Add("09", new int[4] { 0, 50, 120, 350 });
		payoutData.Add("10", new int[4] { 0, 60, 190, 600 });
		// Four zeros: "wi" and "mg" pay nothing from this table.
		payoutData.Add("wi", new int[4]);
		payoutData.Add("sc", new int[4] { 0, 2, 10, 50 });
		payoutData.Add("bo", new int[4] { 0, 2, 5, 20 });
		payoutData.Add("mg", new int[4]);
		stairwayData = STAIRWAY;
	}

	// all 243 ways pay for one price, whatever the line selection
	public override decimal betBaseMult
	{
		get
		{
			return 25m;
		}
	}

	/// <summary>
	/// Fixed at 25, matching betBaseMult.
	/// </summary>
	protected override decimal scatterPayoutMult
	{
		get
		{
			return 25m;
		}
	}
}
