using System;
using System.Reflection;
using Host;
using Xunit;

// The slots game in the ReelsOne machine, for the rules that need its engine.
public sealed class ReelsOneFixture : IDisposable
{
	public readonly Play Play = new Play("slots");

	public ReelsOneFixture()
	{
		Machines.Enter(Play, "ReelsOne");
	}

	public void Dispose()
	{
		Play.Dispose();
	}
}

// The rules under the machines' features.
[Collection("Jobs")]
public class MachineFeatureRules : IClassFixture<ReelsOneFixture>
{
	readonly Session s;

	public MachineFeatureRules(ReelsOneFixture machine)
	{
		s = machine.Play.Session;
	}

	// Dice that always show the same face (RandomSet.singleInRange draws the given offset above its minimum).
	class Loaded : Random
	{
		readonly int face;
		public Loaded(int face) { this.face = face; }
		public override int Next(int min, int max) { return min + face; }
	}

	static void Dice(Random random)
	{
		typeof(RandomSet).GetField("random", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, random);
	}

	// A spin of the given kind whose reels show the given symbol at the given cells and the filler elsewhere.
	static SlotMachine Land(SlotMachine.MachineType type, SlotMachine.SpinType kind, string filler, params (int reel, int row, string symbol)[] cells)
	{
		SlotMachine machine = SlotMachine.CreateMachine(type);
		machine.InsertToken(kind, 1);
		machine.RunMachineReelsSpinning();
		for (int r = 0; r < machine.numberOfReels; r++)
			for (int y = 0; y < machine.numberOfRows; y++)
				machine.SetSymbol(r, y, filler);
		foreach (var cell in cells)
			machine.SetSymbol(cell.reel, cell.row, cell.symbol);
		machine.Tally();
		machine.RunMachineReelsStopped();
		return machine;
	}

	// The free spins start at the machine's freespinSymbolsToTrigger bonus symbols and grant their count, queued as
	// free-spin tokens; in a free spin more of them grant the spins without starting the feature's windows again.
	[Theory]
	[InlineData(SlotMachine.SpinType.NORMAL, 2, false, 0)]
	[InlineData(SlotMachine.SpinType.NORMAL, 3, true, 10)]
	[InlineData(SlotMachine.SpinType.FREESPIN, 3, false, 10)]
	public void BonusSymbolsTriggerTheFreeSpinsAndTheirCount(SlotMachine.SpinType kind, int symbols, bool triggered, int spins)
	{
		(int, int, string)[] bonus = new (int, int, string)[symbols];
		for (int i = 0; i < symbols; i++)
			bonus[i] = (i, 0, SlotMachine.SYMBOL_FREESPIN);
		SlotMachine machine = Land(SlotMachine.MachineType.ReelsOne, kind, "01", bonus);
		Assert.Equal(3, machine.freespinSymbolsToTrigger);
		Assert.Equal(triggered, machine.freespinFeatureTriggered);
		Assert.Equal(spins, machine.freespinsGained);
		Assert.Equal(spins, machine.GetTokenCount(SlotMachine.SpinType.FREESPIN));
	}

	// FiveStar's stars lock on their reels from spin to spin; a star on (or locked on) every reel starts five.
	[Fact]
	public void FiveStarsStartFiveFreeSpinsOnceEveryReelHasItsStar()
	{
		SlotMachine machine = Land(SlotMachine.MachineType.FiveStar, SlotMachine.SpinType.NORMAL, "01", (0, 0, "bo"), (1, 1, "bo"), (2, 2, "bo"), (3, 0, "bo"));
		Assert.False(machine.freespinFeatureTriggered);
		machine.InsertToken(SlotMachine.SpinType.NORMAL, 1);
		machine.RunMachineReelsSpinning();
		for (int r = 0; r < machine.numberOfReels; r++)
			for (int y = 0; y < machine.numberOfRows; y++)
				machine.SetSymbol(r, y, r == 4 && y == 1 ? "bo" : "01");
		machine.Tally();
		Assert.True(machine.freespinFeatureTriggered);
		Assert.Equal(5, machine.freespinsGained);
	}

	// The double-up card: a guessed colour doubles the stake, the exact suit quadruples it, else it is lost.
	[Theory]
	[InlineData("RED", 1, 200)]
	[InlineData("RED", 0, 0)]
	[InlineData("HEART", 1, 400)]
	public void TheDoubleUpDrawPaysTheColourTwiceAndTheSuitFourTimes(string choice, int suit, int stake)
	{
		int guess = (int)typeof(SlotsLiteGame.DubZilch).GetField(choice).GetValue(null);
		Dice(new Loaded(suit));
		SlotsLiteGame.DubZilch.last_awarded_amount = 100;
		SlotsLiteGame.DubZilch.draw(guess);
		Assert.Equal(1 << suit, SlotsLiteGame.DubZilch.cardDrawn);
		Assert.Equal(stake, SlotsLiteGame.DubZilch.last_awarded_amount);
		Dice(new Random(1));
	}

	// Only max-line spins charge the bar (6 a spin), and at the lowest bet only while the credits are under 200
	// spins' worth.
	[Theory]
	[InlineData(20, 15, 1000, 6)]
	[InlineData(10, 15, 1000, 0)]
	[InlineData(20, 1, 1000, 6)]
	[InlineData(20, 1, 100000, 0)]
	public void MaxLineSpinsChargeThePowerBar(int lines, int bet, int credits, int charge)
	{
		SlotsEngine engine = SlotsEngine.Instance;
		engine.machine.SetLineLevel(lines);
		engine.SetBetLevel(bet);
		PlayerScore.Instance.SetCredits(credits);
		engine.power_up_charge = 0;
		engine.powerUpChargeChance = 1f;
		Machines.SpinOut(s);
		engine.powerUpChargeChance = 0.2222f;
		engine.machine.SetLineLevel(engine.machine.numberOfLines);
		Assert.Equal(charge, engine.power_up_charge);
	}

	// The power mode starts only on a full bar; its spins drain the bar by 10 and pay with its multiplier.
	[Fact]
	public void ThePowerModeStartsOnAFullBarAndItsSpinsDrainIt()
	{
		SlotsEngine engine = SlotsEngine.Instance;
		engine.power_up_charge = 99;
		engine.ActivatePowerupMode(3);
		Assert.False(engine.power_up_active);
		engine.power_up_charge = 100;
		engine.ActivatePowerupMode(3);
		Assert.True(engine.power_up_active);
		PlayerScore.Instance.SetCredits(100000);
		Machines.SpinOut(s);
		Assert.Equal(90, engine.power_up_charge);
		Assert.Equal(3m, engine.machine.creditWinningsMult);
		engine.power_up_charge = 10;
		Machines.SpinOut(s);
		Assert.False(engine.power_up_active);
		Assert.Equal(1m, engine.power_up_mult);
	}

	// A tournament's place (0 is first) pays the buy-in times its payout multiplier and earns the buy-in's
	// experience times its XP multiplier; the places past the tables get nothing.
	[Theory]
	[InlineData(0, 2500, 58)]
	[InlineData(50, 0, 0)]
	public void ATournamentPaysByPlace(int place, int payout, int exp)
	{
		SlotsLiteGame.tournamentBuyin = 100;
		Assert.Equal(payout, SlotsLiteGame.getTournamentPayout(place));
		Assert.Equal(exp, SlotsLiteGame.getTournamentExp(place));
		SlotsLiteGame.tournamentBuyin = 0;
	}
}
