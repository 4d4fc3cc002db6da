/*
 * Sets up a five-reel, three-row line-pay machine on SlotMachine. InitMachineData fills in its
 * reel strips, payout table and feature rates, and points stairwayData at the steps that
 * StairwayMiniGame climbs; TallyFreespinFeature changes only what a free spin earns.
 */
using UnityEngine;

public class StackedSlotMachine : SlotMachine
{
	protected override void InitMachineData()
	{
		type = MachineType.Stacked;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.3974m;
		// The chained assignment gives both features the same trigger of three symbols.
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 97.33m;
		freespinRTP = 0.1501m;
		minigameHitrate = 291.12m;
		minigameRTP = 0.07m;
		lineStrings = LINES_5X3;
		// Each strip holds 44 symbols and exactly one "mg"; reels 2 to 5 hold runs of three "wi"
		// in a row, while the first reel holds no "wi" at all.
		reelsData = new string[5][]
		{
			new string[44]
			{
				"05", "02", "01", "06", "10", "02", "02", "04", "07", "01",
				"03", "bo", "10", "06", "07", "05", "06", "01", "05", "04",
				"04", "09", "06", "05", "09", "bo", "03", "03", "04", "03",
				"08", "06", "01", "01", "07", "05", "01", "02", "08", "04",
				"mg", "02", "03", "02"
			},
			new string[44]
			{
				"05", "03", "01", "05", "02", "bo", "03", "03", "06", "04",
				"04", "02", "02", "06", "05", "02", "07", "05", "wi", "wi",
				"wi", "01", "04", "07", "01", "01", "09", "mg", "04", "08",
				"06", "01", "06", "02", "09", "04", "03", "08", "10", "03",
				"wi", "wi", "wi", "07"
			},
			new string[44]
			{
				"07", "02", "bo", "08", "03", "09", "04", "01", "06", "06",
				"03", "wi", "wi", "wi", "06", "04", "bo", "06", "01", "01",
				"09", "02", "07", "05", "01", "04", "07", "03", "05", "05",
				"04", "mg", "08", "04", "03", "01", "02", "03", "02", "wi",
				"wi", "wi", "05", "02"
			},
			new string[44]
			{
				"03", "wi", "wi", "wi", "07", "wi", "wi", "wi", "03", "bo",
				"07", "06", "01", "01", "05", "07", "02", "09", "05", "04",
				"03", "02", "04", "04", "08", "03", "04", "01", "01", "06",
				"09", "mg", "10", "02", "01", "03", "08", "02", "05", "02",
				"05", "06", "06", "04"
			},
			new string[44]
			{
				"wi", "03", "02", "03", "04", "06", "02", "04", "06", "06",
				"03", "bo", "07", "wi", "wi", "wi", "01", "01", "08", "03",
				"05", "02", "01", "05", "09", "bo", "07", "04", "09", "04",
				"08", "01", "05", "05", "06", "07", "03", "01", "04", "02",
				"mg", "02", "wi", "wi"
			}
		};
		// The keys here must match the symbol strings used in reelsData.
		payoutData.Add("01", new int[4] { 0, 4, 8, 35 });
		payoutData.Add("02", new int[4] { 0, 4, 8, 40 });
		payoutData.Add("03", new int[4] { 0, 4, 10, 50 });
		payoutData.Add("04", new int[4] { 0, 4, 10, 60 });
		payoutData.Add("05", new int[4] { 0, 8, 15, 80 });
		payoutData.Add("06", new int[4] { 0, 8, 20, 80 });
		payoutData.Add("07", new int[4] { 0, 10, 35, 120 });
		payoutData.Add("08", new int[4] { 0, 15, 50, 170 });
		payoutData.Add("09", new int[4] { 2, 20, 80, 250 });
		payoutData.Add("10", new int[4] { 4, 35, 120, 850 });
		payoutData.Add("wi", new int[4] { 4, 40, 200, 2000 });
		payoutData.Add("bo", new int[4] { 0, 2, 5, 20 });
		// new int[4] is four zeros, so by this table a line of "mg" pays nothing.
		payoutData.Add("mg", new int[4]);
		// The stairway mini-game reads its steps and their values from this field of the machine.
		stairwayData = STAIRWAY;
	}

	protected override void TallyFreespinFeature()
	{
		base.TallyFreespinFeature();
		// in free spins each bonus symbol adds one more free spin (shown flying to the spins-left label)
		if (spinType == SpinType.FREESPIN)
		{
			// Assigning rather than adding replaces whatever the base tally put in
			// freespinsGained, and only in free spins; every other spin type keeps the base value.
			freespinsGained = numFreespinSymbols;
		}
	}
}
