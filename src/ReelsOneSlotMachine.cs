/*
 * Configures the ReelsOne machine's 5x3 reels of 40 stops, its line payouts and stairway data,
 * with free spins whose multiplier grows. ActuateResults updates freespinMult before the base
 * class settles the spin, and SetMultiplier applies it to free-spin winnings only.
 */
using System;
using UnityEngine;

public class ReelsOneSlotMachine : SlotMachine
{
	// free spins pay with a multiplier that each bonus symbol landing in them raises (the bonus stars bar), up to 3x
	private const int maxFreespinMult = 3;

	/// <summary>
	/// Persists across spins: raised during free spins and put back to 1 only when a spin of
	/// another type gains free spins, so a retrigger inside free spins keeps the raised value.
	/// </summary>
	private int freespinMult = 1;

	protected override void InitMachineData()
	{
		type = MachineType.ReelsOne;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.4736m;
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 74.45m;
		freespinRTP = 0.2260m;
		minigameHitrate = 230.63m;
		minigameRTP = 0.07m;
		lineStrings = LINES_5X3;
		reelsData = new string[5][]
		{
			new string[40]
			{
				"02", "03", "06", "03", "07", "04", "01", "07", "01", "sc",
				"04", "01", "04", "02", "03", "04", "06", "04", "02", "bo",
				"02", "08", "02", "05", "03", "01", "01", "04", "02", "bo",
				"05", "03", "05", "03", "02", "01", "06", "05", "01", "mg"
			},
			new string[40]
			{
				"04", "02", "05", "03", "05", "04", "02", "sc", "02", "05",
				"06", "08", "03", "07", "02", "03", "01", "06", "06", "01",
				"bo", "01", "08", "04", "01", "01", "02", "03", "01", "wi",
				"01", "05", "04", "mg", "04", "wi", "07", "wi", "02", "03"
			},
			new string[40]
			{
				"03", "01", "02", "04", "03", "02", "08", "sc", "04", "wi",
				"06", "01", "03", "02", "06", "01", "07", "bo", "01", "07",
				"06", "01", "wi", "05", "08", "04", "02", "bo", "04", "05",
				"03", "05", "04", "wi", "02", "03", "02", "mg", "01", "05"
			},
			new string[40]
			{
				"04", "01", "02", "03", "sc", "03", "05", "01", "01", "wi",
				"01", "wi", "07", "03", "wi", "06", "08", "bo", "02", "06",
				"04", "07", "05", "08", "05", "04", "04", "01", "03", "01",
				"mg", "02", "05", "02", "06", "04", "01", "02", "02", "03"
			},
			new string[40]
			{
				"04", "sc", "02", "05", "08", "06", "04", "06", "03", "05",
				"04", "bo", "03", "02", "01", "wi", "07", "02", "05", "03",
				"03", "bo", "06", "07", "03", "01", "04", "02", "01", "02",
				"01", "mg", "08", "wi", "04", "01", "05", "01", "02", "wi"
			}
		};
		payoutData.Add("01", new int[4] { 0, 6, 10, 60 });
		payoutData.Add("02", new int[4] { 0, 6, 15, 70 });
		payoutData.Add("03", new int[4] { 0, 6, 15, 90 });
		payoutData.Add("04", new int[4] { 0, 10, 25, 120 });
		payoutData.Add("05", new int[4] { 0, 10, 35, 170 });
		payoutData.Add("06", new int[4] { 0, 15, 60, 250 });
		payoutData.Add("07", new int[4] { 2, 25, 90, 350 });
		payoutData.Add("08", new int[4] { 6, 45, 170, 1250 });
		payoutData.Add("wi", new int[4] { 6, 60, 300, 3000 });
		payoutData.Add("sc", new int[4] { 0, 2, 10, 50 });
		payoutData.Add("bo", new int[4] { 0, 2, 5, 20 });
		// "mg" appears once on each strip and pays nothing on lines: a new int[4] is all zeros.
		payoutData.Add("mg", new int[4]);
		stairwayData = STAIRWAY;
	}

	protected override void SetMultiplier()
	{
		base.SetMultiplier();
		if (spinType == SpinType.FREESPIN)
		{
			// Outside free spins the stored multiplier is kept but not applied.
			creditWinningsMult *= freespinMult;
		}
	}

	protected override void ActuateResults()
	{
		if (spinType == SpinType.FREESPIN)
		{
			// Worked: starting at 1, a free spin with numFreespinSymbols of 1 gives 2; a later one
			// with 2 gives min(4, 3) = 3, and it stays at 3.
			freespinMult = Math.Min(freespinMult + numFreespinSymbols, maxFreespinMult);
		}
		else if (freespinsGained > 0)
		{
			// A new series starts from 1; this runs on the triggering spin, before any of its free
			// spins are played.
			freespinMult = 1;
		}
		base.ActuateResults();
	}
}
