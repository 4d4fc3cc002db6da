/*
 * Runs a five-reel, three-row line machine whose wilds expand. After a spin, a wild on one of the
 * middle three reels fills that reel and locks it, and the spin is tallied again; a normal spin or
 * respin then queues a respin. SetSlotResults paints locked reels wild on the next draw. The lock
 * flags, expansion flags and expansion rows are the state these overrides share, and the locks are
 * cleared once a spin ends without queuing a respin.
 */
using UnityEngine;

public class StarburstSlotMachine : SlotMachine
{
	// a wild landing on a middle reel expands over the whole reel and locks it for a respin;
	// each respin that brings a new wild respins again, and the respins end when none comes
	public bool[] reelsExpandingAndLocking { get; protected set; }
	public int[] rowToExpandFrom { get; protected set; }

	protected override void InitMachineData()
	{
		type = MachineType.Starburst;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.2793m;
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 0m;
		freespinRTP = 0.0000m;
		minigameHitrate = 0m;
		minigameRTP = 0m;
		lineStrings = new int[10][]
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
			new int[5] { 1, 0, 1, 2, 1 }
		};
		// Each strip holds 60 symbols; "wi" appears once on each of reels 2 to 4 and never on the
		// outer two, which are the same reels ActuateResults scans.
		reelsData = new string[5][]
		{
			new string[60]
			{
				"07", "04", "06", "05", "04", "06", "03", "03", "01", "04",
				"01", "04", "04", "01", "03", "01", "08", "04", "06", "04",
				"01", "03", "04", "02", "07", "04", "03", "03", "02", "02",
				"03", "02", "02", "01", "02", "01", "05", "03", "01", "07",
				"01", "02", "03", "06", "02", "08", "02", "04", "01", "05",
				"02", "05", "05", "03", "07", "06", "01", "05", "02", "05"
			},
			new string[60]
			{
				"06", "03", "04", "02", "06", "04", "02", "03", "04", "06",
				"01", "01", "03", "01", "01", "03", "02", "05", "01", "01",
				"wi", "01", "05", "03", "01", "08", "03", "02", "03", "02",
				"02", "07", "01", "05", "05", "06", "04", "08", "07", "07",
				"04", "05", "04", "01", "02", "04", "04", "05", "03", "02",
				"06", "04", "08", "02", "02", "03", "01", "02", "05", "07"
			},
			new string[60]
			{
				"04", "07", "06", "06", "wi", "03", "01", "02", "04", "01",
				"06", "01", "02", "02", "04", "01", "05", "04", "04", "05",
				"07", "02", "03", "01", "05", "07", "03", "07", "02", "03",
				"04", "08", "02", "01", "02", "01", "03", "01", "03", "05",
				"01", "01", "03", "02", "02", "01", "08", "05", "05", "08",
				"02", "03", "04", "04", "05", "03", "02", "06", "04", "06"
			},
			new string[60]
			{
				"01", "03", "01", "04", "04", "07", "01", "05", "02", "01",
				"06", "04", "03", "03", "04", "03", "06", "wi", "05", "02",
				"02", "07", "02", "01", "04", "07", "06", "04", "08", "02",
				"01", "05", "05", "01", "03", "03", "02", "05", "04", "03",
				"01", "05", "08", "06", "07", "05", "01", "04", "02", "06",
				"02", "08", "03", "02", "02", "01", "03", "04", "01", "02"
			},
			new string[60]
			{
				"05", "01", "02", "05", "02", "08", "02", "04", "04", "03",
				"01", "04", "02", "07", "02", "04", "03", "03", "08", "04",
				"07", "07", "01", "03", "03", "01", "01", "04", "02", "06",
				"05", "04", "04", "06", "03", "04", "02", "01", "07", "05",
				"03", "01", "01", "02", "04", "05", "01", "03", "02", "03",
				"03", "01", "06", "01", "06", "05", "02", "05", "02", "06"
			}
		};
		payoutData.Add("01", new int[4] { 0, 5, 9, 45 });
		payoutData.Add("02", new int[4] { 0, 5, 15, 60 });
		payoutData.Add("03", new int[4] { 0, 5, 15, 70 });
		payoutData.Add("04", new int[4] { 0, 9, 20, 90 });
		payoutData.Add("05", new int[4] { 0, 9, 30, 140 });
		payoutData.Add("06", new int[4] { 0, 15, 45, 190 });
		payoutData.Add("07", new int[4] { 2, 20, 70, 300 });
		payoutData.Add("08", new int[4] { 5, 40, 140, 950 });
		payoutData.Add("wi", new int[4] { 5, 45, 250, 2250 });
		// Sized per reel, though ActuateResults only ever sets indices 1 to numberOfReels - 2.
		reelsExpandingAndLocking = new bool[numberOfReels];
		rowToExpandFrom = new int[numberOfReels];
	}

	protected override void PrepMachine()
	{
		base.PrepMachine();
		for (int i = 0; i < numberOfReels; i++)
		{
			// Only the expansion flags are cleared; reelsLocked is left alone here, so the locks
			// survive this step.
			reelsExpandingAndLocking[i] = false;
		}
	}

	protected override void SetSlotResults()
	{
		base.SetSlotResults();
		for (int i = 0; i < numberOfReels; i++)
		{
			// A locked reel is overwritten with wilds in every row after the base draw, whatever
			// its strip gave.
			if (reelsLocked[i])
			{
				for (int j = 0; j < numberOfRows; j++)
				{
					SetSymbol(i, j, SYMBOL_WILD);
				}
			}
		}
	}

	protected override void ActuateResults()
	{
		base.ActuateResults();
		bool wildsExpanded = false;
		// With five reels this scans reels 1 to 3, so the outer reels never expand.
		for (int i = 1; i < numberOfReels - 1; i++)
		{
			for (int j = 0; j < numberOfRows; j++)
			{
				// Locked reels are skipped, so a reel that is already wild cannot trigger again; a
				// respin continues only when a new reel gets a wild.
				if (!reelsLocked[i] && slotResults[i, j] == SYMBOL_WILD)
				{
					reelsExpandingAndLocking[i] = true;
					rowToExpandFrom[i] = j;
					// The break keeps the lowest row index, so a wild in rows 1 and 2 of reel 2
					// gives rowToExpandFrom[2] = 1.
					break;
				}
			}
			if (reelsExpandingAndLocking[i])
			{
				wildsExpanded = true;
				reelsLocked[i] = true;
				for (int j = 0; j < numberOfRows; j++)
				{
					SetSymbol(i, j, SYMBOL_WILD);
				}
			}
		}
		if (wildsExpanded)
		{
			// pay the spin again with the expanded wilds
			for (int i = 0; i < numberOfReels; i++)
			{
				for (int j = 0; j < numberOfRows; j++)
				{
					// The marks from the first tally are cleared so that the second Tally starts
					// from an empty grid of winning marks.
					slotWinningSymbols[i, j] = false;
					scatterWinningSymbols[i, j] = false;
				}
			}
			Tally();
		}
		if (wildsExpanded && (spinType == SpinType.NORMAL || spinType == SpinType.RESPIN))
		{
			// Returning here keeps reelsLocked set for the respin. Only three reels can lock, and
			// each further respin needs a new one, so a chain ends after at most three respins.
			InsertToken(SpinType.RESPIN, spinBetLevel);
			return;
		}
		// Reached when nothing expanded, or in any other spin type such as a free spin, so the
		// locks do not carry into the next spin.
		for (int i = 0; i < numberOfReels; i++)
		{
			reelsLocked[i] = false;
		}
	}
}
