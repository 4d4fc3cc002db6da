/*
 * Fills in the data of a ways-paid slot machine of 5 reels by 3 rows for its SlotMachine base.
 * That data covers the hit rates and returns, three straight lines, a 40-stop strip of
 * two-character ids per reel and a four-entry payout row per id. The bet and scatter multipliers
 * are fixed at 25.
 */
using UnityEngine;

public class WaysOneSlotMachine : SlotMachine
{
	protected override void InitMachineData()
	{
		type = MachineType.WaysOne;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = true;
		hitrateAvg = 0.4424m;
		// The chained assignment sets both trigger counts to 3.
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 73.93m;
		freespinRTP = 0.1165m;
		minigameHitrate = 230.36m;
		minigameRTP = 0.07m;
		// Each line keeps one row index for all five reels, so rows 0, 1 and 2 each form a
		// straight line across the 3-row window.
		lineStrings = new int[3][]
		{
			new int[5] { 0, 0, 0, 0, 0 },
			new int[5] { 1, 1, 1, 1, 1 },
			new int[5] { 2, 2, 2, 2, 2 }
		};
		// Five strips of 40 ids, one per reel; each strip holds exactly one "sc" and one "mg", and
		// the first and last strips hold no "wi".
		reelsData = new string[5][]
		{
			new string[40]
			{
				"01", "04", "01", "05", "04", "sc", "04", "03", "02", "01",
				"05", "05", "02", "03", "08", "bo", "06", "02", "03", "03",
				"06", "01", "07", "07", "04", "bo", "02", "02", "04", "05",
				"01", "02", "01", "01", "06", "mg", "03", "03", "02", "04"
			},
			new string[40]
			{
				"02", "01", "07", "03", "03", "08", "01", "02", "04", "02",
				"05", "sc", "04", "wi", "05", "06", "05", "01", "05", "03",
				"02", "06", "01", "04", "bo", "02", "wi", "07", "03", "01",
				"06", "01", "08", "03", "03", "02", "04", "mg", "04", "04"
			},
			new string[40]
			{
				"05", "04", "02", "06", "02", "01", "sc", "02", "06", "wi",
				"03", "05", "04", "04", "07", "01", "bo", "03", "08", "02",
				"01", "05", "02", "03", "wi", "08", "bo", "04", "03", "05",
				"02", "01", "07", "04", "01", "06", "mg", "01", "01", "03"
			},
			new string[40]
			{
				"01", "03", "wi", "03", "wi", "08", "06", "sc", "01", "02",
				"07", "03", "03", "01", "01", "02", "01", "04", "04", "02",
				"bo", "01", "04", "03", "05", "06", "02", "04", "04", "02",
				"07", "08", "05", "mg", "02", "06", "05", "04", "05", "03"
			},
			new string[40]
			{
				"01", "03", "02", "sc", "06", "03", "01", "03", "01", "07",
				"01", "02", "01", "bo", "04", "02", "02", "04", "05", "05",
				"04", "03", "05", "bo", "01", "03", "08", "04", "07", "02",
				"04", "02", "03", "mg", "06", "01", "05", "02", "06", "04"
			}
		};
		// Within each row the entries rise with the index; "01" to "04" share 7 at index 1 and
		// differ only in the higher entries.
		payoutData.Add("01", new int[4] { 0, 7, 15, 30 });
		payoutData.Add("02", new int[4] { 0, 7, 15, 35 });
		payoutData.Add("03", new int[4] { 0, 7, 20, 40 });
		payoutData.Add("04", new int[4] { 0, 7, 20, 60 });
		payoutData.Add("05", new int[4] { 0, 15, 30, 70 });
		payoutData.Add("06", new int[4] { 0, 15, 35, 100 });
		payoutData.Add("07", new int[4] { 0, 20, 60, 140 });
		payoutData.Add("08", new int[4] { 0, 30, 70, 300 });
		// new int[4] holds four zeros, so "wi" and "mg" pay nothing from this table.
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
	/// Fixed at 25, the same value as betBaseMult.
	/// </summary>
	protected override decimal scatterPayoutMult
	{
		get
		{
			return 25m;
		}
	}
}
