/*
 * Sets up a line-paid 5-by-3 machine with no minigame and adds a hot streak on top of the
 * SlotMachine spin flow. SetMultiplier doubles the winnings of streak respins. After the base has
 * settled each spin, ActuateResults uses that spin's wins to start, continue or end the streak.
 * hotStreak and streakSpins carry the streak from spin to spin, and the bet selection stays locked
 * from the streak's start to its end.
 */
using UnityEngine;

public class WerewolfSlotMachine : SlotMachine
{
	// hot streak mode: a winning base spin with this many wilds starts a streak of respins at the same bet (the bet is locked),
	// paying double, that goes on while they win, up to maxStreakSpins
	private const int wildsToTrigger = 2;
	private const int maxStreakSpins = 10;
	private const int streakMult = 2;

	/// <summary>
	/// The number of won respins in the current streak; it is reset to 0 whenever a streak starts.
	/// </summary>
	private int streakSpins;

	public bool hotStreak { get; protected set; }

	protected override void InitMachineData()
	{
		type = MachineType.Werewolf;
		numberOfReels = 5;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.4488m;
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 73.54m;
		freespinRTP = 0.1078m;
		// Both minigame figures are 0, and no strip holds an "mg" stop, nor does payoutData list
		// one.
		minigameHitrate = 0m;
		minigameRTP = 0m;
		lineStrings = LINES_5X3;
		// The first strip is the only one without a "wi" stop.
		reelsData = new string[5][]
		{
			new string[40]
			{
				"06", "01", "02", "02", "04", "08", "sc", "02", "01", "05",
				"03", "02", "01", "06", "02", "04", "03", "03", "04", "bo",
				"07", "06", "04", "04", "01", "07", "03", "05", "02", "01",
				"05", "03", "bo", "01", "07", "02", "03", "04", "05", "01"
			},
			new string[40]
			{
				"01", "07", "04", "01", "01", "03", "sc", "07", "03", "01",
				"03", "02", "01", "04", "04", "05", "06", "01", "03", "02",
				"wi", "05", "06", "02", "06", "05", "bo", "03", "04", "01",
				"02", "wi", "03", "02", "04", "08", "02", "05", "04", "02"
			},
			new string[40]
			{
				"01", "03", "03", "02", "04", "07", "02", "sc", "03", "05",
				"05", "02", "04", "06", "08", "03", "01", "05", "06", "08",
				"bo", "02", "01", "03", "02", "06", "02", "07", "01", "04",
				"05", "04", "04", "bo", "01", "04", "03", "wi", "01", "wi"
			},
			new string[40]
			{
				"sc", "04", "06", "05", "03", "04", "01", "02", "02", "06",
				"03", "08", "02", "07", "01", "01", "06", "wi", "01", "07",
				"bo", "01", "03", "02", "03", "02", "05", "05", "04", "01",
				"wi", "04", "05", "03", "02", "02", "04", "04", "01", "03"
			},
			new string[40]
			{
				"01", "01", "08", "sc", "04", "01", "wi", "03", "04", "05",
				"02", "02", "06", "04", "02", "01", "bo", "05", "05", "04",
				"03", "03", "05", "07", "02", "02", "03", "01", "04", "bo",
				"07", "06", "08", "06", "03", "02", "wi", "01", "03", "04"
			}
		};
		payoutData.Add("01", new int[4] { 0, 7, 15, 70 });
		payoutData.Add("02", new int[4] { 0, 7, 20, 80 });
		payoutData.Add("03", new int[4] { 0, 7, 20, 110 });
		payoutData.Add("04", new int[4] { 0, 15, 30, 140 });
		payoutData.Add("05", new int[4] { 0, 15, 40, 200 });
		payoutData.Add("06", new int[4] { 0, 20, 70, 300 });
		// Here "07", "08" and "wi" are the only ids with a nonzero first entry.
		payoutData.Add("07", new int[4] { 3, 30, 110, 400 });
		payoutData.Add("08", new int[4] { 7, 60, 200, 1500 });
		payoutData.Add("wi", new int[4] { 7, 70, 350, 3500 });
		payoutData.Add("sc", new int[4] { 0, 2, 10, 50 });
		payoutData.Add("bo", new int[4] { 0, 2, 5, 20 });
	}

	protected override void SetMultiplier()
	{
		base.SetMultiplier();
		// The doubling is applied after base.SetMultiplier, so it scales the value the base has
		// set; normal spins keep the base value.
		if (hotStreak && spinType == SpinType.RESPIN)
		{
			creditWinningsMult *= streakMult;
		}
	}

	protected override void ActuateResults()
	{
		base.ActuateResults();
		// A spin counts as won when the scatter or any of the numberOfLines lines paid more than
		// 0.
		bool won = scatterCreditValue > 0m;
		for (int i = 0; i < numberOfLines; i++)
		{
			won |= lineCreditValues[i] > 0m;
		}
		if (spinType == SpinType.NORMAL && !hotStreak)
		{
			// A winning spin that also gains free spins or triggers the minigame starts no streak.
			if (won && numWildSymbols >= wildsToTrigger && freespinsGained == 0 && !minigameFeatureTriggered)
			{
				hotStreak = true;
				streakSpins = 0;
				SlotsEngine.Instance.LockBetSelection();
				InsertToken(SpinType.RESPIN, spinBetLevel);
			}
		}
		else if (spinType == SpinType.RESPIN && hotStreak)
		{
			// The pre-increment runs only on a win. Trace: the trigger queues respin 1, and a win
			// on respin n sets streakSpins to n; while n < 10 this queues another respin, and a
			// win on respin 10 makes it 10 and ends the streak, so a streak has at most 10
			// respins.
			if (won && ++streakSpins < maxStreakSpins && freespinsGained == 0)
			{
				InsertToken(SpinType.RESPIN, spinBetLevel);
				return;
			}
			// This is reached on a losing respin, at the limit, or when a respin gains free spins.
			hotStreak = false;
			SlotsEngine.Instance.UnlockBetSelection();
		}
	}
}
