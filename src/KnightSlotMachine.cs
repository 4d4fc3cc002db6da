/*
 * Sets up the knight machine, whose free spins add a battle-arena pick. InitMachineData fills ten
 * 40-stop strips and the payouts. When free spins trigger, ActuateResults draws a credit prize and
 * a colosseum multiplier before the base handles the result, and keeps the undrawn values for
 * display. During free spins PrepMachine switches to the second reel set and SetMultiplier scales
 * the winnings by the drawn multiplier, which holds until the next trigger.
 */
using UnityEngine;

public class KnightSlotMachine : SlotMachine
{
	// the battle-arena picks when free spins trigger (UIBattleArena): a credit prize in total bets, then the colosseum multiplier of the free spins
	private static int[] prizeTable = new int[5] { 2, 3, 5, 8, 10 };
	/// <summary>
	/// The weights total 100 and line up with prizeTable by index: 2 and 3 are each drawn 30% of
	/// the time, and 10 only 8%.
	/// </summary>
	private static int[] prizeWeights = new int[5] { 30, 30, 20, 12, 8 };
	private static int[] multTable = new int[5] { 1, 2, 3, 4, 5 };
	/// <summary>
	/// Multipliers 1 and 2 are each drawn 35% of the time, and 5 only 5%.
	/// </summary>
	private static int[] multWeights = new int[5] { 35, 35, 15, 10, 5 };

	public decimal freegamePrize { get; protected set; }
	public decimal[] freegameOtherPrizes { get; protected set; }
	public int colosseumMult { get; protected set; }
	public int[] colosseumOtherMults { get; protected set; }

	protected override void InitMachineData()
	{
		type = MachineType.Knight;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.4237m;
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 74.38m;
		freespinRTP = 0.2537m;
		minigameHitrate = 0m;
		minigameRTP = 0m;
		lineStrings = LINES_5X3;
		// The first five strips are for base spins. The last five carry no "bo" and hold "wi" only
		// in runs of three, with none on the sixth strip. All ten strips have exactly one "sc".
		reelsData = new string[10][]
		{
			new string[40]
			{
				"02", "03", "04", "04", "03", "05", "02", "sc", "01", "03",
				"06", "02", "05", "07", "01", "03", "02", "04", "04", "01",
				"bo", "05", "05", "07", "01", "02", "01", "01", "07", "06",
				"02", "02", "08", "bo", "01", "04", "06", "03", "04", "03"
			},
			new string[40]
			{
				"04", "01", "05", "02", "02", "01", "06", "sc", "01", "08",
				"04", "02", "05", "01", "01", "02", "02", "04", "03", "02",
				"07", "01", "03", "05", "04", "06", "05", "bo", "04", "03",
				"06", "03", "wi", "07", "03", "wi", "02", "04", "01", "03"
			},
			new string[40]
			{
				"04", "04", "03", "05", "sc", "06", "07", "04", "02", "02",
				"06", "01", "07", "01", "04", "03", "05", "bo", "08", "02",
				"04", "06", "03", "wi", "03", "01", "01", "04", "03", "02",
				"bo", "01", "wi", "08", "03", "05", "02", "02", "01", "05"
			},
			new string[40]
			{
				"02", "03", "01", "06", "02", "02", "08", "01", "04", "05",
				"02", "06", "04", "wi", "04", "02", "04", "02", "01", "sc",
				"01", "05", "03", "03", "02", "06", "04", "04", "03", "wi",
				"07", "01", "05", "01", "03", "03", "01", "05", "07", "bo"
			},
			new string[40]
			{
				"04", "01", "sc", "03", "03", "01", "02", "01", "02", "05",
				"04", "06", "02", "01", "07", "bo", "04", "02", "06", "wi",
				"04", "01", "08", "03", "03", "01", "05", "05", "bo", "02",
				"03", "04", "04", "02", "08", "wi", "03", "05", "07", "06"
			},
			new string[40]
			{
				"02", "04", "03", "03", "02", "08", "02", "04", "01", "08",
				"01", "01", "03", "02", "06", "05", "05", "02", "07", "05",
				"03", "04", "06", "07", "06", "04", "04", "03", "01", "07",
				"sc", "01", "02", "05", "01", "03", "01", "04", "02", "06"
			},
			new string[40]
			{
				"04", "04", "05", "06", "03", "01", "01", "02", "01", "02",
				"05", "01", "06", "02", "03", "wi", "wi", "wi", "04", "07",
				"05", "07", "01", "02", "03", "04", "02", "03", "01", "08",
				"03", "04", "sc", "06", "02", "05", "04", "03", "02", "01"
			},
			new string[40]
			{
				"02", "sc", "01", "04", "wi", "wi", "wi", "04", "07", "03",
				"01", "06", "02", "05", "05", "03", "01", "05", "02", "08",
				"06", "06", "04", "05", "04", "01", "03", "07", "03", "04",
				"02", "01", "04", "01", "03", "02", "03", "02", "01", "02"
			},
			new string[40]
			{
				"02", "wi", "wi", "wi", "01", "05", "06", "06", "01", "02",
				"01", "02", "03", "03", "01", "07", "02", "02", "04", "03",
				"01", "07", "04", "04", "01", "03", "06", "03", "04", "04",
				"sc", "03", "04", "08", "02", "05", "01", "05", "02", "05"
			},
			new string[40]
			{
				"02", "05", "08", "03", "05", "06", "02", "04", "02", "07",
				"02", "05", "06", "05", "01", "07", "03", "03", "01", "02",
				"01", "wi", "wi", "wi", "06", "03", "03", "04", "02", "04",
				"01", "04", "sc", "04", "03", "04", "01", "02", "01", "01"
			}
		};
		payoutData.Add("01", new int[4] { 0, 7, 15, 70 });
		payoutData.Add("02", new int[4] { 0, 7, 20, 80 });
		payoutData.Add("03", new int[4] { 0, 7, 20, 100 });
		payoutData.Add("04", new int[4] { 0, 15, 30, 140 });
		payoutData.Add("05", new int[4] { 0, 15, 40, 200 });
		payoutData.Add("06", new int[4] { 0, 20, 70, 300 });
		payoutData.Add("07", new int[4] { 3, 30, 100, 400 });
		payoutData.Add("08", new int[4] { 7, 60, 200, 1500 });
		payoutData.Add("wi", new int[4] { 7, 70, 350, 3500 });
		payoutData.Add("sc", new int[4] { 0, 2, 10, 50 });
		payoutData.Add("bo", new int[4] { 0, 2, 5, 20 });
		// Each array has one slot fewer than its table, four in all, one for each value not drawn.
		freegameOtherPrizes = new decimal[prizeTable.Length - 1];
		colosseumOtherMults = new int[multTable.Length - 1];
		// Starts as a neutral multiplier, so free-spin winnings are unscaled until a trigger draws
		// a value.
		colosseumMult = 1;
	}

	// the free spins play on the second set of reels, with stacked wilds
	protected override void PrepMachine()
	{
		base.PrepMachine();
		if (spinType == SpinType.FREESPIN)
		{
			// Set after base.PrepMachine so that for free spins reel set 1 is the one that stays.
			currentReelData = 1;
		}
	}

	protected override void SetMultiplier()
	{
		base.SetMultiplier();
		if (spinType == SpinType.FREESPIN)
		{
			// Applied after the base sets creditWinningsMult: a base value of 1 and a
			// colosseumMult of 3 give 3.
			creditWinningsMult *= colosseumMult;
		}
	}

	protected override void ActuateResults()
	{
		if (freespinFeatureTriggered)
		{
			// The prize and the multiplier are drawn only on the spin that triggers free spins, so
			// both hold for the free spins that follow.
			freegamePrize = PickChestPrize(prizeTable, prizeWeights, freegameOtherPrizes);
			int pick = RandomSet.rollIndex(multWeights);
			colosseumMult = multTable[pick];
			// Each index othersInRange returns becomes its multiplier, which is stored as one of
			// the choices not taken.
			int[] others = RandomSet.othersInRange(multTable.Length, pick);
			for (int i = 0; i < others.Length; i++)
			{
				colosseumOtherMults[i] = multTable[others[i]];
			}
			// Set before base.ActuateResults so the base sees the prize already in place.
			minigameCreditValue = freegamePrize;
		}
		base.ActuateResults();
	}
}
