/*
 * A 5x3 line slot whose base-game line wins tumble. After a winning base spin, ActuateResults
 * marks the winning cells in burstingSymbols and inserts a RESPIN token. On that respin,
 * SetSlotResults skips the base roll: it removes the burst cells, drops the survivors down, fills
 * the gaps from the reel strip above the stop, and recounts the feature symbols. symbolDropAmount
 * records how far each cell fell. During free spins, winnings are multiplied by freespinMult,
 * which grows with the free-spin symbols that land.
 */
using System;
using UnityEngine;

public class TumblerSlotMachine : SlotMachine
{
	// free spins pay with a multiplier that each bonus symbol landing in them raises (the bonus stars bar), up to 3x
	private const int maxFreespinMult = 3;

	private int freespinMult = 1;

	// how many rows each shown symbol fell to reach its place, and which symbols burst at the end of the last spin (read by Reel)
	public int[,] symbolDropAmount { get; protected set; }
	public bool[,] burstingSymbols { get; protected set; }

	protected override void InitMachineData()
	{
		type = MachineType.Tumble;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.4797m;
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 267.74m;
		freespinRTP = 0.0769m;
		minigameHitrate = 133.51m;
		minigameRTP = 0.07m;
		lineStrings = LINES_5X3;
		reelsData = new string[5][]
		{
			new string[40]
			{
				"03", "04", "02", "07", "08", "02", "05", "07", "sc", "05",
				"05", "02", "02", "06", "04", "01", "04", "02", "06", "04",
				"03", "bo", "01", "05", "06", "01", "07", "01", "02", "01",
				"01", "03", "02", "04", "mg", "01", "03", "02", "01", "03"
			},
			new string[40]
			{
				"sc", "05", "02", "07", "03", "02", "08", "wi", "02", "05",
				"02", "01", "03", "bo", "02", "01", "01", "02", "02", "01",
				"07", "01", "04", "06", "06", "01", "mg", "01", "03", "06",
				"wi", "05", "02", "04", "04", "07", "01", "03", "04", "03"
			},
			new string[40]
			{
				"03", "sc", "04", "02", "02", "04", "01", "02", "04", "wi",
				"07", "01", "05", "06", "bo", "01", "08", "02", "03", "wi",
				"06", "01", "03", "01", "02", "03", "02", "mg", "01", "02",
				"03", "07", "01", "01", "05", "07", "04", "05", "02", "06"
			},
			new string[40]
			{
				"02", "03", "06", "02", "06", "01", "03", "02", "04", "sc",
				"08", "04", "02", "05", "wi", "04", "02", "wi", "07", "07",
				"06", "03", "bo", "02", "01", "01", "07", "01", "03", "01",
				"05", "01", "01", "03", "02", "mg", "05", "04", "02", "01"
			},
			new string[40]
			{
				"01", "wi", "02", "03", "04", "02", "01", "02", "sc", "03",
				"04", "06", "05", "04", "03", "02", "01", "06", "08", "03",
				"01", "bo", "07", "06", "01", "05", "05", "07", "01", "04",
				"02", "03", "01", "02", "mg", "02", "07", "wi", "01", "02"
			}
		};
		payoutData.Add("01", new int[4] { 0, 6, 10, 60 });
		payoutData.Add("02", new int[4] { 0, 6, 15, 70 });
		payoutData.Add("03", new int[4] { 0, 10, 25, 80 });
		payoutData.Add("04", new int[4] { 0, 10, 30, 110 });
		payoutData.Add("05", new int[4] { 0, 15, 45, 170 });
		payoutData.Add("06", new int[4] { 0, 25, 70, 250 });
		payoutData.Add("07", new int[4] { 2, 30, 110, 350 });
		payoutData.Add("08", new int[4] { 6, 45, 170, 1250 });
		payoutData.Add("wi", new int[4] { 6, 60, 300, 2750 });
		payoutData.Add("sc", new int[4] { 0, 2, 10, 50 });
		payoutData.Add("bo", new int[4] { 0, 2, 5, 20 });
		payoutData.Add("mg", new int[4]);
		stairwayData = STAIRWAY;
		symbolDropAmount = new int[numberOfReels, numberOfRows];
		burstingSymbols = new bool[numberOfReels, numberOfRows];
	}

	protected override void SetSlotResults()
	{
		if (spinType != SpinType.RESPIN)
		{
			base.SetSlotResults();
			for (int i = 0; i < numberOfReels; i++)
			{
				for (int j = 0; j < numberOfRows; j++)
				{
					// On a fresh spin every cell falls the full 3 rows. Clearing the burst marks
					// keeps an old tumble from replaying.
					symbolDropAmount[i, j] = numberOfRows;
					burstingSymbols[i, j] = false;
				}
			}
			return;
		}
		// a tumble: the burst symbols leave, the ones above fall into their places and new ones fall in from the reel strip
		numRubySymbols = (numWildSymbols = (numMinigameSymbols = (numFreespinSymbols = (numScatterSymbols = 0))));
		for (int i = 0; i < numberOfReels; i++)
		{
			string[] strip = reelsData[i + currentReelData * numberOfReels];
			int burst = 0;
			for (int j = 0; j < numberOfRows; j++)
			{
				if (burstingSymbols[i, j])
				{
					burst++;
				}
			}
			// The stop moves back by the number of burst cells, so the new top cells come from the
			// strip positions just above it. Adding the length keeps the result non-negative: stop
			// 1, 2 burst, length 40 gives (1 - 2 + 40) % 40 = 39.
			stops[i] = (stops[i] - burst + strip.Length) % strip.Length;
			// row is the lowest free slot. If row 2 bursts, row 1 moves to row 2 and row 0 moves
			// to row 1, each with a drop of 1, and row 0 is left to refill.
			int row = numberOfRows - 1;
			for (int j = numberOfRows - 1; j >= 0; j--)
			{
				if (!burstingSymbols[i, j])
				{
					symbolDropAmount[i, row] = row - j;
					slotResults[i, row--] = slotResults[i, j];
				}
			}
			for (; row >= 0; row--)
			{
				string symbol = strip[(row + stops[i]) % strip.Length];
				// like a spin, a reel shows one of each feature symbol at most
				for (int j = row + 1; j < numberOfRows; j++)
				{
					if (slotResults[i, j] == symbol && !IsLineSymbol(symbol) && !IsWild(symbol))
					{
						symbol = RandomLineSymbol();
					}
				}
				slotResults[i, row] = symbol;
				// Every refilled cell falls by the number of burst cells on its reel.
				symbolDropAmount[i, row] = burst;
			}
			for (int j = 0; j < numberOfRows; j++)
			{
				string symbol = slotResults[i, j];
				if (symbol == SYMBOL_SCATTER)
				{
					numScatterSymbols++;
				}
				if (symbol == SYMBOL_FREESPIN)
				{
					numFreespinSymbols++;
				}
				if (symbol == SYMBOL_MINIGAME)
				{
					numMinigameSymbols++;
				}
				if (symbol == SYMBOL_WILD)
				{
					numWildSymbols++;
				}
				if (symbol == SYMBOL_XP)
				{
					numRubySymbols++;
				}
				slotWinningSymbols[i, j] = false;
				scatterWinningSymbols[i, j] = false;
			}
		}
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
			// With a multiplier of 2 and two free-spin symbols, it becomes min(4, 3) = 3. Winning
			// free spins outside free spins resets it to 1.
			freespinMult = Math.Min(freespinMult + numFreespinSymbols, maxFreespinMult);
		}
		else if (freespinsGained > 0)
		{
			freespinMult = 1;
		}
		base.ActuateResults();
		// a line win in the base game tumbles: its symbols burst and the next spin drops new ones in (free spins and features don't tumble)
		if ((spinType != SpinType.NORMAL && spinType != SpinType.RESPIN) || freespinsGained > 0 || minigameFeatureTriggered)
		{
			return;
		}
		bool flag = false;
		for (int i = 0; i < numberOfReels; i++)
		{
			for (int j = 0; j < numberOfRows; j++)
			{
				// The marks are cleared first so that cells from an earlier tumble are not burst
				// again.
				burstingSymbols[i, j] = false;
			}
		}
		for (int k = 0; k < numberOfLines; k++)
		{
			if (lineCreditValues[k] > 0m)
			{
				flag = true;
				for (int i = 0; i < numberOfReels; i++)
				{
					// A negative entry means this reel has no cell in the line's win. A cell
					// shared by two winning lines is simply marked twice.
					if (lineWinningSymbols[k][i] >= 0)
					{
						burstingSymbols[i, lineWinningSymbols[k][i]] = true;
					}
				}
			}
		}
		if (flag)
		{
			// The respin uses the same bet level, and its own line wins can set off a further
			// tumble.
			InsertToken(SpinType.RESPIN, spinBetLevel);
		}
	}
}
