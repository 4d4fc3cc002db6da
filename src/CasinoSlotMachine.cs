/*
 * Slot machine with five reels, three rows and paylines, with a winning-streak respin feature.
 * ActuateResults totals the line and scatter credits of each normal spin or respin. A win of at
 * least five total bets with no streak running, or any win while a streak runs, raises
 * winningStreak, locks the next reel from the right and queues a respin at the same bet level.
 * SetSlotResults then fills every locked reel with wilds. A loss, free spins gained, a minigame
 * trigger or reaching maxStreak ends the streak and unlocks every reel.
 */
using UnityEngine;

public class CasinoSlotMachine : SlotMachine
{
	// streak mode: a base spin winning this many total bets starts a streak; each win in it turns one more reel wild,
	// from the right (Reel swaps it), and respins with the wild reels locked, until a respin loses or maxStreak reels are wild
	private const int streakStartWin = 5;
	private const int maxStreak = 3;

	/// <summary>
	/// Is 0 outside a streak; during one it runs from 1 to 3 and equals the number of locked reels.
	/// </summary>
	public int winningStreak { get; protected set; }

	protected override void InitMachineData()
	{
		type = MachineType.Casino;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.4048m;
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 74.15m;
		freespinRTP = 0.0938m;
		minigameHitrate = 0m;
		minigameRTP = 0m;
		lineStrings = LINES_5X3;
		reelsData = new string[5][]
		{
			new string[40]
			{
				"03", "02", "04", "01", "03", "06", "02", "04", "sc", "03",
				"03", "01", "05", "04", "02", "04", "06", "03", "01", "03",
				"05", "bo", "08", "04", "02", "01", "01", "02", "01", "07",
				"07", "05", "02", "06", "bo", "01", "05", "07", "04", "02"
			},
			new string[40]
			{
				"02", "04", "sc", "05", "02", "03", "02", "08", "07", "01",
				"06", "05", "01", "wi", "03", "06", "01", "02", "03", "02",
				"04", "03", "bo", "01", "01", "05", "03", "04", "06", "01",
				"02", "04", "05", "01", "03", "04", "07", "07", "02", "04"
			},
			new string[40]
			{
				"06", "01", "04", "04", "03", "01", "04", "02", "sc", "03",
				"02", "01", "01", "wi", "06", "05", "05", "02", "02", "07",
				"08", "bo", "02", "03", "02", "04", "06", "02", "01", "01",
				"03", "07", "04", "05", "bo", "05", "03", "04", "01", "03"
			},
			new string[40]
			{
				"01", "sc", "03", "06", "02", "07", "04", "03", "02", "04",
				"03", "04", "02", "03", "03", "07", "02", "wi", "06", "02",
				"01", "bo", "04", "02", "04", "05", "05", "01", "08", "01",
				"05", "02", "06", "07", "04", "01", "01", "03", "05", "01"
			},
			new string[40]
			{
				"03", "01", "04", "06", "sc", "05", "01", "01", "03", "01",
				"02", "04", "08", "01", "03", "01", "07", "bo", "02", "03",
				"04", "02", "07", "05", "03", "06", "04", "02", "02", "04",
				"bo", "05", "01", "03", "02", "wi", "04", "02", "06", "05"
			}
		};
		payoutData.Add("01", new int[4] { 0, 9, 20, 90 });
		payoutData.Add("02", new int[4] { 0, 9, 30, 110 });
		payoutData.Add("03", new int[4] { 0, 9, 30, 140 });
		payoutData.Add("04", new int[4] { 0, 20, 40, 190 });
		payoutData.Add("05", new int[4] { 0, 20, 60, 300 });
		payoutData.Add("06", new int[4] { 0, 30, 90, 400 });
		payoutData.Add("07", new int[4] { 4, 40, 140, 550 });
		payoutData.Add("08", new int[4] { 9, 80, 300, 2000 });
		payoutData.Add("wi", new int[4] { 9, 90, 450, 4750 });
		payoutData.Add("sc", new int[4] { 0, 2, 10, 50 });
		payoutData.Add("bo", new int[4] { 0, 2, 5, 20 });
	}

	protected override void SetSlotResults()
	{
		// Runs after the base result, so locked reels replace whatever landed there, on every row.
		base.SetSlotResults();
		for (int i = 0; i < numberOfReels; i++)
		{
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
		// Free spins and other spin types neither start nor end a streak, and they leave the locks
		// as they are.
		if (spinType != SpinType.NORMAL && spinType != SpinType.RESPIN)
		{
			return;
		}
		decimal spinWin = scatterCreditValue;
		for (int i = 0; i < numberOfLines; i++)
		{
			spinWin += lineCreditValues[i];
		}
		// The threshold applies only to starting a streak: with a total bet of 100, a base win of
		// 400 is zeroed and starts nothing, while 500 starts the streak. Once a streak runs, any
		// win above 0 continues it.
		if (winningStreak == 0 && spinWin < (decimal)streakStartWin * spinBetLevel * scatterPayoutMult)
		{
			spinWin = 0m;
		}
		if (spinWin > 0m && freespinsGained == 0 && !minigameFeatureTriggered && winningStreak < maxStreak)
		{
			winningStreak++;
			// Streak 1 locks reel index 4, streak 2 locks index 3, and streak 3 locks index 2.
			reelsLocked[numberOfReels - winningStreak] = true;
			InsertToken(SpinType.RESPIN, spinBetLevel);
			// Returning here keeps the locks in place for the queued respin.
			return;
		}
		// Reached on a losing respin, on a win that gains free spins or a minigame, or after the
		// respin played with three wild reels.
		winningStreak = 0;
		for (int i = 0; i < numberOfReels; i++)
		{
			reelsLocked[i] = false;
		}
	}
}
