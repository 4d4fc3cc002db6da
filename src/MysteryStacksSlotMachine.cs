/*
 * Sets up a five-reel ways-pay machine whose strips hold stacks of mystery stops. InitMachineData
 * records where each strip has "my" and then fills those stops with "01". SetSlotResults fills
 * them again with a freshly drawn symbol before the base reads the result. RevealMystery writes
 * into reelsData itself, so the strips always show the last symbol drawn. Bets and scatter pays
 * both use a fixed multiplier of 25.
 */
using System.Collections.Generic;
using UnityEngine;

public class MysteryStacksSlotMachine : SlotMachine
{
	// the stacks of mystery symbols on the reel strips all turn into one symbol, drawn anew for each spin
	private const string SYMBOL_MYSTERY = "my";

	/// <summary>
	/// This holds one list per reel of the stop indices that held "my". It must be filled before
	/// the first reveal, because after it no "my" is left in reelsData.
	/// </summary>
	private List<int>[] mysteryStops;

	protected override void InitMachineData()
	{
		type = MachineType.MysteryStacks;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = true;
		hitrateAvg = 0.4334m;
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 72.85m;
		freespinRTP = 0.1263m;
		minigameHitrate = 0m;
		minigameRTP = 0m;
		// Three straight rows, one per row index.
		lineStrings = new int[3][]
		{
			new int[5] { 0, 0, 0, 0, 0 },
			new int[5] { 1, 1, 1, 1, 1 },
			new int[5] { 2, 2, 2, 2, 2 }
		};
		// Four strips hold "my" at three consecutive stops, while the fourth strip has it at stops
		// 0, 1 and 39.
		reelsData = new string[5][]
		{
			new string[40]
			{
				"04", "08", "05", "bo", "03", "06", "03", "05", "01", "05",
				"02", "03", "02", "04", "02", "01", "07", "01", "01", "03",
				"04", "03", "02", "bo", "04", "04", "02", "05", "01", "08",
				"03", "07", "my", "my", "my", "02", "04", "06", "06", "01"
			},
			new string[40]
			{
				"03", "01", "06", "04", "02", "01", "01", "05", "02", "05",
				"wi", "08", "04", "my", "my", "my", "04", "07", "01", "07",
				"01", "01", "06", "04", "05", "03", "08", "04", "02", "06",
				"02", "01", "03", "bo", "03", "wi", "02", "05", "02", "03"
			},
			new string[40]
			{
				"04", "bo", "02", "06", "07", "01", "08", "04", "02", "06",
				"05", "02", "02", "my", "my", "my", "01", "05", "06", "02",
				"01", "bo", "05", "03", "04", "04", "wi", "08", "07", "01",
				"03", "03", "wi", "03", "01", "05", "04", "01", "03", "02"
			},
			new string[40]
			{
				"my", "my", "01", "06", "06", "01", "03", "03", "05", "05",
				"03", "02", "08", "03", "02", "04", "02", "03", "04", "04",
				"05", "02", "01", "01", "04", "01", "05", "01", "06", "wi",
				"07", "07", "01", "02", "bo", "04", "08", "wi", "02", "my"
			},
			new string[40]
			{
				"03", "04", "08", "bo", "02", "02", "04", "07", "01", "06",
				"05", "04", "05", "05", "01", "02", "03", "04", "08", "my",
				"my", "my", "03", "bo", "06", "04", "02", "02", "01", "02",
				"04", "01", "03", "03", "01", "01", "05", "07", "06", "03"
			}
		};
		payoutData.Add("01", new int[4] { 0, 6, 10, 20 });
		payoutData.Add("02", new int[4] { 0, 6, 10, 30 });
		payoutData.Add("03", new int[4] { 0, 6, 15, 35 });
		payoutData.Add("04", new int[4] { 0, 6, 15, 45 });
		payoutData.Add("05", new int[4] { 0, 10, 20, 60 });
		payoutData.Add("06", new int[4] { 0, 10, 30, 80 });
		payoutData.Add("07", new int[4] { 0, 15, 45, 110 });
		payoutData.Add("08", new int[4] { 0, 20, 60, 200 });
		// Zero-filled, so "wi" pays nothing from this table.
		payoutData.Add("wi", new int[4]);
		payoutData.Add("bo", new int[4] { 0, 2, 5, 20 });
		mysteryStops = new List<int>[numberOfReels];
		for (int i = 0; i < numberOfReels; i++)
		{
			mysteryStops[i] = new List<int>();
			for (int j = 0; j < reelsData[i].Length; j++)
			{
				if (reelsData[i][j] == SYMBOL_MYSTERY)
				{
					mysteryStops[i].Add(j);
				}
			}
		}
		// Starts the strips on "01" so they show a real symbol before any spin.
		RevealMystery("01");
	}

	// the motion blur of the reels shows the strips as revealed (Reel.RefreshMotionBlurSymbols)
	private void RevealMystery(string symbol)
	{
		for (int i = 0; i < numberOfReels; i++)
		{
			foreach (int num in mysteryStops[i])
			{
				reelsData[i][num] = symbol;
			}
		}
	}

	protected override void SetSlotResults()
	{
		// Revealed before base.SetSlotResults so the result, and its pays, use the new symbol on
		// every stack.
		RevealMystery(RandomLineSymbol());
		base.SetSlotResults();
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
	/// Matches betBaseMult, so scatter pays scale by the same 25 as the bet.
	/// </summary>
	protected override decimal scatterPayoutMult
	{
		get
		{
			return 25m;
		}
	}
}
