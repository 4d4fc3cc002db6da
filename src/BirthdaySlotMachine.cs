/*
 * Slot machine with five reels, three rows and paylines, whose free spins come in three sets that
 * trade count for multiplier, each worth 20 multiplied spins (20×1, 10×2, 5×4). On the trigger
 * spin, TallyFreespinFeature grants the 10 spins of set 1, and ActuateResults sets its ×2
 * multiplier. SelectFeatureSet later swaps both for the chosen set by rebuilding the token queue,
 * and SetMultiplier applies freespinMult to winnings on free spins only.
 */
using UnityEngine;

public class BirthdaySlotMachine : SlotMachine
{
	// the feature sets offered when free spins trigger (BirthdayPartyChoiceSelection): { free spins, multiplier }
	private static int[][] featureSets = new int[3][]
	{
		new int[2] { 20, 1 },
		new int[2] { 10, 2 },
		new int[2] { 5, 4 }
	};

	// the set the free spins start with until one is chosen
	private const int defaultFeatureSet = 1;

	/// <summary>
	/// Keeps its last value between runs; it is reset to set 1's multiplier on each trigger and
	/// overwritten by SelectFeatureSet.
	/// </summary>
	private int freespinMult = 1;

	protected override void InitMachineData()
	{
		type = MachineType.BirthdayParty;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.4395m;
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 73.78m;
		freespinRTP = 0.2219m;
		minigameHitrate = 0m;
		minigameRTP = 0m;
		lineStrings = LINES_5X3;
		reelsData = new string[5][]
		{
			new string[40]
			{
				"08", "01", "03", "sc", "02", "02", "03", "05", "02", "02",
				"07", "01", "05", "04", "06", "06", "bo", "04", "01", "03",
				"05", "02", "04", "04", "01", "01", "04", "03", "01", "bo",
				"02", "07", "03", "02", "07", "05", "04", "03", "06", "01"
			},
			new string[40]
			{
				"02", "01", "sc", "01", "03", "01", "01", "05", "03", "04",
				"03", "wi", "08", "04", "01", "04", "06", "04", "02", "06",
				"07", "01", "bo", "02", "04", "06", "03", "02", "03", "01",
				"02", "02", "05", "03", "07", "05", "05", "wi", "04", "02"
			},
			new string[40]
			{
				"02", "03", "04", "04", "07", "05", "sc", "02", "03", "04",
				"02", "01", "07", "01", "02", "01", "06", "wi", "01", "bo",
				"03", "05", "06", "01", "04", "03", "05", "05", "03", "04",
				"03", "08", "bo", "01", "04", "08", "wi", "02", "02", "06"
			},
			new string[40]
			{
				"03", "07", "02", "02", "01", "05", "05", "wi", "05", "03",
				"04", "01", "07", "04", "03", "sc", "02", "02", "01", "01",
				"04", "02", "wi", "06", "05", "04", "06", "03", "03", "01",
				"03", "08", "06", "01", "04", "bo", "02", "02", "04", "01"
			},
			new string[40]
			{
				"02", "05", "03", "07", "02", "04", "05", "02", "sc", "06",
				"02", "wi", "02", "05", "01", "04", "01", "wi", "04", "06",
				"01", "bo", "03", "07", "04", "02", "01", "03", "03", "01",
				"03", "01", "03", "08", "bo", "04", "08", "04", "05", "06"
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
	}

	// replaces the free spins the trigger granted with the chosen set; an index out of range picks one at random
	public void SelectFeatureSet(int index)
	{
		if (index < 0 || index >= featureSets.Length)
		{
			// Any input outside 0 to 2, such as a negative index, gets a random set instead of an
			// error.
			index = RandomSet.singleInRange(0, featureSets.Length - 1);
		}
		// Copying and then clearing lets the queue be rebuilt in order: every token that is not a
		// free spin goes back, and all free-spin tokens, including the 10 added by the trigger,
		// are dropped.
		Token[] array = tokens.ToArray();
		tokens.Clear();
		foreach (Token token in array)
		{
			if (token.spinType != SpinType.FREESPIN)
			{
				tokens.Enqueue(token);
			}
		}
		// For example, index 2 keeps the other tokens as they were, adds 5 free spins at the
		// current bet level and sets freespinMult to 4.
		InsertToken(SpinType.FREESPIN, spinBetLevel, featureSets[index][0]);
		freespinMult = featureSets[index][1];
	}

	protected override void TallyFreespinFeature()
	{
		base.TallyFreespinFeature();
		if (freespinFeatureTriggered)
		{
			// This replaces whatever count base.TallyFreespinFeature gave, so a trigger always
			// yields set 1's 10 spins until a set is chosen.
			freespinsGained = featureSets[defaultFeatureSet][0];
		}
	}

	protected override void SetMultiplier()
	{
		base.SetMultiplier();
		if (spinType == SpinType.FREESPIN)
		{
			// With set 2 chosen, creditWinningsMult is multiplied by 4 on every free spin.
			creditWinningsMult *= freespinMult;
		}
	}

	protected override void ActuateResults()
	{
		if (freespinFeatureTriggered)
		{
			// Set before base.ActuateResults, to match the 10 spins granted in
			// TallyFreespinFeature.
			freespinMult = featureSets[defaultFeatureSet][1];
		}
		base.ActuateResults();
	}
}
