using System.Linq;
using Xunit;

// The bets and their prices, in the ReelsOne machine (20 lines) unless a test says otherwise.
[Collection("Jobs")]
public class BetRules : IClassFixture<InMachine>
{
	static decimal[] Ladder(decimal credits)
	{
		PlayerScore.Instance.SetCredits(credits);
		SlotsLiteConstants.recalcPercentageBets();
		return Enumerable.Range(0, SlotsLiteConstants.getBetCount() + 1).Select(i => SlotsLiteConstants.getBet(i)).ToArray();
	}

	// The slots game's bets are shares (1, 2, 3, 4.5, 10, 25, 45, 100 %) of the credits, taken as 3,000 at least and
	// 100,000,000 at most, divided by the machine's multiplier (20 lines) and rounded down; the first is always 1.
	// The top bet costs the whole balance; an index past the top gives the top.
	[Theory]
	[InlineData(1000, new[] { 1, 3, 4, 6, 15, 37, 67, 150, 150 })]
	[InlineData(200000, new[] { 1, 200, 300, 450, 1000, 2500, 4500, 10000, 10000 })]
	[InlineData(500000000, new[] { 1, 100000, 150000, 225000, 500000, 1250000, 2250000, 5000000, 5000000 })]
	public void PercentageBetsAreSharesOfTheCredits(int credits, int[] bets)
	{
		Assert.Equal(bets.Select(b => (decimal)b), Ladder(credits));
	}

	// Without percentage bets (the blackjack side), each bet is the ladder's times the machine's price; from level 30
	// the high-roller mode adds one bet of 100,000.
	[Theory]
	[InlineData(30, false, 1, 50)]
	[InlineData(29, true, 1, 50)]
	[InlineData(30, true, 2, 100000)]
	public void FixedBetsTakeTheMachinePriceAndTheHighRollerBetComesAtLevelThirty(int level, bool highRoller, int count, int second)
	{
		int[] bets = Economy.bets.ToArray();
		int oldLevel = Economy.currentLevel;
		bool percentage = Economy.usingPercentageBets, enabled = HighRollerManager.isEnabled;
		try
		{
			Economy.usingPercentageBets = false;
			Economy.bets.Clear();
			Economy.bets.Add(10);
			Economy.currentLevel = level;
			HighRollerManager.isEnabled = highRoller;
			SlotsEngine.Instance.machinePrice = 5;
			Assert.Equal(count, SlotsLiteConstants.getBetCount());
			Assert.Equal(50, SlotsLiteConstants.getBet(0));
			Assert.Equal(second, SlotsLiteConstants.getBet(1));
		}
		finally
		{
			Economy.usingPercentageBets = percentage;
			Economy.bets.Clear();
			Economy.bets.AddRange(bets);
			Economy.currentLevel = oldLevel;
			HighRollerManager.isEnabled = enabled;
		}
	}

	// A spin costs the bet times the machine's multiplier: a lines machine's selected lines (past the top it wraps to
	// one), the 25 of a ways machine whatever its lines, BlazingSevens' 3.
	[Theory]
	[InlineData(SlotMachine.MachineType.ReelsOne, 20, 300)]
	[InlineData(SlotMachine.MachineType.ReelsOne, 21, 15)]
	[InlineData(SlotMachine.MachineType.WaysOne, 1, 375)]
	[InlineData(SlotMachine.MachineType.BlazingSevens, 1, 45)]
	public void ASpinCostsTheBetTimesTheMachinesMultiplier(SlotMachine.MachineType type, int lines, int price)
	{
		SlotMachine machine = SlotMachine.CreateMachine(type);
		machine.SetLineLevel(lines);
		Assert.Equal(price, machine.PlayPriceForBetLevel(15));
	}

	// With 1,000 credits the ladder is 1, 3, 4, 6, 15, 37, 67, 150: a machine starts at the fifth bet; up and down step
	// to the next bet and wrap round at either end.
	[Fact]
	public void BetUpAndDownStepThroughTheLadderAndWrapRound()
	{
		Ladder(1000);
		SlotsEngine engine = SlotsEngine.Instance;
		engine.SetMachine(SlotMachine.MachineType.ReelsOne);
		Assert.Equal(15, engine.betLevelSelection);
		engine.IncrementBet();
		Assert.Equal(37, engine.betLevelSelection);
		engine.SetMaxBetLevel();
		engine.IncrementBet();
		Assert.Equal(1, engine.betLevelSelection);
		engine.DecrementBet();
		Assert.Equal(150, engine.betLevelSelection);
		engine.DecrementBet();
		Assert.Equal(67, engine.betLevelSelection);
	}

	// The highest affordable bet is the top one whose price (x20) the credits cover; with none, the bet stays.
	[Theory]
	[InlineData(1000, true, 37)]
	[InlineData(10, false, 15)]
	public void TheHighestAffordableBetIsTheTopOneTheCreditsCover(int credits, bool found, int bet)
	{
		Ladder(credits);
		SlotsEngine engine = SlotsEngine.Instance;
		engine.SetMachine(SlotMachine.MachineType.ReelsOne);
		Assert.Equal(found, engine.SetHighestAffordableBet());
		Assert.Equal(bet, engine.betLevelSelection);
	}
}
