/*
 * Slot machine with five reels, three rows and paylines, with a golden-egg prize pick and a
 * climbing free-spin multiplier. On normal spins and free spins, three or more SYMBOL_SPECIAL
 * anywhere on the grid mark those cells as winning, pick a weighted prize into bonusPrize and
 * minigameCreditValue, and set bonusPrizeTriggered, which PrepMachine clears on every spin. During
 * free spins, each winning spin raises freespinMult by one up to 5, and SetMultiplier applies it;
 * a non-free spin that grants free spins puts it back to 1.
 */
using System;
using UnityEngine;

public class ChickenSlotMachine : SlotMachine
{
	// golden eggs: this many anywhere start the bonus prize pick (UIBattleArena), a credit prize in total bets
	private const int eggsToTrigger = 3;
	private static int[] prizeTable = new int[5] { 3, 5, 8, 10, 20 };
	/// <summary>
	/// Paired by index with prizeTable, and adding up to 100: the 3-bet prize has weight 35 and the
	/// 20-bet prize has weight 5.
	/// </summary>
	private static int[] prizeWeights = new int[5] { 35, 30, 20, 10, 5 };

	// free spins pay with a multiplier that each winning free spin raises, up to maxFreespinMult
	private const int maxFreespinMult = 5;

	/// <summary>
	/// Starts at 1, and only a non-free spin that gains free spins puts it back to 1.
	/// </summary>
	private int freespinMult = 1;

	public decimal bonusPrize { get; protected set; }
	public decimal[] bonusOtherPrizes { get; protected set; }
	public bool bonusPrizeTriggered { get; protected set; }

	protected override void InitMachineData()
	{
		type = MachineType.Chicken;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.4232m;
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 74.45m;
		freespinRTP = 0.2928m;
		minigameHitrate = 0m;
		minigameRTP = 0m;
		lineStrings = LINES_5X3;
		reelsData = new string[5][]
		{
			new string[40]
			{
				"06", "03", "07", "01", "02", "02", "06", "04", "sp", "03",
				"08", "05", "03", "01", "01", "02", "04", "02", "01", "02",
				"01", "bo", "04", "07", "01", "04", "03", "04", "07", "06",
				"02", "03", "02", "04", "bo", "01", "05", "05", "03", "05"
			},
			new string[40]
			{
				"07", "01", "02", "01", "04", "08", "07", "03", "06", "04",
				"sp", "05", "02", "04", "02", "03", "04", "03", "01", "05",
				"05", "01", "03", "wi", "06", "02", "01", "01", "03", "03",
				"bo", "01", "wi", "05", "02", "04", "04", "02", "02", "06"
			},
			new string[40]
			{
				"03", "06", "08", "06", "01", "07", "sp", "01", "04", "wi",
				"04", "02", "06", "04", "02", "07", "03", "03", "04", "bo",
				"03", "01", "04", "02", "02", "03", "wi", "02", "01", "03",
				"05", "05", "bo", "05", "05", "08", "04", "01", "02", "01"
			},
			new string[40]
			{
				"01", "06", "02", "05", "01", "06", "02", "03", "04", "01",
				"04", "01", "03", "06", "05", "sp", "03", "01", "02", "01",
				"04", "04", "wi", "03", "05", "02", "03", "02", "02", "05",
				"wi", "07", "08", "01", "04", "bo", "04", "02", "03", "07"
			},
			new string[40]
			{
				"04", "06", "05", "04", "05", "05", "08", "sp", "05", "01",
				"01", "02", "wi", "02", "04", "03", "02", "04", "01", "04",
				"bo", "08", "03", "02", "01", "01", "03", "03", "04", "06",
				"03", "07", "03", "bo", "06", "wi", "02", "07", "01", "02"
			}
		};
		payoutData.Add("01", new int[4] { 0, 7, 15, 70 });
		payoutData.Add("02", new int[4] { 0, 7, 20, 80 });
		payoutData.Add("03", new int[4] { 0, 7, 20, 100 });
		payoutData.Add("04", new int[4] { 0, 15, 25, 140 });
		payoutData.Add("05", new int[4] { 0, 15, 40, 200 });
		payoutData.Add("06", new int[4] { 0, 20, 70, 250 });
		payoutData.Add("07", new int[4] { 3, 25, 100, 400 });
		payoutData.Add("08", new int[4] { 7, 50, 200, 1250 });
		payoutData.Add("wi", new int[4] { 7, 70, 350, 3500 });
		payoutData.Add("bo", new int[4] { 0, 2, 5, 20 });
		// Has one slot fewer than prizeTable, four entries, and is handed to PickChestPrize with
		// each pick.
		bonusOtherPrizes = new decimal[prizeTable.Length - 1];
	}

	protected override void PrepMachine()
	{
		base.PrepMachine();
		// Cleared before every spin, so a trigger is reported only for the spin that had it.
		bonusPrizeTriggered = false;
	}

	protected override void SetMultiplier()
	{
		base.SetMultiplier();
		if (spinType == SpinType.FREESPIN)
		{
			creditWinningsMult *= freespinMult;
		}
	}

	protected override void ActuateResults()
	{
		if (spinType == SpinType.FREESPIN)
		{
			// Reads this spin's scatter and line credits before base.ActuateResults, and a win on
			// the scatter or on any line counts. Starting from 1, the sequence win, win, loss, win
			// gives 2, 3, 3, 4, and from then on it can rise only to 5.
			bool won = scatterCreditValue > 0m;
			for (int i = 0; i < numberOfLines; i++)
			{
				won |= lineCreditValues[i] > 0m;
			}
			if (won)
			{
				freespinMult = Math.Min(freespinMult + 1, maxFreespinMult);
			}
		}
		else if (freespinsGained > 0)
		{
			// Reached on a non-free spin that gains free spins, so each new run starts at ×1.
			freespinMult = 1;
		}
		base.ActuateResults();
		// Eggs are not counted on respins or other spin types.
		if (spinType != SpinType.NORMAL && spinType != SpinType.FREESPIN)
		{
			return;
		}
		int eggCount = 0;
		for (int i = 0; i < numberOfReels; i++)
		{
			for (int j = 0; j < numberOfRows; j++)
			{
				if (slotResults[i, j] == SYMBOL_SPECIAL)
				{
					eggCount++;
				}
			}
		}
		// With fewer than 3 eggs there is no pick, and the egg cells are left unmarked.
		if (eggCount < eggsToTrigger)
		{
			return;
		}
		for (int i = 0; i < numberOfReels; i++)
		{
			for (int j = 0; j < numberOfRows; j++)
			{
				if (slotResults[i, j] == SYMBOL_SPECIAL)
				{
					slotWinningSymbols[i, j] = (scatterWinningSymbols[i, j] = true);
				}
			}
		}
		// For example, with 4 eggs all four cells are marked, and a picked 8 goes into both
		// bonusPrize and minigameCreditValue.
		bonusPrize = PickChestPrize(prizeTable, prizeWeights, bonusOtherPrizes);
		bonusPrizeTriggered = true;
		minigameCreditValue = bonusPrize;
	}
}
