/*
 * A five-reel, three-row line slot whose free spins come from collecting stars across the reels.
 * Each normal spin locks every reel that shows a star. When every reel is either locked or shows a
 * star on the current spin, five free spins start and a multiplier is drawn. On each free spin
 * SetSlotResults turns one whole reel wild, chosen by how many free spins are left. The last free
 * spin pays the multiplier on the round's free spin wins and clears the locks, which, like the
 * multiplier, are instance state kept across spins.
 */
using UnityEngine;

public class FiveStarSlotMachine : SlotMachine
{
	// the multiplier picked at the end of the free spins (ChooseABonus), by weight: 1x..5x
	private static int[] multWeights = new int[5] { 45, 30, 15, 7, 3 };

	// one star a reel: a star symbol landing on a reel locks its star, and it stays until the free spins end.
	// All five locked start five free spins; in each one the star whose turn it is (FiveStarFillBar) makes its reel wild.
	public bool[] freespinStarsLocked { get; protected set; }
	public int freespinTotalMult { get; protected set; }

	protected override void InitMachineData()
	{
		type = MachineType.FiveStar;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.4190m;
		freespinSymbolsToTrigger = 5;
		minigameSymbolsToTrigger = 3;
		freespinHitrate = 75.22m;
		freespinRTP = 0.3304m;
		minigameHitrate = 0m;
		minigameRTP = 0m;
		lineStrings = LINES_5X3;
		// Each reel strip has 100 stops, with six wilds in two runs of three and a single "bo";
		// because the wilds come in runs, one stop can show wilds on two or all three rows.
		reelsData = new string[5][]
		{
			new string[100]
			{
				"02", "10", "06", "07", "08", "07", "01", "03", "03", "06",
				"05", "02", "01", "04", "09", "06", "04", "01", "01", "06",
				"04", "02", "05", "08", "03", "04", "02", "06", "09", "03",
				"05", "02", "08", "07", "05", "04", "01", "01", "06", "03",
				"07", "05", "04", "01", "05", "02", "10", "01", "03", "05",
				"03", "06", "09", "08", "03", "01", "02", "01", "bo", "04",
				"07", "02", "04", "04", "07", "07", "05", "wi", "wi", "wi",
				"01", "06", "06", "02", "wi", "wi", "wi", "04", "03", "02",
				"04", "02", "01", "05", "02", "01", "09", "06", "01", "05",
				"03", "04", "02", "02", "10", "08", "09", "03", "03", "01"
			},
			new string[100]
			{
				"02", "05", "03", "04", "07", "06", "05", "10", "06", "05",
				"06", "01", "04", "02", "04", "08", "02", "03", "07", "03",
				"03", "10", "02", "07", "04", "02", "05", "01", "04", "wi",
				"wi", "wi", "01", "02", "04", "02", "06", "01", "08", "04",
				"09", "01", "wi", "wi", "wi", "01", "01", "04", "bo", "05",
				"03", "03", "06", "01", "02", "04", "03", "01", "09", "09",
				"05", "06", "08", "03", "03", "02", "04", "06", "03", "05",
				"05", "07", "01", "03", "03", "07", "04", "09", "02", "10",
				"02", "01", "01", "05", "09", "02", "08", "06", "01", "06",
				"08", "07", "04", "01", "07", "02", "02", "06", "01", "05"
			},
			new string[100]
			{
				"09", "03", "02", "wi", "wi", "wi", "03", "06", "01", "03",
				"04", "04", "02", "01", "wi", "wi", "wi", "06", "05", "02",
				"06", "03", "03", "05", "05", "10", "07", "02", "05", "07",
				"01", "03", "04", "04", "01", "09", "03", "02", "04", "03",
				"05", "06", "06", "07", "06", "01", "02", "08", "01", "02",
				"03", "02", "01", "09", "04", "03", "04", "05", "02", "07",
				"08", "08", "05", "06", "05", "02", "04", "02", "02", "09",
				"07", "01", "07", "01", "03", "06", "04", "03", "05", "08",
				"10", "bo", "08", "01", "01", "06", "04", "04", "09", "04",
				"10", "07", "01", "01", "02", "06", "01", "02", "01", "05"
			},
			new string[100]
			{
				"06", "03", "09", "05", "bo", "05", "02", "04", "02", "04",
				"04", "07", "08", "07", "10", "01", "07", "05", "04", "01",
				"09", "01", "07", "05", "04", "02", "05", "03", "04", "01",
				"01", "03", "03", "05", "03", "02", "wi", "wi", "wi", "01",
				"03", "03", "06", "09", "02", "04", "06", "02", "09", "06",
				"05", "08", "03", "01", "01", "06", "01", "05", "04", "09",
				"05", "01", "04", "06", "03", "02", "01", "03", "06", "03",
				"02", "02", "01", "06", "07", "06", "01", "02", "07", "06",
				"03", "10", "02", "01", "01", "10", "04", "08", "02", "wi",
				"wi", "wi", "02", "08", "05", "04", "02", "08", "07", "04"
			},
			new string[100]
			{
				"02", "05", "01", "02", "09", "04", "08", "09", "02", "01",
				"02", "06", "01", "04", "04", "02", "05", "03", "02", "09",
				"05", "04", "02", "02", "03", "01", "05", "04", "03", "02",
				"03", "02", "05", "04", "07", "02", "01", "09", "07", "06",
				"06", "09", "06", "06", "04", "07", "07", "04", "10", "01",
				"06", "08", "bo", "05", "08", "03", "05", "05", "03", "02",
				"01", "03", "04", "04", "05", "04", "wi", "wi", "wi", "06",
				"08", "05", "02", "03", "10", "08", "06", "10", "06", "01",
				"01", "04", "07", "01", "03", "01", "06", "07", "03", "wi",
				"wi", "wi", "03", "01", "03", "07", "01", "01", "02", "01"
			}
		};
		payoutData.Add("01", new int[4] { 0, 5, 9, 35 });
		payoutData.Add("02", new int[4] { 0, 5, 9, 45 });
		payoutData.Add("03", new int[4] { 0, 5, 15, 50 });
		payoutData.Add("04", new int[4] { 0, 5, 15, 70 });
		payoutData.Add("05", new int[4] { 0, 9, 20, 90 });
		payoutData.Add("06", new int[4] { 0, 9, 25, 90 });
		payoutData.Add("07", new int[4] { 0, 15, 35, 140 });
		payoutData.Add("08", new int[4] { 0, 20, 50, 180 });
		payoutData.Add("09", new int[4] { 2, 25, 90, 250 });
		payoutData.Add("10", new int[4] { 5, 35, 140, 900 });
		payoutData.Add("wi", new int[4] { 5, 45, 250, 2250 });
		// Sized from numberOfReels, so it must stay after that assignment above; a multiplier of 1
		// means SetFinalPayout adds nothing until the feature has triggered.
		freespinStarsLocked = new bool[numberOfReels];
		freespinTotalMult = 1;
	}

	// the stars turn into wilds where they land
	public override bool IsWild(string symbol)
	{
		return symbol == SYMBOL_WILD || symbol == SYMBOL_FREESPIN;
	}

	private bool StarOnReel(int reel)
	{
		// Checks every visible row of the reel, so a star in any row counts.
		for (int i = 0; i < numberOfRows; i++)
		{
			if (slotResults[reel, i] == SYMBOL_FREESPIN)
			{
				return true;
			}
		}
		return false;
	}

	protected override void SetSlotResults()
	{
		base.SetSlotResults();
		if (spinType == SpinType.FREESPIN)
		{
			// Trace: with 4 free spins reported left, all three rows of reel 4 become wild; at 3
			// it is reel 3, and so on down to reel 0 at 0. A count of 5 or more changes nothing.
			int tokenCount = GetTokenCount(SpinType.FREESPIN);
			if (tokenCount < numberOfReels)
			{
				for (int i = 0; i < numberOfRows; i++)
				{
					SetSymbol(tokenCount, i, SYMBOL_WILD);
				}
			}
		}
	}

	protected override void TallyFreespinFeature()
	{
		freespinsGained = 0;
		freespinHitCreditValue = 0m;
		freespinFeatureTriggered = false;
		if (spinType != SpinType.NORMAL)
		{
			return;
		}
		// Reads the stars on the current grid directly, so the trigger does not depend on
		// ActuateResults having locked this spin's stars first. Example: reels 0–3 locked on
		// earlier spins plus a star on reel 4 now triggers.
		for (int i = 0; i < numberOfReels; i++)
		{
			if (!freespinStarsLocked[i] && !StarOnReel(i))
			{
				return;
			}
		}
		freespinFeatureTriggered = true;
		// One free spin per reel, which is five with this layout.
		freespinsGained = numberOfReels;
	}

	protected override void ActuateResults()
	{
		if (spinType == SpinType.NORMAL)
		{
			for (int i = 0; i < numberOfReels; i++)
			{
				if (StarOnReel(i))
				{
					freespinStarsLocked[i] = true;
				}
			}
		}
		if (freespinFeatureTriggered)
		{
			// Drawn again on each trigger, so every round of free spins gets its own multiplier.
			freespinTotalMult = RandomSet.rollIndex(multWeights) + 1;
		}
		base.ActuateResults();
		// The locks are cleared only after the base step, once no free spins are left, so the next
		// normal spin starts collecting stars from none.
		if (spinType == SpinType.FREESPIN && GetTokenCount(SpinType.FREESPIN) == 0)
		{
			for (int i = 0; i < numberOfReels; i++)
			{
				freespinStarsLocked[i] = false;
			}
		}
	}

	protected override void SetFinalPayout()
	{
		base.SetFinalPayout();
		// the picked multiplier pays out on the last free spin: totalFreespinPayout * freespinTotalMult in all
		if (spinType == SpinType.FREESPIN && GetTokenCount(SpinType.FREESPIN) == 0 && freespinTotalMult > 1)
		{
			// Example: 200 won across the free spins with a 3x multiplier adds 200 × 2 = 400 on
			// top. lastWin is set again so that the shown win includes it.
			finalCreditPayout += totalFreespinPayout * (decimal)(freespinTotalMult - 1);
			lastWin = finalCreditPayout;
		}
	}
}
