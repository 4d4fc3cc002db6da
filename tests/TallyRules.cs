using System;
using System.Linq;
using Xunit;

// The slots game in the ReelsOne machine's scene, whose bet labels a change of the line selection updates.
public sealed class InMachine : IDisposable
{
	public readonly Play Play = new Play("slots");

	public InMachine()
	{
		Play.Session.Click("s" + Array.FindIndex(LevelManager.Instance.levels, l => l.levelName == "ReelsOne"));
		Play.Session.Wait(2f);
	}

	public void Dispose()
	{
		Play.Dispose();
	}
}

// The line, ways and scatter tally of a machine on fixed reels. The amounts are worked out by hand from
// each machine's payoutData (index = symbols in the run - 2) and lineStrings.
[Collection("Jobs")]
public class TallyRules : IClassFixture<InMachine>
{
	// Spins at the bet and the machine's line selection, then puts the reels on the given symbols as the debug
	// panel's fixed results do (SetSymbol, then Tally) and plays the spin out: reels stopped, payout.
	static SlotMachine Land(SlotMachine machine, decimal bet, Func<int, int, string> symbol)
	{
		machine.InsertToken(SlotMachine.SpinType.NORMAL, bet);
		machine.RunMachineReelsSpinning();
		for (int r = 0; r < machine.numberOfReels; r++)
			for (int y = 0; y < machine.numberOfRows; y++)
				machine.SetSymbol(r, y, symbol(r, y));
		machine.Tally();
		machine.RunMachineReelsStopped();
		machine.RunMachinePayout();
		return machine;
	}

	// The rows top to bottom, each with its symbols reel by reel; lines 0 leaves the machine's selection (all lines).
	static SlotMachine Land(SlotMachine.MachineType type, int lines, decimal bet, params string[] rows)
	{
		SlotMachine machine = SlotMachine.CreateMachine(type);
		if (lines > 0) machine.SetLineLevel(lines);
		string[][] cells = rows.Select(row => row.Split(' ')).ToArray();
		return Land(machine, bet, (r, y) => cells[y][r]);
	}

	// Each reel stopped at an index of its own strip, the top row showing that symbol.
	static SlotMachine Stop(SlotMachine.MachineType type, decimal bet, params int[] stops)
	{
		SlotMachine machine = SlotMachine.CreateMachine(type);
		return Land(machine, bet, (r, y) => machine.reelsData[r][(stops[r] + y) % machine.reelsData[r].Length]);
	}

	// ReelsOne's line 0 is the middle row; bet 2. A wild stands in for the symbol after it, a wild-only line pays "wi".
	[Theory]
	[InlineData("07 07 07 01 02", 3, 50)]     // "07" x3: 25
	[InlineData("07 wi 07 07 02", 4, 180)]    // "07" x4: 90 (no "07wi" in the chart)
	[InlineData("wi wi 08 08 08", 5, 2500)]   // "08" x5: 1250
	[InlineData("wi wi wi wi wi", 5, 6000)]   // "wi" x5: 3000
	[InlineData("01 01 02 01 01", 0, 0)]      // "01" x2 pays 0
	[InlineData("sc 07 07 07 07", 0, 0)]      // a line starts on the left reel
	public void ALinePaysItsSymbolForTheRunFromTheLeftReel(string middle, int run, int pay)
	{
		SlotMachine machine = Land(SlotMachine.MachineType.ReelsOne, 20, 2, "01 02 03 04 05", middle, "05 04 03 02 01");
		Assert.Equal(pay, machine.lineCreditValues[0]);
		Assert.Equal(run, machine.lineWinningSymbols[0].Count(row => row == 1));
	}

	// BlazingSevens on its strips, bet 2 (price 6): one line (the middle row); "ab" any bar (06 07 08), "a7" any seven
	// (09 10); a wild on the line pays the chart's "…wi" entry; a big win from 25 times the price (150).
	[Theory]
	[InlineData(1, 0, 12, 20, false)]      // 06 07 08: "ab" 10
	[InlineData(4, 18, 14, 800, true)]     // 09 10 wi: "a7wi" 400
	[InlineData(34, 18, 14, 10000, true)]  // 10 10 wi: "10wi" 5000
	[InlineData(0, 71, 8, 0, false)]       // 05 06 07: "05" is no bar
	public void BlazingSevensPaysItsFamiliesAndDoublesWithTheWild(int reel1, int reel2, int reel3, int pay, bool big)
	{
		SlotMachine machine = Stop(SlotMachine.MachineType.BlazingSevens, 2, reel1, reel2, reel3);
		Assert.Equal(pay, machine.finalCreditPayout);
		Assert.Equal(big, machine.bigWin);
	}

	// Bet 1: "06" x3 on line 0 (middle, 15) and "04" x4 on line 2 (bottom, 25); every other line breaks early.
	[Theory]
	[InlineData(2, 15)]
	[InlineData(3, 40)]
	public void OnlyThePlayedLinesPayAndTheirWinsAddUp(int lines, int pay)
	{
		SlotMachine machine = Land(SlotMachine.MachineType.ReelsOne, lines, 1, "01 02 03 04 05", "06 06 06 03 01", "04 04 04 04 02");
		Assert.Equal(pay, machine.lineCreditValues.Sum());
		Assert.Equal(pay, machine.finalCreditPayout);
	}

	// Bet 2: 2..5 "sc" anywhere pay 0, 2, 10, 50 times the bet and the machine's scatter multiplier (ReelsOne: the lines
	// played; WaysOne: 25).
	[Theory]
	[InlineData(SlotMachine.MachineType.ReelsOne, 20, "sc 01 02 03 04", "05 sc 01 02 03", "04 05 06 01 02", 0)]
	[InlineData(SlotMachine.MachineType.ReelsOne, 20, "sc 01 02 03 04", "05 06 01 sc 03", "04 sc 06 01 02", 80)]
	[InlineData(SlotMachine.MachineType.WaysOne, 0, "sc 01 02 03 04", "05 06 01 sc 03", "04 sc 06 01 02", 100)]
	public void ScattersPayAnywhereByTheirCount(SlotMachine.MachineType type, int lines, string top, string middle, string bottom, int pay)
	{
		SlotMachine machine = Land(type, lines, 2, top, middle, bottom);
		Assert.Equal(pay, machine.scatterCreditValue);
	}

	// ReelsOne, bet 1, 20 lines: three "bo" queue 10 free spins and pay "bo" x3 (2) times bet and lines; three "mg"
	// start the mini-game; two of either do nothing.
	[Theory]
	[InlineData("bo 01 02 03 04", "05 06 bo 02 03", "04 05 06 01 bo", 10, 40, false)]
	[InlineData("bo 01 02 mg 04", "05 06 bo 02 03", "04 mg 06 01 02", 0, 0, false)]
	[InlineData("mg 01 02 03 04", "05 06 mg 02 03", "04 05 06 01 mg", 0, 0, true)]
	public void ThreeBonusSymbolsTriggerFreeSpinsAndThreeMiniGameSymbolsTheMiniGame(string top, string middle, string bottom, int spins, int pay, bool minigame)
	{
		SlotMachine machine = Land(SlotMachine.MachineType.ReelsOne, 20, 1, top, middle, bottom);
		Assert.Equal(spins > 0, machine.freespinFeatureTriggered);
		Assert.Equal(spins, machine.GetTokenCount(SlotMachine.SpinType.FREESPIN));
		Assert.Equal(pay, machine.freespinHitCreditValue);
		Assert.Equal(minigame, machine.minigameFeatureTriggered);
	}

	// WaysOne, bet 2: each symbol of the left reel pays for the reels in a row that show it (or a wild), times the
	// product of its count on each: "01" on 3 reels by 1*2*2 ways (7 x 4 = 28), "03" on 5 reels by 1 way (40);
	// "02" reaches 2 reels, which pay 0.
	[Fact]
	public void WaysPayEachLeftSymbolByTheProductOfItsCounts()
	{
		SlotMachine machine = Land(SlotMachine.MachineType.WaysOne, 0, 2, "01 01 01 04 05", "02 wi 01 07 06", "03 05 03 03 03");
		Assert.Equal(new decimal[] { 56, 80, 0 }, machine.lineCreditValues);
		Assert.Equal(136, machine.finalCreditPayout);
	}

	// ReelsOne, bet 1, 20 lines (price 20): the payout adds lines, scatters and the free-spin hit; a big win from 6
	// times the price (120), but none when free spins trigger. Line 0: "05" x4 35, x5 170; three "bo" 40.
	[Theory]
	[InlineData("01 sc 03 04 05", "05 05 05 05 01", 35, false)]
	[InlineData("01 sc 03 04 05", "05 05 05 05 05", 170, true)]
	[InlineData("bo sc bo 04 bo", "05 05 05 05 05", 210, false)]
	public void ThePayoutAddsTheWinsAndABigWinIsSixTimesThePrice(string top, string middle, int pay, bool big)
	{
		SlotMachine machine = Land(SlotMachine.MachineType.ReelsOne, 20, 1, top, middle, "02 sc 03 02 01");
		Assert.Equal(pay, machine.finalCreditPayout);
		Assert.Equal(big, machine.bigWin);
	}
}

// RandomSet's draws, which pick the reel stops and the forced symbols (its Random is shared with the spins).
[Collection("Jobs")]
public class DrawRules
{
	// Without replacement each value comes out once (use takes one out by hand); the emptied bag refills itself.
	[Fact]
	public void ARollTakesEachValueOutOnceUntilTheBagRefills()
	{
		RandomSet set = new RandomSet();
		set.addIntRange(3, 7);
		set.use(5);
		Assert.Equal(new[] { 3, 4, 6, 7 }, Enumerable.Range(0, 4).Select(i => set.roll()).OrderBy(v => v));
		Assert.Equal(0, set.count());
		Assert.InRange(set.roll(), 3, 7);
		Assert.Equal(4, set.count());
	}

	// roll(true), or a set with replacement, leaves the value in the bag.
	[Fact]
	public void ARollWithReplacementLeavesTheValueIn()
	{
		RandomSet set = new RandomSet();
		set.addIntRange(1, 3);
		set.roll(true);
		Assert.Equal(3, set.count());
		set.replacement = true;
		set.roll();
		Assert.Equal(3, set.count());
	}

	// Values come out in proportion to their weights (1:3 here); a weight of 0 never comes out.
	[Fact]
	public void RollsFollowTheWeights()
	{
		RandomSet set = new RandomSet();
		set.replacement = true;
		set.add(1, 1);
		set.add(2, 0);
		set.add(3, 3);
		int[] rolls = Enumerable.Range(0, 4000).Select(i => set.roll()).ToArray();
		Assert.DoesNotContain(2, rolls);
		Assert.InRange(rolls.Count(v => v == 3), 2850, 3150);
	}

	// singleInRange draws between both bounds, both included; a top below the bottom gives the bottom.
	[Fact]
	public void SingleInRangeIncludesBothBounds()
	{
		Assert.Equal(new[] { 2, 3, 4, 5 }, Enumerable.Range(0, 1000).Select(i => RandomSet.singleInRange(2, 5)).Distinct().OrderBy(v => v));
		Assert.Equal(5, RandomSet.singleInRange(5, 2));
	}
}
