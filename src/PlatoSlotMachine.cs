/*
 * Configures the Plato machine's 5x3 reels of 40 stops and its line payouts, and adds a hot
 * re-spin feature on top of SlotMachine's spin cycle. After the base class settles a spin,
 * ActuateResults counts hot symbols and queues respins through InsertToken. During respins it
 * records each hot cell in symbolsLocked and lockedResults, and SetSlotResults writes those stored
 * symbols back over the newly drawn grid so locked cells keep their symbol. TallyFreespinFeature
 * keeps respins from starting free spins, and the locks are dropped once NextToken no longer
 * reports a respin.
 */
using UnityEngine;

public class PlatoSlotMachine : SlotMachine
{
	// hot re-spin mode: a base spin showing this many hot symbols (wilds and the top symbol) locks them and grants respins;
	// hot symbols landing in the respins lock too, and the locks go when the respins end (FreeSpinLockedSymbolsIndicator)
	private const string hotSymbol = "08";
	private const int hotSymbolsToTrigger = 3;
	private const int respinsGranted = 3;

	/// <summary>
	/// Symbol shown by each locked cell, indexed [reel, row]; only cells flagged in symbolsLocked
	/// are read, so entries left in unlocked cells are ignored.
	/// </summary>
	private string[,] lockedResults;

	protected override void InitMachineData()
	{
		type = MachineType.Plato;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.4132m;
		// Sets both triggers to 3; the minigame hitrate and RTP are zero, and no strip carries an
		// "mg" symbol.
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 73.70m;
		freespinRTP = 0.0849m;
		minigameHitrate = 0m;
		minigameRTP = 0m;
		lineStrings = LINES_5X3;
		reelsData = new string[5][]
		{
			new string[40]
			{
				"02", "04", "sc", "03", "06", "01", "04", "05", "01", "06",
				"02", "03", "02", "03", "03", "bo", "02", "04", "04", "02",
				"07", "03", "02", "01", "02", "05", "04", "07", "bo", "06",
				"01", "08", "05", "01", "05", "07", "03", "01", "04", "01"
			},
			new string[40]
			{
				"01", "01", "04", "03", "05", "06", "01", "04", "05", "06",
				"03", "03", "wi", "02", "08", "07", "02", "05", "sc", "04",
				"01", "04", "02", "01", "03", "02", "01", "04", "07", "03",
				"02", "02", "03", "02", "06", "01", "05", "04", "bo", "07"
			},
			new string[40]
			{
				"05", "07", "sc", "02", "05", "01", "03", "04", "01", "04",
				"02", "01", "07", "01", "08", "bo", "05", "01", "04", "02",
				"03", "02", "01", "06", "06", "03", "03", "04", "bo", "01",
				"05", "06", "02", "03", "03", "04", "02", "02", "04", "wi"
			},
			new string[40]
			{
				"04", "06", "04", "03", "wi", "01", "07", "02", "03", "07",
				"03", "02", "05", "02", "sc", "02", "04", "04", "02", "01",
				"02", "03", "03", "07", "01", "05", "01", "01", "05", "03",
				"06", "01", "01", "06", "bo", "08", "04", "05", "04", "02"
			},
			new string[40]
			{
				"sc", "01", "06", "02", "03", "01", "02", "06", "04", "01",
				"04", "05", "03", "bo", "05", "03", "05", "04", "07", "01",
				"02", "wi", "01", "02", "03", "01", "bo", "03", "04", "05",
				"02", "03", "08", "02", "01", "07", "04", "04", "02", "06"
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
		// Allocated here, after numberOfReels and numberOfRows are set, so its size matches the
		// grid; SetSlotResults indexes it and needs it to exist.
		lockedResults = new string[numberOfReels, numberOfRows];
	}

	private bool IsHot(string symbol)
	{
		return symbol == SYMBOL_WILD || symbol == hotSymbol;
	}

	protected override void TallyFreespinFeature()
	{
		base.TallyFreespinFeature();
		// the respins already queued play first: bonus symbols in them pay but don't start free spins
		if (spinType == SpinType.RESPIN)
		{
			freespinFeatureTriggered = false;
			freespinsGained = 0;
		}
	}

	protected override void SetSlotResults()
	{
		base.SetSlotResults();
		for (int i = 0; i < numberOfReels; i++)
		{
			for (int j = 0; j < numberOfRows; j++)
			{
				if (symbolsLocked[i, j])
				{
					// Runs after base.SetSlotResults so the stored hot symbol replaces whatever
					// was drawn for that cell.
					SetSymbol(i, j, lockedResults[i, j]);
				}
			}
		}
	}

	protected override void ActuateResults()
	{
		base.ActuateResults();
		if (spinType == SpinType.NORMAL)
		{
			int hotSymbols = 0;
			for (int i = 0; i < numberOfReels; i++)
			{
				for (int j = 0; j < numberOfRows; j++)
				{
					if (IsHot(slotResults[i, j]))
					{
						hotSymbols++;
					}
				}
			}
			// Example: two wilds and one "08" anywhere in the 15 cells make 3 and queue 3 respins,
			// unless the same spin also gained free spins or triggered the minigame, in which case
			// no respins are queued.
			if (hotSymbols < hotSymbolsToTrigger || freespinsGained > 0 || minigameFeatureTriggered)
			{
				return;
			}
			// No return after queuing: control falls through so this base spin's hot cells are
			// locked for the first respin.
			InsertToken(SpinType.RESPIN, spinBetLevel, respinsGranted);
		}
		else if (spinType != SpinType.RESPIN)
		{
			return;
		}
		// Reached on the triggering spin and on each respin; when the coming spin is not a respin
		// the series is over and every lock is dropped, so the next spin draws all 15 cells.
		if (NextToken() != SpinType.RESPIN)
		{
			for (int i = 0; i < numberOfReels; i++)
			{
				for (int j = 0; j < numberOfRows; j++)
				{
					symbolsLocked[i, j] = false;
				}
			}
			return;
		}
		for (int i = 0; i < numberOfReels; i++)
		{
			for (int j = 0; j < numberOfRows; j++)
			{
				// Locks accumulate: cells locked earlier still hold a hot symbol and stay locked,
				// and each new hot symbol from this respin is added.
				if (IsHot(slotResults[i, j]))
				{
					symbolsLocked[i, j] = true;
					lockedResults[i, j] = slotResults[i, j];
				}
			}
		}
	}
}
