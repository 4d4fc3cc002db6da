/*
 * Slot machine with five reels, three rows and paylines, whose free spins carry two extra prizes.
 * When free spins trigger, a weighted pick from prizeTable sets freegamePrize, which is also
 * placed in minigameCreditValue, and the treasure tally is cleared. Free spins then run with reel
 * data 1, and every SYMBOL_SPECIAL landing in them is counted and marked as winning. When no
 * free-spin token is left, the tally times treasureValue times one total bet becomes
 * finalFreespinExtraBonus and replaces minigameCreditValue.
 */
using UnityEngine;

public class AtlantisSlotMachine : SlotMachine
{
	// the battle-arena pick when free spins trigger (UIBattleArena): a credit prize in total bets
	private static int[] prizeTable = new int[5] { 2, 3, 5, 8, 10 };
	/// <summary>
	/// Paired by index with prizeTable, and adding up to 100: the 2- and 3-bet prizes have weight
	/// 30 each, and the 10-bet prize has weight 8.
	/// </summary>
	private static int[] prizeWeights = new int[5] { 30, 30, 20, 12, 8 };

	// each treasure symbol found in the free spins (on their own reels) pays this many total bets at their end
	private const int treasureValue = 1;

	/// <summary>
	/// Set only on the spin that triggers free spins, and copied to minigameCreditValue there.
	/// </summary>
	public decimal freegamePrize { get; protected set; }
	public decimal[] freegameOtherPrizes { get; protected set; }
	/// <summary>
	/// Accumulates over all the free spins of a run and goes back to zero on each trigger.
	/// </summary>
	public int totalFreespinBonusSymbols { get; protected set; }
	/// <summary>
	/// Zeroed on the trigger and set only when the last free spin has been played.
	/// </summary>
	public decimal finalFreespinExtraBonus { get; protected set; }

	protected override void InitMachineData()
	{
		type = MachineType.AtlantisCity;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.4553m;
		// Both trigger counts are set to 3 in one chained assignment.
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 74.16m;
		freespinRTP = 0.1824m;
		minigameHitrate = 0m;
		minigameRTP = 0m;
		lineStrings = LINES_5X3;
		// Ten strips of 40 stops each, which is twice numberOfReels.
		reelsData = new string[10][]
		{
			new string[40]
			{
				"02", "03", "06", "01", "sc", "02", "01", "02", "07", "04",
				"03", "01", "04", "02", "01", "05", "02", "bo", "02", "04",
				"01", "01", "05", "07", "05", "06", "03", "08", "03", "06",
				"bo", "04", "05", "07", "03", "01", "03", "04", "02", "04"
			},
			new string[40]
			{
				"04", "04", "06", "01", "01", "07", "02", "06", "03", "02",
				"01", "06", "03", "01", "05", "07", "sc", "04", "02", "03",
				"05", "wi", "01", "04", "03", "05", "02", "03", "03", "wi",
				"04", "02", "01", "02", "04", "01", "bo", "08", "05", "02"
			},
			new string[40]
			{
				"04", "03", "sc", "02", "04", "04", "07", "05", "01", "04",
				"01", "04", "05", "06", "02", "bo", "03", "08", "wi", "07",
				"01", "05", "06", "01", "03", "02", "02", "01", "bo", "04",
				"03", "wi", "03", "01", "06", "05", "08", "03", "02", "02"
			},
			new string[40]
			{
				"06", "03", "06", "01", "04", "wi", "07", "05", "04", "04",
				"02", "04", "01", "05", "06", "sc", "03", "03", "01", "01",
				"02", "01", "08", "01", "04", "05", "01", "03", "02", "wi",
				"03", "02", "05", "02", "07", "bo", "02", "04", "02", "03"
			},
			new string[40]
			{
				"05", "06", "wi", "02", "01", "07", "04", "03", "07", "05",
				"05", "sc", "08", "04", "03", "02", "05", "01", "wi", "03",
				"02", "02", "03", "01", "bo", "02", "01", "02", "08", "01",
				"04", "03", "04", "04", "01", "06", "04", "bo", "03", "06"
			},
			new string[40]
			{
				"07", "sp", "01", "02", "01", "03", "03", "02", "04", "01",
				"06", "08", "02", "03", "sp", "05", "01", "07", "05", "02",
				"04", "06", "04", "04", "05", "07", "06", "sc", "05", "02",
				"04", "01", "01", "03", "03", "04", "02", "02", "03", "01"
			},
			new string[40]
			{
				"02", "04", "03", "01", "06", "03", "03", "02", "05", "04",
				"sp", "04", "04", "03", "06", "06", "08", "03", "05", "07",
				"wi", "05", "07", "sp", "01", "02", "01", "04", "wi", "03",
				"08", "02", "01", "02", "01", "01", "sc", "04", "05", "02"
			},
			new string[40]
			{
				"sp", "04", "01", "02", "01", "01", "05", "08", "wi", "03",
				"05", "04", "04", "sp", "03", "03", "02", "02", "01", "07",
				"wi", "02", "01", "05", "03", "04", "sc", "03", "04", "02",
				"02", "06", "01", "03", "04", "06", "05", "07", "06", "08"
			},
			new string[40]
			{
				"03", "06", "02", "01", "06", "04", "wi", "08", "sp", "03",
				"wi", "03", "01", "02", "01", "06", "01", "07", "05", "03",
				"02", "sp", "08", "05", "07", "03", "04", "04", "05", "02",
				"04", "03", "05", "04", "sc", "01", "02", "02", "01", "04"
			},
			new string[40]
			{
				"05", "01", "04", "06", "01", "wi", "01", "03", "02", "04",
				"sp", "02", "03", "02", "04", "07", "05", "02", "04", "07",
				"02", "06", "03", "sp", "01", "01", "04", "05", "08", "08",
				"03", "wi", "04", "06", "05", "02", "sc", "01", "03", "03"
			}
		};
		// Each symbol has four payouts, and none of them decreases from left to right; only 07, 08
		// and wi have a non-zero first entry.
		payoutData.Add("01", new int[4] { 0, 8, 15, 80 });
		payoutData.Add("02", new int[4] { 0, 8, 25, 90 });
		payoutData.Add("03", new int[4] { 0, 8, 25, 110 });
		payoutData.Add("04", new int[4] { 0, 15, 30, 150 });
		payoutData.Add("05", new int[4] { 0, 15, 45, 250 });
		payoutData.Add("06", new int[4] { 0, 25, 80, 300 });
		payoutData.Add("07", new int[4] { 3, 30, 110, 450 });
		payoutData.Add("08", new int[4] { 8, 60, 250, 1500 });
		payoutData.Add("wi", new int[4] { 8, 80, 400, 3750 });
		payoutData.Add("sc", new int[4] { 0, 2, 10, 50 });
		payoutData.Add("bo", new int[4] { 0, 2, 5, 20 });
		// Has one slot fewer than the prize table, four entries, and is handed to PickChestPrize
		// with each pick.
		freegameOtherPrizes = new decimal[prizeTable.Length - 1];
	}

	protected override void PrepMachine()
	{
		base.PrepMachine();
		if (spinType == SpinType.FREESPIN)
		{
			// Free spins switch to reel data 1, while every other spin type keeps what
			// base.PrepMachine chose.
			currentReelData = 1;
		}
	}

	protected override void ActuateResults()
	{
		if (freespinFeatureTriggered)
		{
			// The pick and the resets come before base.ActuateResults, so the new run's tally
			// starts at zero before any free spin adds to it.
			freegamePrize = PickChestPrize(prizeTable, prizeWeights, freegameOtherPrizes);
			minigameCreditValue = freegamePrize;
			totalFreespinBonusSymbols = 0;
			finalFreespinExtraBonus = 0m;
		}
		base.ActuateResults();
		// Treasure counting and the closing bonus happen only on free spins.
		if (spinType != SpinType.FREESPIN)
		{
			return;
		}
		for (int i = 0; i < numberOfReels; i++)
		{
			for (int j = 0; j < numberOfRows; j++)
			{
				if (slotResults[i, j] == SYMBOL_SPECIAL)
				{
					totalFreespinBonusSymbols++;
					// Marking the cell in both grids makes it show as winning, although it pays
					// only at the end of the run.
					slotWinningSymbols[i, j] = (scatterWinningSymbols[i, j] = true);
				}
			}
		}
		// the treasure found pays with the last free spin (AtlantisCityResults shows it)
		if (GetTokenCount(SpinType.FREESPIN) == 0)
		{
			// A token count of 0 means this was the last free spin. For example, 6 treasures with
			// spinBetLevel 2 and scatterPayoutMult 25 (a total bet of 50) give 6 × 1 × 2 × 25 =
			// 300.
			finalFreespinExtraBonus = (decimal)(totalFreespinBonusSymbols * treasureValue) * spinBetLevel * scatterPayoutMult;
			minigameCreditValue = finalFreespinExtraBonus;
		}
	}
}
