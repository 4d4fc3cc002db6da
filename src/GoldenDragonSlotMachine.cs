/*
 * Sets up the golden-dragon machine and replaces the base mini-game with a dragon prize.
 * InitMachineData fills the layout, strips and payouts. TallyMinigameFeature clears the feature
 * values and calls CheckForMinigame, which pays a weighted prize only when the mini-game symbol
 * shows on both the first and the last reel. The rows it finds stay in the featurePrize properties
 * for display, and AddMinigameScatter forces that pair onto a result.
 */
using UnityEngine;

public class GoldenDragonSlotMachine : SlotMachine
{
	// a dragon symbol on the first reel and one on the last pay a prize in total bets instead of a mini-game;
	// each shows half of it (ReelsManager)
	private static int[] prizeTable = new int[6] { 2, 3, 5, 10, 25, 50 };
	/// <summary>
	/// The weights total 100 and line up with prizeTable by index, so 2 is drawn 35% of the time
	/// and 50 only 2%.
	/// </summary>
	private static int[] prizeWeights = new int[6] { 35, 30, 18, 10, 5, 2 };

	/// <summary>
	/// Set only when a prize is found, so without one they keep the rows of the last prize.
	/// </summary>
	public int featurePrizeRowFirstReel { get; protected set; }
	public int featurePrizeRowLastReel { get; protected set; }

	protected override void InitMachineData()
	{
		type = MachineType.GoldenDragon;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.4360m;
		freespinSymbolsToTrigger = 3;
		minigameSymbolsToTrigger = 2;
		freespinHitrate = 74.95m;
		freespinRTP = 0.1183m;
		minigameHitrate = 0m;
		minigameRTP = 0m;
		lineStrings = LINES_5X3;
		reelsData = new string[5][]
		{
			new string[40]
			{
				"02", "07", "01", "04", "03", "06", "02", "06", "04", "04",
				"08", "bo", "01", "02", "05", "05", "01", "03", "01", "01",
				"07", "03", "04", "02", "bo", "02", "01", "06", "02", "02",
				"04", "01", "07", "05", "04", "03", "05", "mg", "03", "03"
			},
			new string[40]
			{
				"01", "04", "04", "03", "04", "wi", "01", "02", "01", "05",
				"06", "04", "05", "05", "03", "bo", "02", "01", "07", "05",
				"02", "07", "03", "07", "06", "02", "01", "wi", "01", "01",
				"03", "03", "02", "06", "08", "02", "03", "04", "02", "04"
			},
			new string[40]
			{
				"03", "04", "04", "bo", "03", "05", "05", "02", "01", "07",
				"02", "04", "02", "08", "01", "wi", "02", "02", "wi", "02",
				"01", "03", "03", "bo", "04", "02", "01", "01", "04", "07",
				"05", "06", "05", "04", "06", "03", "06", "01", "01", "03"
			},
			new string[40]
			{
				"03", "03", "02", "01", "06", "01", "05", "06", "01", "01",
				"07", "03", "wi", "07", "04", "02", "04", "03", "02", "07",
				"02", "bo", "03", "05", "05", "04", "02", "05", "wi", "04",
				"08", "02", "01", "03", "01", "02", "01", "06", "04", "04"
			},
			new string[40]
			{
				"02", "bo", "05", "01", "04", "06", "04", "05", "04", "01",
				"01", "03", "wi", "08", "bo", "07", "04", "03", "04", "07",
				"02", "03", "05", "01", "02", "03", "02", "mg", "02", "wi",
				"01", "08", "03", "04", "06", "06", "05", "02", "03", "01"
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
		// There is no payout row for "mg", and no strip carries "sc"; "mg" sits only on the first
		// strip and the last.
		payoutData.Add("bo", new int[4] { 0, 2, 5, 20 });
	}

	protected override void TallyMinigameFeature()
	{
		// Cleared before the check so a spin without the pair carries no earlier prize.
		minigameCreditValue = (minigameHitCreditValue = 0m);
		// The flag stays false even when a prize is found, and the prize travels in
		// minigameCreditValue alone.
		minigameFeatureTriggered = false;
		CheckForMinigame();
	}

	private void CheckForMinigame()
	{
		int firstReelRow = -1;
		int lastReelRow = -1;
		// If the symbol shows in several rows of an end reel, the last row scanned wins: rows 0
		// and 2 give row 2.
		for (int i = 0; i < numberOfRows; i++)
		{
			if (slotResults[0, i] == SYMBOL_MINIGAME)
			{
				firstReelRow = i;
			}
			if (slotResults[numberOfReels - 1, i] == SYMBOL_MINIGAME)
			{
				lastReelRow = i;
			}
		}
		// Both end reels must show the symbol, and one alone pays nothing.
		if (firstReelRow < 0 || lastReelRow < 0)
		{
			return;
		}
		featurePrizeRowFirstReel = firstReelRow;
		featurePrizeRowLastReel = lastReelRow;
		// Example: a draw of index 3 gives 10 × spinBetLevel × scatterPayoutMult.
		minigameCreditValue = (decimal)prizeTable[RandomSet.rollIndex(prizeWeights)] * spinBetLevel * scatterPayoutMult;
		slotWinningSymbols[0, firstReelRow] = (slotWinningSymbols[numberOfReels - 1, lastReelRow] = true);
	}

	public override void AddMinigameScatter()
	{
		// Puts the symbol at a random row on the first and last reels, the two places
		// CheckForMinigame scans.
		SetSymbol(0, RandomSet.singleInRange(0, numberOfRows - 1), SYMBOL_MINIGAME);
		SetSymbol(numberOfReels - 1, RandomSet.singleInRange(0, numberOfRows - 1), SYMBOL_MINIGAME);
	}
}
