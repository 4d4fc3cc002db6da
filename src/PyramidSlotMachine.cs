/*
 * Configures the Pyramid machine's 5x3 reels of 48 stops and its line payouts, and adds a weighted
 * pick of free-game terms when free spins trigger. On the triggering spin ActuateResults draws a
 * credit prize, a spin count and a multiplier from the weighted tables. It keeps the values not
 * picked from each table in the freegameOther arrays for display. The count and prize go to the
 * base class through freespinsGained and minigameCreditValue before base.ActuateResults runs, and
 * SetMultiplier then applies the picked multiplier to each free spin's winnings.
 */
using UnityEngine;

public class PyramidSlotMachine : SlotMachine
{
	// the battle-arena picks when free spins trigger (UIBattleArena): a credit prize in total bets, the number of free spins and their multiplier
	private static int[] prizeTable = new int[6] { 2, 3, 5, 8, 10, 15 };
	/// <summary>
	/// Each weights array sums to 100 and pairs by index with the table above it, so a weight is a
	/// chance in percent: 15 total bets come up 5 times in 100, 8 free spins 35 times, a 2x
	/// multiplier 35 times.
	/// </summary>
	private static int[] prizeWeights = new int[6] { 30, 25, 20, 12, 8, 5 };
	private static int[] spinsTable = new int[4] { 5, 8, 10, 15 };
	private static int[] spinsWeights = new int[4] { 30, 35, 25, 10 };
	private static int[] multTable = new int[5] { 1, 2, 3, 4, 5 };
	private static int[] multWeights = new int[5] { 25, 35, 20, 12, 8 };

	public decimal freegamePrize { get; protected set; }
	/// <summary>
	/// The freegameOther arrays hold the values not picked; all picked and unpicked values persist
	/// until the next trigger replaces them.
	/// </summary>
	public decimal[] freegameOtherPrizes { get; protected set; }
	public int freegameSpins { get; protected set; }
	public int[] freegameOtherSpins { get; protected set; }
	public int freegameMult { get; protected set; }
	public int[] freegameOtherMults { get; protected set; }

	protected override void InitMachineData()
	{
		type = MachineType.Pyramid;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.3339m;
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 125.74m;
		freespinRTP = 0.1262m;
		minigameHitrate = 0m;
		minigameRTP = 0m;
		lineStrings = LINES_5X3;
		// Each of 05 to 08 appears once per strip as a single run, three long for 07 and 08 and
		// four long for 05 and 06; the first strip has no wilds.
		reelsData = new string[5][]
		{
			new string[48]
			{
				"01", "01", "04", "02", "04", "04", "02", "03", "03", "sc",
				"01", "01", "03", "01", "07", "07", "07", "02", "05", "05",
				"05", "05", "04", "04", "02", "bo", "04", "01", "01", "03",
				"08", "08", "08", "04", "03", "03", "06", "06", "06", "06",
				"02", "bo", "02", "01", "02", "03", "01", "02"
			},
			new string[48]
			{
				"01", "07", "07", "07", "02", "03", "01", "02", "04", "01",
				"03", "wi", "02", "01", "04", "sc", "02", "03", "04", "01",
				"05", "05", "05", "05", "03", "03", "04", "04", "03", "01",
				"03", "08", "08", "08", "04", "wi", "01", "02", "02", "bo",
				"02", "01", "04", "02", "06", "06", "06", "06"
			},
			new string[48]
			{
				"08", "08", "08", "02", "01", "sc", "03", "02", "03", "01",
				"06", "06", "06", "06", "04", "wi", "01", "02", "01", "03",
				"04", "bo", "02", "01", "03", "04", "04", "01", "03", "wi",
				"02", "01", "07", "07", "07", "02", "03", "bo", "03", "02",
				"04", "01", "05", "05", "05", "05", "04", "02"
			},
			new string[48]
			{
				"02", "02", "03", "02", "01", "07", "07", "07", "02", "04",
				"01", "04", "02", "02", "sc", "01", "03", "04", "wi", "03",
				"03", "02", "01", "01", "08", "08", "08", "01", "wi", "03",
				"05", "05", "05", "05", "04", "03", "04", "02", "bo", "01",
				"03", "04", "06", "06", "06", "06", "01", "04"
			},
			new string[48]
			{
				"01", "08", "08", "08", "01", "01", "03", "wi", "04", "02",
				"03", "02", "02", "03", "03", "sc", "02", "02", "03", "01",
				"01", "04", "02", "02", "01", "05", "05", "05", "05", "01",
				"04", "bo", "04", "04", "06", "06", "06", "06", "03", "04",
				"wi", "03", "02", "07", "07", "07", "01", "bo"
			}
		};
		payoutData.Add("01", new int[4] { 0, 9, 15, 90 });
		payoutData.Add("02", new int[4] { 0, 9, 25, 100 });
		payoutData.Add("03", new int[4] { 0, 9, 25, 130 });
		payoutData.Add("04", new int[4] { 0, 15, 35, 170 });
		payoutData.Add("05", new int[4] { 0, 15, 50, 250 });
		payoutData.Add("06", new int[4] { 0, 25, 90, 350 });
		payoutData.Add("07", new int[4] { 3, 35, 130, 500 });
		payoutData.Add("08", new int[4] { 9, 70, 250, 1750 });
		payoutData.Add("wi", new int[4] { 9, 90, 450, 4250 });
		payoutData.Add("sc", new int[4] { 0, 2, 10, 50 });
		payoutData.Add("bo", new int[4] { 0, 2, 5, 20 });
		// Sized one less than their tables because othersInRange returns every index except the
		// picked one.
		freegameOtherPrizes = new decimal[prizeTable.Length - 1];
		freegameOtherSpins = new int[spinsTable.Length - 1];
		freegameOtherMults = new int[multTable.Length - 1];
		// Starts at 1 so SetMultiplier leaves free-spin winnings unchanged until a trigger has
		// picked a value.
		freegameMult = 1;
	}

	protected override void SetMultiplier()
	{
		base.SetMultiplier();
		if (spinType == SpinType.FREESPIN)
		{
			// Example: a picked 3 triples each free spin's credit winnings on top of whatever
			// base.SetMultiplier set; other spin types are untouched.
			creditWinningsMult *= freegameMult;
		}
	}

	protected override void ActuateResults()
	{
		// Read before base.ActuateResults, so the spin's tally must already have set this flag.
		if (freespinFeatureTriggered)
		{
			freegamePrize = PickChestPrize(prizeTable, prizeWeights, freegameOtherPrizes);
			int pick = RandomSet.rollIndex(spinsWeights);
			freegameSpins = spinsTable[pick];
			// Lists the other three spin counts in random order; with pick 1 (8 spins) the result
			// is some ordering of 5, 10 and 15.
			int[] others = RandomSet.othersInRange(spinsTable.Length, pick);
			for (int i = 0; i < others.Length; i++)
			{
				freegameOtherSpins[i] = spinsTable[others[i]];
			}
			pick = RandomSet.rollIndex(multWeights);
			freegameMult = multTable[pick];
			others = RandomSet.othersInRange(multTable.Length, pick);
			for (int i = 0; i < others.Length; i++)
			{
				freegameOtherMults[i] = multTable[others[i]];
			}
			// Overwrites whatever count the tally produced, and is set before the base call so
			// that base.ActuateResults sees the picked count rather than the tallied one.
			freespinsGained = freegameSpins;
			minigameCreditValue = freegamePrize;
		}
		base.ActuateResults();
	}
}
