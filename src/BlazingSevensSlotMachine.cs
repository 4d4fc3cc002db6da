/*
 * Configures a three-reel, three-row slot machine with one payline, and overrides parts of the
 * base SlotMachine spin flow. InitMachineData fills the reel strips, the payout table, the symbol
 * families and the stairway table that the base class reads. AnalyzeRNGControl adds a guaranteed
 * hit now and then for players below level 3, using a counter shared through SlotsRNGGod.
 * SetBonusSpinResults builds bonus-spin grids from the same strips, and the remaining overrides
 * set the big-win threshold and what the scatter hooks do.
 */
using UnityEngine;

public class BlazingSevensSlotMachine : SlotMachine
{
	protected override void InitMachineData()
	{
		type = MachineType.BlazingSevens;
		numberOfReels = 3;
		numberOfRows = 3;
		waysPay = false;
		hitrateAvg = 0.4329m;
		// The chained assignment sets both trigger counts to 3.
		minigameSymbolsToTrigger = (freespinSymbolsToTrigger = 3);
		freespinHitrate = 74.14m;
		freespinRTP = 0.1897m;
		minigameHitrate = 87.79m;
		minigameRTP = 0.2454m;
		// There is a single payline, and it reads row index 1 on each of the three reels.
		lineStrings = new int[1][] { new int[3] { 1, 1, 1 } };
		reelsData = new string[3][]
		{
			new string[72]
			{
				"10", "05", "06", "05", "06", "09", "05", "08", "07", "05",
				"08", "05", "09", "06", "05", "07", "06", "05", "07", "09",
				"05", "06", "07", "05", "06", "05", "09", "06", "05", "08",
				"06", "05", "07", "08", "05", "10", "06", "05", "06", "05",
				"06", "05", "06", "07", "05", "06", "09", "05", "06", "05",
				"07", "06", "05", "07", "09", "05", "08", "05", "07", "05",
				"09", "05", "06", "07", "05", "07", "05", "08", "06", "05",
				"09", "05"
			},
			new string[72]
			{
				"06", "07", "05", "06", "05", "06", "09", "05", "08", "05",
				"07", "06", "05", "06", "08", "05", "06", "07", "05", "10",
				"07", "05", "06", "05", "09", "07", "05", "07", "05", "07",
				"05", "07", "06", "05", "07", "06", "05", "06", "05", "06",
				"09", "05", "08", "07", "05", "07", "05", "09", "05", "08",
				"06", "05", "08", "05", "06", "09", "05", "09", "05", "08",
				"05", "06", "05", "06", "05", "10", "05", "09", "06", "05",
				"06", "05"
			},
			new string[72]
			{
				"09", "10", "05", "10", "09", "05", "06", "10", "05", "07",
				"10", "05", "10", "08", "05", "wi", "10", "05", "08", "10",
				"05", "10", "06", "05", "06", "10", "05", "09", "10", "05",
				"08", "10", "05", "10", "07", "05", "07", "06", "05", "06",
				"10", "05", "10", "09", "05", "10", "07", "05", "07", "10",
				"05", "06", "10", "05", "09", "10", "05", "10", "06", "05",
				"10", "09", "05", "06", "10", "05", "10", "06", "05", "07",
				"10", "05"
			}
		};
		// Each key with the "wi" suffix pays double its plain key, for example 2 against 4 and 300
		// against 600. The one exception is "10", which pays 1000 plain and 5000 with the suffix.
		payoutData.Add("05", new int[4] { 0, 2, 0, 0 });
		payoutData.Add("05wi", new int[4] { 0, 4, 0, 0 });
		payoutData.Add("ab", new int[4] { 0, 10, 0, 0 });
		payoutData.Add("abwi", new int[4] { 0, 20, 0, 0 });
		payoutData.Add("06", new int[4] { 0, 20, 0, 0 });
		payoutData.Add("06wi", new int[4] { 0, 40, 0, 0 });
		payoutData.Add("07", new int[4] { 0, 40, 0, 0 });
		payoutData.Add("07wi", new int[4] { 0, 80, 0, 0 });
		payoutData.Add("08", new int[4] { 0, 60, 0, 0 });
		payoutData.Add("08wi", new int[4] { 0, 120, 0, 0 });
		payoutData.Add("a7", new int[4] { 0, 200, 0, 0 });
		payoutData.Add("a7wi", new int[4] { 0, 400, 0, 0 });
		payoutData.Add("09", new int[4] { 0, 300, 0, 0 });
		payoutData.Add("09wi", new int[4] { 0, 600, 0, 0 });
		payoutData.Add("10", new int[4] { 0, 1000, 0, 0 });
		payoutData.Add("10wi", new int[4] { 0, 5000, 0, 0 });
		payoutData.Add("wi", new int[4]);
		symbolFamilies.Add("05", "05");
		symbolFamilies.Add("ab", "ab");
		symbolFamilies.Add("06", "ab");
		symbolFamilies.Add("07", "ab");
		symbolFamilies.Add("08", "ab");
		symbolFamilies.Add("a7", "a7");
		symbolFamilies.Add("09", "a7");
		symbolFamilies.Add("10", "a7");
		symbolFamilies.Add("wi", "wi");
		stairwayData = new int[6][]
		{
			new int[4] { 2, 5, 5, 10 },
			new int[4] { 0, 3, 8, 10 },
			new int[4] { 0, 5, 10, 15 },
			new int[4] { 0, 0, 8, 10 },
			new int[4] { 0, 0, 0, 25 },
			new int[4] { 0, 0, 0, 50 }
		};
	}

	/// <summary>
	/// This multiplier scales the bet in SetBigWin's threshold.
	/// </summary>
	public override decimal betBaseMult
	{
		get
		{
			return 3m;
		}
	}

	protected override decimal scatterPayoutMult
	{
		get
		{
			return 1m;
		}
	}

	protected override void AnalyzeRNGControl()
	{
		base.AnalyzeRNGControl();
		if (App.Player.level < 3)
		{
			SlotsRNGGod.blazingSevensFTUX++;
			// The counter goes up once per spin while the player is below level 3. It is compared
			// against a new random threshold from 3 to 6 on each spin. Resetting it to -8 means at
			// least 11 more spins must pass before the next guaranteed hit.
			if (SlotsRNGGod.blazingSevensFTUX >= rand.Next(3, 7))
			{
				SlotsRNGGod.blazingSevensFTUX = -8;
				control |= SpinControl.GUARANTEE_HIT;
			}
		}
	}

	protected override void SetBonusSpinResults()
	{
		numWildSymbols = (numFreespinSymbols = (numMinigameSymbols = (numScatterSymbols = (numRubySymbols = 0))));
		for (int i = 0; i < numberOfReels; i++)
		{
			// The strip index is offset by currentReelData times numberOfReels, but reelsData
			// holds only one set of three strips.
			string[] strip = reelsData[i + currentReelData * numberOfReels];
			stops[i] = RandomSet.singleInRange(0, strip.Length - 1);
			for (int j = 0; j < numberOfRows; j++)
			{
				// The modulo wraps the three-row window around the strip end. For example, stop 71
				// at row 2 reads index (2+71)%72 = 1.
				string symbol = strip[(j + stops[i]) % strip.Length];
				// Freespin, minigame and XP symbols are swapped for a random line symbol, so bonus
				// spins never show them.
				if (symbol == SYMBOL_FREESPIN || symbol == SYMBOL_MINIGAME || symbol == SYMBOL_XP)
				{
					symbol = RandomLineSymbol();
				}
				slotResults[i, j] = symbol;
				if (slotResults[i, j] == SYMBOL_SCATTER)
				{
					numScatterSymbols++;
				}
				if (slotResults[i, j] == SYMBOL_WILD)
				{
					numWildSymbols++;
				}
				slotWinningSymbols[i, j] = false;
				scatterWinningSymbols[i, j] = false;
			}
		}
		// Once the bonus winnings pass the engine's cap, every further bonus spin is forced to a
		// loss.
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.bonusSpinWinnings > MonoSingletonSelfGenerating<SlotsEngine>.Instance.bonusSpinMaxWinnings)
		{
			SetLoss();
		}
		else if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
		{
			SetLoss();
			AddLineWin(3, 0, lineSymbols.Count - 1, 0f);
		}
	}

	protected override void SetBigWin()
	{
		// A spin counts as a big win only on normal spins and respins. The threshold is 25 × bet
		// level × 3, so at bet level 2 a payout of 150 or more is a big win.
		bigWin = (spinType == SpinType.NORMAL || spinType == SpinType.RESPIN) && finalCreditPayout >= (decimal)25 * spinBetLevel * betBaseMult;
	}

	public override void AddFreespinScatter()
	{
	}

	public override void AddMinigameScatter()
	{
		// Places the wild on the last reel at row 1, which is the payline row.
		SetSymbol(numberOfReels - 1, 1, SYMBOL_WILD);
	}
}
