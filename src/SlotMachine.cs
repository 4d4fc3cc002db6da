using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class SlotMachine
{
	public enum SpinType {
		NONE = 0,
		NORMAL = 1,
		BONUS = 2,
		FREESPIN = 3,
		RESPIN = 4,
		TOURNAMENT = 5,
	}

	public enum MachineType
	{
		ReelsOne = 1,
		Stacked,
		Tumble,
		BlazingSevens,
		FiveStar,
		Knight,
		Pyramid,
		Starburst,
		AtlantisCity,
		BirthdayParty,
		Plato,
		Werewolf,
		Casino,
		Chicken,
		FortunateWheel,
		WaysOne,
		MysteryStacks, // new ways machine with random awards
		Age1,
		Age2,
		Age3,
		Age4,
		WealthGod,
		GoldenDragon,
	};

	#region constants
	public static string SYMBOL_WILD = "wi";
	public static string SYMBOL_SCATTER = "sc";
	public static string SYMBOL_FREESPIN = "bo"; // and we're back to bo.
	public static string SYMBOL_MINIGAME = "mg"; // and we're back to mg.
	public static string SYMBOL_KEY = "ky";
	public static string SYMBOL_POWER = "pu";
	public static string SYMBOL_BIBLE = "bi";
	public static string SYMBOL_XP = "xp";
	public static string SYMBOL_SPECIAL = "sp";
	public static string SYMBOL_JACKPOT = "jp";

	public static System.Random rand = new System.Random();

	// the twenty lines of a five-reel, three-row line machine, row by reel
	protected static readonly int[][] LINES_5X3 = new int[20][]
	{
		new int[5] { 1, 1, 1, 1, 1 },
		new int[5] { 0, 0, 0, 0, 0 },
		new int[5] { 2, 2, 2, 2, 2 },
		new int[5] { 0, 1, 2, 1, 0 },
		new int[5] { 2, 1, 0, 1, 2 },
		new int[5] { 0, 0, 1, 2, 2 },
		new int[5] { 2, 2, 1, 0, 0 },
		new int[5] { 1, 0, 0, 0, 1 },
		new int[5] { 1, 2, 2, 2, 1 },
		new int[5] { 1, 0, 1, 2, 1 },
		new int[5] { 1, 2, 1, 0, 1 },
		new int[5] { 0, 1, 0, 1, 0 },
		new int[5] { 2, 1, 2, 1, 2 },
		new int[5] { 1, 1, 0, 1, 1 },
		new int[5] { 1, 1, 2, 1, 1 },
		new int[5] { 0, 1, 1, 1, 0 },
		new int[5] { 2, 1, 1, 1, 2 },
		new int[5] { 0, 2, 0, 2, 0 },
		new int[5] { 2, 0, 2, 0, 2 },
		new int[5] { 0, 2, 2, 2, 0 }
	};

	// the mini-game's six steps, the values behind their four doors, as most machines have them
	protected static readonly int[][] STAIRWAY = new int[6][]
	{
		new int[4] { 2, 5, 5, 10 },
		new int[4] { 0, 3, 8, 10 },
		new int[4] { 0, 5, 10, 15 },
		new int[4] { 0, 0, 8, 10 },
		new int[4] { 0, 0, 0, 25 },
		new int[4] { 0, 0, 0, 50 }
	};

	protected static Type[] typeList = new Type[]
	{
		null, // no machine type "0"
		typeof(ReelsOneSlotMachine),
		typeof(StackedSlotMachine),
		typeof(TumblerSlotMachine),
		typeof(BlazingSevensSlotMachine),
		typeof(FiveStarSlotMachine),
		typeof(KnightSlotMachine),
		typeof(PyramidSlotMachine),
		typeof(StarburstSlotMachine),
		typeof(AtlantisSlotMachine),
		typeof(BirthdaySlotMachine),
		typeof(PlatoSlotMachine),
		typeof(WerewolfSlotMachine),
		typeof(CasinoSlotMachine),
		typeof(ChickenSlotMachine),
		typeof(FortunateWheelSlotMachine),
		typeof(WaysOneSlotMachine),
		typeof(MysteryStacksSlotMachine),
		typeof(Age1SlotMachine),
		typeof(Age2SlotMachine),
		typeof(Age3SlotMachine),
		typeof(Age4SlotMachine),
		typeof(WealthGodSlotMachine),
		typeof(GoldenDragonSlotMachine)
	};

	public static SlotMachine CreateMachine(MachineType mt)
	{
		return (SlotMachine)Activator.CreateInstance(SlotMachine.typeList[(int)mt]);
	}
	#endregion

	#region things
	public class Token {
		public SpinType spinType;
		public decimal betLevel = 1;
		public int lineLevel = 1;
		public Token(SpinType st, decimal bl, int ll) {
			this.spinType = st;
			this.betLevel = bl;
			this.lineLevel = ll;
		}
	}
	#endregion

	#region set in each machine
	protected abstract void InitMachineData();

	public MachineType type { get; protected set; }

	public int numberOfReels { get; protected set; }
	public int numberOfRows { get; protected set; }
	
	public string[][] reelsData { get; protected set; }

	public int[][] lineStrings { get; protected set; }
	public int numberOfLines { get { return this.lineStrings.Length; } }
	
	public bool waysPay { get; protected set; }

	// local bet multiplier
	public virtual decimal betBaseMult {
		get { return (decimal)this.lineLevelSelection; }
	}
	// the local bet multiplier applies to scatters, too
	protected virtual decimal scatterPayoutMult {
		get { return (decimal)this.spinLineLevel; }
	}
	// total spin cost if using the local machine multipliers
	public decimal currentPlayPrice {
		get { return SlotsEngine.Instance.betLevelSelection * this.betBaseMult; }
	}
	// total spin cost for a given bet level selection
	public decimal PlayPriceForBetLevel(decimal betLevel) { return betLevel * this.betBaseMult; }

	public System.Collections.Generic.Dictionary<string, int[]> payoutData { get; protected set; }
	public System.Collections.Generic.Dictionary<string, string> symbolFamilies { get; protected set; }
	public System.Collections.Generic.List<string> lineSymbols { get; protected set; }
	public System.Collections.Generic.List<string> allSymbols { get; protected set; }

	public decimal hitrateAvg { get; protected set; }
	public int freespinSymbolsToTrigger { get; protected set; }
	public decimal freespinHitrate { get; protected set; }
	public decimal freespinRTP { get; protected set; }
	public int minigameSymbolsToTrigger { get; protected set; }
	public decimal minigameHitrate { get; protected set; }
	public decimal minigameRTP { get; protected set; }

	public int[][] stairwayData { get; protected set; }

	#endregion

	
	#region core machine interface
	protected int currentReelData;
	protected int[] stops;
	protected string[,] slotResults;
	public bool jackpotHit;
	protected string[,] opponentResults;
	protected System.Collections.Generic.Queue<Token> tokens = new System.Collections.Generic.Queue<Token>();

	public SlotMachine()
	{
		this.payoutData = new System.Collections.Generic.Dictionary<string, int[]>();
		this.symbolFamilies = new System.Collections.Generic.Dictionary<string, string>();
		this.lineSymbols = new System.Collections.Generic.List<string>();
		this.allSymbols = new System.Collections.Generic.List<string>();
		this.InitMachineData();
		
		// initialize general
		this.spinType = SpinType.NONE;
		this.lineLevelSelection = this.numberOfLines; // start at the top bet level for game designers' sake (it's much easier to debug effects that way)
		
		// initialize state
		this.stops = new int[this.numberOfReels];
		this.reelsLocked = new bool[this.numberOfReels];
		this.symbolsLocked = new bool[this.numberOfReels,this.numberOfRows]; // haven't ever used partial locks
		this.slotResults = new string[this.numberOfReels,this.numberOfRows];
		this.opponentResults = new string[this.numberOfReels,this.numberOfRows];
		this.slotWinningSymbols = new bool[this.numberOfReels,this.numberOfRows];
		this.scatterWinningSymbols = new bool[this.numberOfReels,this.numberOfRows];
		this.lineCreditValues = new decimal[this.numberOfLines];
		this.lineWinningSymbols = new System.Collections.Generic.List<int[]>();
		for ( int i=0; i<this.numberOfLines; i++ ) {
			this.lineWinningSymbols.Add(new int[this.numberOfReels]);
		}
		this.waysWinningSymbols = new System.Collections.Generic.List<bool[,]>();
		for ( int i=0; i<this.numberOfRows; i++ ) {
			this.waysWinningSymbols.Add(new bool[this.numberOfReels,this.numberOfRows]);
		}

		for ( int r=0; r<this.numberOfReels; r++ ) {
			this.reelsLocked[r] = false;
			for ( int y=0; y<this.numberOfRows; y++ ) {
				this.symbolsLocked[r, y] = false;
			}
		}

		// initialize symbols & families
		foreach ( string[] reel in this.reelsData ) {
			foreach ( string s in reel ) {
				if ( !this.allSymbols.Contains(s) ) {
					this.allSymbols.Add(s);
					int trash;
					if ( int.TryParse(s, out trash) ) {
						this.lineSymbols.Add(s);
					}
				}
			}
		}
		this.allSymbols.Add(SYMBOL_POWER);
		this.allSymbols.Add(SYMBOL_XP);
		this.allSymbols.Add(SYMBOL_KEY);
		this.allSymbols.Add(SYMBOL_BIBLE);
		this.allSymbols.Add(SYMBOL_JACKPOT);
		this.lineSymbols.Sort(); // because the line wins are checked most-scarce-first
		foreach ( string k in this.payoutData.Keys ) {
			if ( !this.symbolFamilies.ContainsKey(k) ) {
				this.symbolFamilies.Add(k, k); // each payout contains its own family
			}
		}

		// setup initial results
		this.SetSlotResults();

		// setup sampling
		this.ResetSampling();
	}

	public virtual bool IsLineSymbol(string symbol) { return this.lineSymbols.Contains(symbol); }
	public virtual bool IsWild(string symbol) { return symbol == SlotMachine.SYMBOL_WILD; }
	public virtual bool IsSymbolAvailable(string symbol) { return this.allSymbols.Contains(symbol); }
	public virtual string RandomLineSymbol() { return this.lineSymbols[RandomSet.singleInRange(0, this.lineSymbols.Count - 1)]; }

	
	
	// token queue state
	public int GetTokenCount(SpinType st)
	{
		int i=0;
		foreach ( Token t in this.tokens )
			if ( t.spinType == st ) ++i;
				
		return i;
	}
	// token queue functions
	public void InsertToken(SpinType st, decimal bl, int count=1) { for (;count>0;--count) this.tokens.Enqueue(new Token(st, bl, this.lineLevelSelection)); }
	public SpinType NextToken() { return (tokens.Count > 0) ? this.tokens.Peek().spinType : SpinType.NONE; }
	

	// general interface

	// general machine state
	public SpinType spinType { get; protected set; }
	public decimal spinBetLevel { get; protected set; }
	public int spinLineLevel { get; protected set; }
	
	public int lineLevelSelection { get; protected set; }
	public void SetLineLevel(int lev) {
		if ( SlotsEngine.Instance.betSelectionLocked ) return;
		this.lineLevelSelection = Math.Max(lev % (this.numberOfLines + 1), 1); // required
		MonoSingleton<GameControlUI>.Instance.UpdateBetInfoLabels();
	}
	public void IncrementLines() { this.SetLineLevel(this.lineLevelSelection+1); }
	public void DecrementLines() { this.SetLineLevel(this.lineLevelSelection-1); }

	public bool[] reelsLocked { get; protected set; }
	public bool[,] symbolsLocked { get; protected set; }

	// current spin state

	// reel & result data	
	public bool[,] slotWinningSymbols { get; protected set; }
	// symbol counts
	public int numScatterSymbols { get; protected set; }
	public int numFreespinSymbols { get; protected set; }
	public int numMinigameSymbols { get; protected set; }
	public int numWildSymbols { get; protected set; }
	public int numRubySymbols { get; protected set; }
	public int nearHitAfterReel { get; protected set; }

	// payout basis
	public decimal[] lineCreditValues { get; protected set; }
	
	public System.Collections.Generic.List<int[]> lineWinningSymbols { get; protected set; }
	public System.Collections.Generic.List<bool[,]> waysWinningSymbols { get; protected set; }

	//The value per bet (not per bet mult).
	public bool[,] scatterWinningSymbols { get; protected set; }
	public decimal scatterCreditValue { get; protected set; }

	public decimal freespinHitCreditValue { get; protected set; }
	public decimal minigameHitCreditValue { get; protected set; }
	public decimal minigameCreditValue { get; set; }
	
	// post-reel events
	public int freespinsGained { get; protected set; }
	public bool freespinFeatureTriggered { get; protected set; }
	public bool minigameFeatureTriggered { get; protected set; }
	// final payout info
	public decimal creditWinningsMult { get; protected set; }
	public decimal finalCreditPayout { get; protected set; }
	public decimal lastWin { get; protected set; }
	public bool bigWin { get; protected set; }
	// bonus state
	public decimal totalFreespinPayout { get; protected set; }


	// sampling
	public decimal sampleSpend { get; protected set; }
	// mg
	public int sampleMG_Spins { get; protected set; }
	public int sampleMG_Hits { get; protected set; }
	public decimal sampleMG_Win { get; protected set; }
	public int sampleMG_PriTrigs { get; protected set; }
	public int sampleMG_SecTrigs { get; protected set; }
	public decimal sampleMG_SecWin { get; protected set; }
	public int sampleMG_Respins { get; protected set; }
	public int sampleMG_RespinHits { get; protected set; }
	public decimal sampleMG_RespinWin { get; protected set; }
	public int sampleMG_RespinPriTrigs { get; protected set; }
	public int sampleMG_RespinSecTrigs { get; protected set; }
	public decimal sampleMG_RespinSecWin { get; protected set; }
	// fg
	public int sampleFG_Spins { get; protected set; }
	public int sampleFG_Hits { get; protected set; }
	public decimal sampleFG_Win { get; protected set; }
	public int sampleFG_PriTrigs { get; protected set; }
	public int sampleFG_SecTrigs { get; protected set; }
	public decimal sampleFG_SecWin { get; protected set; }
	public int sampleFG_Respins { get; protected set; }
	public int sampleFG_RespinHits { get; protected set; }
	public decimal sampleFG_RespinWin { get; protected set; }
	public int sampleFG_RespinPriTrigs { get; protected set; }
	public int sampleFG_RespinSecTrigs { get; protected set; }
	public decimal sampleFG_RespinSecWin { get; protected set; }

	
	
	// spin order user interface
	public virtual void RunMachineReelsSpinning()
	{
		if ( !this.LoadNextToken() ) // no spins to run
			return;

		this.AnalyzeRNGControl(); // plan forcing of the spin result

		do {
			this.PrepMachine();
			if ( this.spinType == SpinType.BONUS ) this.SetBonusSpinResults();
			else                                   this.SetSlotResults();

			if ( this.spinType == SpinType.TOURNAMENT ) this.WipeBonusSymbols();
			
			this.Tally(); // this will re-tally all symbol sets and lines

			this.TestRNGControl();
		} while ( this.rngRetriesLeft >= 0 );
	}
	public virtual void RunMachineReelsStopped()
	{
		this.ActuateResults();
	}
	public virtual void RunMachinePayout()
	{
		this.SetFinalPayout();
		this.SetBigWin();
		this.LogHistory();
		this.LogSample();
	}


	
	// all of these for updating game data based on the current results
	protected virtual bool LoadNextToken()
	{
		if ( this.tokens.Count == 0 ) return false;
		
		Token t = this.tokens.Dequeue();
		this.spinType = t.spinType;
		this.spinBetLevel = t.betLevel;
		this.spinLineLevel = t.lineLevel;
		
		return ( this.spinType != SpinType.NONE );
	}
	protected virtual void AnalyzeRNGControl()
	{
		this.control = SpinControl.NATURAL;
		this.rngRetriesLeft = -1;

		if ( this.spinType != SpinType.NORMAL ) // all of these forcing mechanisms should only apply to normal spins
			return;

		// bleed away high balances
		if ( this.highBalanceLoss() ) {
			this.control |= SpinControl.FORCE_LOSS;
		}
		// power spin losses
		if ( SlotsRNGGod.powerSpinLoss() ) {
			this.control |= SpinControl.FORCE_LOSS;
		}
		// all of the early-run control
		this.control |= runFTUX();
		this.rngRetriesLeft = 1; // allows every other function to alter retries
	}
	protected virtual void PrepMachine()
	{
		this.currentReelData = 0;
		this.finalCreditPayout = 0;
		if ( this.spinType != SpinType.FREESPIN ) this.totalFreespinPayout = 0; // reset at normals or respins
	}
	
	protected virtual void SetSlotResults()
	{
		// stops/results
		this.numRubySymbols = this.numWildSymbols = this.numMinigameSymbols = this.numFreespinSymbols = this.numScatterSymbols = 0;
		for ( int r=0; r<this.numberOfReels; r++ ) {
			string[] reel = this.reelsData[r + (this.currentReelData * this.numberOfReels)];
			this.stops[r] = RandomSet.singleInRange(0, reel.Length-1);
			for ( int y=0; y<this.numberOfRows; y++ ) {
				this.slotResults[r, y] = reel[ (y + this.stops[r]) % reel.Length ];
				if ( this.slotResults[r,y] == SlotMachine.SYMBOL_SCATTER )      this.numScatterSymbols  += 1;
				if ( this.slotResults[r,y] == SlotMachine.SYMBOL_FREESPIN )     this.numFreespinSymbols += 1;
				if ( this.slotResults[r,y] == SlotMachine.SYMBOL_MINIGAME )     this.numMinigameSymbols += 1;
				if ( this.slotResults[r,y] == SlotMachine.SYMBOL_WILD )         this.numWildSymbols     += 1;
				if ( this.slotResults[r,y] == SlotMachine.SYMBOL_XP )           this.numRubySymbols     += 1;
				this.slotWinningSymbols[r, y] = false;
				this.scatterWinningSymbols[r, y] = false;
			}
		}
	}
	protected virtual void SetBonusSpinResults()
	{
		// stops/results
		this.numRubySymbols = this.numWildSymbols = this.numMinigameSymbols = this.numFreespinSymbols = this.numScatterSymbols = 0;
		for ( int r=0; r<this.numberOfReels; r++ ) {
			string[] reel = this.reelsData[r + (this.currentReelData * this.numberOfReels)];
			this.stops[r] = RandomSet.singleInRange(0, reel.Length-1);
			for ( int y=0; y<this.numberOfRows; y++ ) {
				string s = reel[ (y + this.stops[r]) % reel.Length ];
				if ( s == SlotMachine.SYMBOL_FREESPIN || s == SlotMachine.SYMBOL_MINIGAME || s == SlotMachine.SYMBOL_XP ) s = this.RandomLineSymbol();
				this.slotResults[r, y] = s;
				
				if ( this.slotResults[r,y] == SlotMachine.SYMBOL_SCATTER )      this.numScatterSymbols  += 1;
				if ( this.slotResults[r,y] == SlotMachine.SYMBOL_WILD )         this.numWildSymbols     += 1;
				this.slotWinningSymbols[r, y] = false;
				this.scatterWinningSymbols[r, y] = false;
			}
		}

		if ( SlotsEngine.Instance.bonusSpinWinnings > SlotsEngine.Instance.bonusSpinMaxWinnings )
		{
			this.SetLoss();
		}
		else
		{
			if ( UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f )// 50% chance of being higher
			{
				this.SetLoss();
				this.AddLineWin (4,0,this.lineSymbols.Count - 1, 0.0f);
			}
			this.SetMaxLineLength (4);
		}
	}
	public virtual void Tally()
	{
		this.TallyLines();
		this.TallyScatter();
		this.TallyFreespinFeature();
		this.TallyMinigameFeature();
		this.SetMultiplier();
		this.SetNearHit();
	}
	protected virtual void TallyLines()
	{
		if ( this.waysPay ) this.TallyWays();
		else {
			for ( int i=0; i<this.numberOfLines; i++ ) {
				this.lineCreditValues[i] = ( i < this.spinLineLevel ) ? this.GetLineValue(this.lineStrings[i], this.lineWinningSymbols[i]) : 0;
			}
		}
	}
	protected virtual decimal GetLineValue(int[] line, int[] winningSymbols)
	{
		int r;
		decimal ret = 0;
		string firstSym = this.slotResults[0,line[0]];
		for ( r=0; r<this.numberOfReels; r++ )
			winningSymbols[r] = -1;
		if ( !this.IsLineSymbol(firstSym) && !this.IsWild(firstSym) ) return 0; // no wins
		r = 1; // at least one is already found
		// adopt the first symbol as temporary win priority, then run for a speciffic match through the line
		int wilds = 0;
		if ( this.IsWild(firstSym) ) { // is a wild, not a family line symbol
			firstSym = SlotMachine.SYMBOL_WILD;
			++wilds; // first reel counts as one wild for total payout symbol of first non-wild symbol
		}
		for ( ; r<this.numberOfReels; r++ ) { // start at the second reel (r=1 from above "int r=0")
			string nextSym = this.slotResults[r, line[r]];
			if ( !this.IsLineSymbol(nextSym) && !this.IsWild(nextSym) ) break; // chain ends with first non-match
			if ( this.IsWild(nextSym) ) wilds += 1; // line counter
			else if ( nextSym == firstSym || this.IsWild(firstSym) ) { // matches current priority
				firstSym = nextSym;
				// the third case, where the first symbol is wild and the second appears not yet to break the line
				// is accounted for with the initial wild addition above and the first-wild check before this else-if
				// ... the last wild in a line will either be accounted for here or wild priority holds anyway
			}
			else if ( this.symbolFamilies[nextSym] == this.symbolFamilies[firstSym] ) { // is in the same family
				firstSym = this.symbolFamilies[firstSym];
			}
			else {
				break; // chain ends with last match
			}
		}
		if ( r > 1 ) { // at least 2 matches, starting from first
			// get payout level using as many wilds as we found
			string payString = firstSym;
			for ( int w=0; w<wilds; w++ ) payString += SlotMachine.SYMBOL_WILD;
			if ( !this.payoutData.ContainsKey(payString) ) payString = firstSym; // ignore wilds if they're not in the pay chart
			// calculate payout
			ret = (decimal)this.payoutData[payString][r-2] * this.spinBetLevel;
		}
		if ( ret > 0 ) {
			// set win symbols
			for ( int i=0; i<r; i++ ) {
				this.slotWinningSymbols[i,line[i]] = true;
				winningSymbols[i] = line[i];
			}
		}
		return ret;
	}
	protected virtual void TallyScatter()
	{
		this.scatterCreditValue = 0;
		if ( this.numScatterSymbols < 2 ) return;
		this.scatterCreditValue = (decimal)this.payoutData[SlotMachine.SYMBOL_SCATTER][this.numScatterSymbols-2] * this.spinBetLevel * this.scatterPayoutMult;
		
		if ( this.scatterCreditValue > 0 ) { // got a win
			// set win symbols
			for ( int r=0; r<this.numberOfReels; r++ )
				for ( int y=0; y<this.numberOfRows; y++ )
					if ( this.slotResults[r, y] == SlotMachine.SYMBOL_SCATTER )
						this.slotWinningSymbols[r, y] = this.scatterWinningSymbols[r, y] = true;
		}
	}
	protected virtual void TallyFreespinFeature()
	{
		this.freespinsGained = 0;
		this.freespinHitCreditValue = 0;
		if ( ( this.freespinFeatureTriggered = (this.numFreespinSymbols >= this.freespinSymbolsToTrigger) ) == false )
			return;
		if ( this.spinType == SpinType.FREESPIN ) // you can't retrigger in a free spin...
			this.freespinFeatureTriggered = false;

		// granted freespins -always 10
		this.freespinsGained = 10;
		this.freespinHitCreditValue = (decimal)this.payoutData[SlotMachine.SYMBOL_FREESPIN][this.numFreespinSymbols-2] * this.spinBetLevel * this.scatterPayoutMult;
		

		// set win symbols
		for ( int r=0; r<this.numberOfReels; r++ )
			for ( int y=0; y<this.numberOfRows; y++ )
				if ( this.slotResults[r, y] == SlotMachine.SYMBOL_FREESPIN )
					this.slotWinningSymbols[r, y] = this.scatterWinningSymbols[r, y] = true;
		
	}
	protected virtual void TallyMinigameFeature()
	{
		this.minigameCreditValue = this.minigameHitCreditValue = 0;
		if ( ( this.minigameFeatureTriggered = (this.numMinigameSymbols >= this.minigameSymbolsToTrigger) ) == false )
			return;
		this.minigameHitCreditValue = (decimal)this.payoutData[SlotMachine.SYMBOL_MINIGAME][this.numMinigameSymbols-2] * this.spinBetLevel * this.scatterPayoutMult;

		// set win symbols
		for ( int r=0; r<this.numberOfReels; r++ )
			for ( int y=0; y<this.numberOfRows; y++ )
				if ( this.slotResults[r, y] == SlotMachine.SYMBOL_MINIGAME )
					this.slotWinningSymbols[r, y] = this.scatterWinningSymbols[r, y] = true;
	}
	protected virtual void TallyWays()
	{
		for ( int l=0; l<this.lineCreditValues.Length; l++ ) { // this is essentially lines
			this.lineCreditValues[l] = 0;
			for ( int r=0; r<this.numberOfReels; r++ ) {
				for ( int y=0; y<this.numberOfRows; y++ ) {
					this.waysWinningSymbols[l][r,y] = false;
				}
			}
		}
		int l2 = 0; // l2 is now the total number of "lines"
		System.Collections.Generic.List<string> firstsymbols = new System.Collections.Generic.List<string>();
		for ( int y=0; y<this.numberOfRows; y++ ) { // list instances of all possible first wins
			if ( this.IsLineSymbol(this.slotResults[0, y]) && !firstsymbols.Contains(this.slotResults[0, y]) ) {
				firstsymbols.Add(this.slotResults[0, y]);
			}
		}

		foreach ( string s in firstsymbols ) { // list all win possibilities for each solo first
			int ways = 0;
			int r;
			for ( r=0; r<this.numberOfReels; r++ ) {
				int rowmatches = 0;
				for ( int y=0; y<this.numberOfRows; y++ ) {
					if ( this.slotResults[r,y] == s || this.IsWild(this.slotResults[r,y]) ) {
						rowmatches += 1;
					}
				}
				if ( rowmatches == 0 ) break;
				else ways = ( ways == 0 ) ? rowmatches : ways * rowmatches;
			}
			if ( r > 1 && this.payoutData[s][r-2] > 0 ) { // calculate the payout for this instance
				this.lineCreditValues[l2] = (decimal)(this.payoutData[s][r-2] * ways) * this.spinBetLevel;
				
				// set win symbols
				for ( int r3=0; r3<r; r3++ ) {
					for ( int y=0; y<this.numberOfRows; y++ ) {
						if ( this.slotResults[r3,y] == s || this.IsWild(this.slotResults[r3,y]) ) {
							this.slotWinningSymbols[r3, y] = this.waysWinningSymbols[l2][r3,y] = true;
						}
					}
				}
				l2 += 1;
			}
		}
	}
	protected virtual void SetMultiplier()
	{
		this.creditWinningsMult = 1;
		if ( SlotsEngine.Instance.power_up_active && this.spinType == SpinType.NORMAL )
			this.creditWinningsMult = SlotsEngine.Instance.power_up_mult;
	}
	protected virtual void SetNearHit()
	{
		this.nearHitAfterReel = this.numberOfReels;
		int fsyms = 0;
		int mgsyms = 0;
		for ( int r=0; r<this.numberOfReels-1; r++ ) { // -1 because there's always at least one more reel to spin
			for ( int y=0; y<this.numberOfRows; y++ ) {
				if ( this.slotResults[r,y] == SYMBOL_FREESPIN ) fsyms += 1;
				if ( this.slotResults[r,y] == SYMBOL_MINIGAME ) mgsyms += 1;
			}
			
			if ( ( fsyms == this.freespinSymbolsToTrigger - 1 && fsyms > 0)
			    || ( mgsyms == this.minigameSymbolsToTrigger - 1 && mgsyms > 0 && r<3 ) ) { // only allow mgs to be near hit 3x
				this.nearHitAfterReel = r;
				break;
			}
		}
	}
	protected virtual void TestRNGControl()
	{
		if ( this.rngRetriesLeft <= -1 ) return;

		bool result = this.scatterCreditValue > 0; // start any win tallying with any scatter win
		for ( int l=0; !result && l<this.numberOfLines; result |= this.lineCreditValues[l]>0, l++ ) ; // add line wins and use them if any exist
		
		if ( ((int)this.control & (int)SpinControl.GUARANTEE_HIT) > 0 ) {
			if ( result ) {
				this.rngRetriesLeft = 0; // you got what you want, but no more retries
			}
			else {
				this.rngRetriesLeft += 1; // chug away
			}
		}
		// deciding on exit conditions *if* the above guarantee doesn't apply
		else if ( ((int)this.control & (int)SpinControl.DESIRE_MISS) > 0 ) { // the one inverse case
			if ( !result ) this.rngRetriesLeft = 0;
		}
		else if ( ((int)this.control & (int)SpinControl.DESIRE_HIT) > 0 ) {
			if ( result ) this.rngRetriesLeft = 0;
		}
		
		// modify retries for forced-loss spins
		if ( ((int)this.control & (int)SpinControl.FORCE_LOSS) > 0 && result ) { // this forced loss could not be avoided
			this.rngRetriesLeft += 1; // not desired: try, try, try again
		}

		// avoid infinite retries
		if ( (int)this.control == 0 ) this.rngRetriesLeft = 0;

		this.rngRetriesLeft--;
	}
	protected virtual void ActuateResults()
	{
		if ( this.freespinsGained > 0 ) this.InsertToken(SpinType.FREESPIN, this.spinBetLevel, this.freespinsGained);
	}
	protected virtual void SetFinalPayout()
	{
		this.finalCreditPayout = 0;
		foreach ( decimal lineCredits in this.lineCreditValues )
			this.finalCreditPayout += lineCredits;
		this.finalCreditPayout += this.scatterCreditValue;
		this.finalCreditPayout += this.freespinHitCreditValue;
		this.finalCreditPayout += this.minigameHitCreditValue;
		this.finalCreditPayout += this.minigameCreditValue;
		this.finalCreditPayout *= this.creditWinningsMult;

		if ( this.finalCreditPayout > 0 ) this.lastWin = this.finalCreditPayout;
		if ( this.spinType == SpinType.FREESPIN ) this.totalFreespinPayout += this.finalCreditPayout;
		if ( this.spinType == SpinType.BONUS ) 
		{
			SlotsEngine.Instance.bonusSpinWinnings += this.finalCreditPayout;
		}
	}
	protected virtual void SetBigWin()
	{
		// winning spin
		//Set high values to trigger the big win effect on a more regular basis.
		this.bigWin = ( (this.spinType == SpinType.NORMAL || this.spinType == SpinType.RESPIN)
		               && this.finalCreditPayout >= 6 * this.spinBetLevel * this.betBaseMult );
		if ( this.freespinFeatureTriggered ) this.bigWin = false;
	}
	protected virtual void LogHistory()
	{
		if ( this.spinType != SpinType.NORMAL ) return;
		
		this.hitrateAdd(this.finalCreditPayout > 0 || this.freespinFeatureTriggered || this.minigameFeatureTriggered);
		if ( this.freespinFeatureTriggered ) this.hitFreespin();
		if ( this.minigameFeatureTriggered ) this.hitMinigame();
		this.advanceHistories();
	}
	protected virtual void LogSample()
	{
		if ( this.spinType == SpinType.BONUS || this.spinType == SpinType.TOURNAMENT ) return;

		
		if ( this.spinType == SpinType.NORMAL ) { // starting all trigger/win logging from original spins
			this.sampleSpend += (this.spinBetLevel * this.betBaseMult);
			this.sampleMG_Spins += 1;
			if ( this.finalCreditPayout > 0 || this.freespinFeatureTriggered || this.minigameFeatureTriggered ) {
				this.sampleMG_Hits += 1;
			}
			decimal win = (this.minigameCreditValue + this.minigameHitCreditValue) * this.creditWinningsMult;
			this.sampleMG_Win += this.finalCreditPayout - win;
			this.sampleMG_SecWin += win;
			if ( this.freespinFeatureTriggered ) this.sampleMG_PriTrigs += 1;
			if ( this.minigameFeatureTriggered ) this.sampleMG_SecTrigs += 1;
		}
		if ( this.spinType == SpinType.RESPIN ) {
			this.sampleMG_Respins += 1;
			if ( this.finalCreditPayout > 0 || this.freespinFeatureTriggered || this.minigameFeatureTriggered ) {
				this.sampleMG_RespinHits += 1;
			}
			decimal rwin = (this.minigameCreditValue + this.minigameHitCreditValue) * this.creditWinningsMult;
			this.sampleMG_RespinWin += this.finalCreditPayout - rwin;
			this.sampleMG_RespinSecWin += rwin;
			if ( this.freespinFeatureTriggered ) this.sampleMG_RespinPriTrigs += 1;
			if ( this.minigameFeatureTriggered ) this.sampleMG_RespinSecTrigs += 1;
		}
		
		if ( this.spinType == SpinType.FREESPIN ) {
			this.sampleFG_Spins += 1;
			if ( this.finalCreditPayout > 0 || this.numFreespinSymbols >= this.freespinSymbolsToTrigger || this.minigameFeatureTriggered ) {
				this.sampleFG_Hits += 1;
			}
			decimal fgwin = (this.minigameCreditValue + this.minigameHitCreditValue) * this.creditWinningsMult;
			this.sampleFG_Win += this.finalCreditPayout - fgwin;
			this.sampleFG_SecWin += fgwin;
			if ( this.numFreespinSymbols >= this.freespinSymbolsToTrigger ) this.sampleFG_PriTrigs += 1;
			if ( this.minigameFeatureTriggered ) this.sampleFG_SecTrigs += 1;
		}
	}
	#endregion
	
	#region force results
	
	public virtual void SetSymbol(int reel, int row, string symbol)
	{
		if ( !this.allSymbols.Contains(symbol) ) return;
		
		// update symbol count
		if ( this.slotResults[reel, row] == SYMBOL_FREESPIN ) this.numFreespinSymbols -= 1;
		if ( this.slotResults[reel, row] == SYMBOL_MINIGAME ) this.numMinigameSymbols -= 1;
		if ( this.slotResults[reel, row] == SYMBOL_SCATTER )  this.numScatterSymbols  -= 1;
		if ( this.slotResults[reel, row] == SYMBOL_WILD )     this.numWildSymbols     -= 1;
		if ( this.slotResults[reel, row] == SYMBOL_XP )       this.numRubySymbols     -= 1;
		
		// change symbol
		this.slotResults[reel, row] = symbol;
		
		// update symbol count again
		if ( symbol == SYMBOL_FREESPIN ) this.numFreespinSymbols += 1;
		if ( symbol == SYMBOL_MINIGAME ) this.numMinigameSymbols += 1;
		if ( symbol == SYMBOL_SCATTER )  this.numScatterSymbols  += 1;
		if ( symbol == SYMBOL_WILD )     this.numWildSymbols     += 1;
		if ( symbol == SYMBOL_XP )       this.numRubySymbols     += 1;
		
		// all wins are reset by the owning function
	}
	// avoid auto-triggers by replacing feature symbols (normal symbols only, not wins)
	public virtual void WipeBonusSymbols()
	{
		for ( int r=0; r<this.numberOfReels; r++ ) {
			for ( int y=0; y<this.numberOfRows; y++ ) {
				if ( this.slotResults[r, y] == SlotMachine.SYMBOL_FREESPIN || this.slotResults[r, y] == SlotMachine.SYMBOL_MINIGAME ) this.SetSymbol(r, y, this.RandomLineSymbol());
			}
		}
	}
	// force-loss utility
	public virtual void SetLoss()
	{
		this.WipeBonusSymbols();
		RandomSet s = new RandomSet();
		s.addIntRange(0, this.lineSymbols.Count-1);
		for ( int r=0; r<2; r++ ) { // reels one and two
			for ( int y=0; y<this.numberOfRows; y++ ) {
				this.SetSymbol(r, y, this.lineSymbols[s.roll(false)]); // no wild result-- it can be any random symbol in this model
			}
		}
	}
	public virtual void SetMaxLineLength(int n)
	{
		// this is written especially for instances where we wish to *only* create wins of between 3 and n length
		RandomSet s = new RandomSet();
		s.addIntRange(0, this.lineSymbols.Count-1);

		//Ensure that the Nth line symbols don't match the N+1 line symbols
		for ( int y=0; y<this.numberOfRows; y++ ) {
			s.use(this.lineSymbols.IndexOf(this.slotResults[n-1, y]));
			if (IsWild(this.slotResults[n-1, y]))
			{
				this.SetSymbol(n-1, y, this.lineSymbols[s.roll(false)]);
			}
		}

		// fill N+1 reel
		for ( int y=0; y<this.numberOfRows; y++ ) {
			this.SetSymbol(n, y, this.lineSymbols[s.roll(false)]);
		}
	}
	// avoid losses by creating a win
	// note: this should not replace an existing line in an important way, but it is only called on complete losses, so there isn't much chance of replacing a wild line and messing up wild results
	public virtual void AddLineWin(int length, int minSymbolIndex, int maxSymbolIndex, float wildRate)
	{
		int sym = RandomSet.singleInRange(minSymbolIndex, maxSymbolIndex); // symbol index
		int ln = RandomSet.singleInRange(0, this.spinLineLevel - 1); // LINE level index among the played lines
		for ( int r=0; r<length; r++ ) { // fill line with selected symbol
			this.SetSymbol(r, this.lineStrings[ln][r], (UnityEngine.Random.Range(0.0f, 1.0f)<wildRate && r<(length-1))? SlotMachine.SYMBOL_WILD : this.lineSymbols[sym]);
		}
	}
	public virtual void AddMinigameScatter() { // called only in normal-normal state
		if ( !this.allSymbols.Contains(SlotMachine.SYMBOL_MINIGAME) ) return;
		while ( this.numMinigameSymbols < this.minigameSymbolsToTrigger ) {
			// reject low quality symbol by overriding it
			this.SetSymbol(RandomSet.singleInRange(0, this.numberOfReels - 1), RandomSet.singleInRange(0, this.numberOfRows - 1), SlotMachine.SYMBOL_MINIGAME);
		}
	}
	public virtual void AddFreespinScatter() { // called only in normal-normal state
		if ( !this.allSymbols.Contains(SlotMachine.SYMBOL_FREESPIN) ) return;
		if ( this.spinType == SpinType.FREESPIN ) return;
		while ( this.numFreespinSymbols < this.freespinSymbolsToTrigger ) {
			this.SetSymbol(RandomSet.singleInRange(0, this.numberOfReels - 1), RandomSet.singleInRange(0, this.numberOfRows - 1), SlotMachine.SYMBOL_FREESPIN);
		}
	}
	public virtual void AddScatter()
	{
		if ( !this.allSymbols.Contains(SlotMachine.SYMBOL_SCATTER) ) return;
		while ( this.numScatterSymbols < 3 ) {
			this.SetSymbol(RandomSet.singleInRange(0, this.numberOfReels - 1), RandomSet.singleInRange(0, this.numberOfRows - 1), SlotMachine.SYMBOL_SCATTER); // always scatter
		}
	}
	public virtual void SetWildCount(int count)
	{
		if ( !this.allSymbols.Contains(SlotMachine.SYMBOL_WILD) ) return;
		while ( this.numWildSymbols < count ) {
			this.SetSymbol(RandomSet.singleInRange(0, this.numberOfReels - 1), RandomSet.singleInRange(0, this.numberOfRows - 1), SlotMachine.SYMBOL_WILD);
		}
	}



	// AddGameFeatureSymbol() takes as many steps as it can to add a game feature symbol, alternately to AddMinigameScatter()
	public virtual bool AddGameFeatureSymbol(string symbol)
	{
		RandomSet s = new RandomSet();
		for ( int r=0; r<numberOfReels; r++ ) {
			for ( int y=0; y<numberOfRows; y++ ) {
				if ( !this.slotWinningSymbols[r,y] )
					s.add(r * numberOfRows + y, 1); // avoid loser position
			}
		}
		if ( s.count() > 0 ) {
			int roll = s.roll(false);
			int r = roll / numberOfRows;
			int y = roll % numberOfRows;
			SetSymbol(r, y, symbol);
			return this.slotWinningSymbols[r,y] = this.scatterWinningSymbols[r,y] = true;
		}
		return false;
	}
	public virtual void AddJackpotSymbols(int count)
	{
		this.jackpotHit = false;
		if ( count >= numberOfReels ) {
			count = this.numberOfReels;
			this.jackpotHit = true;
		}
		
		RandomSet reels = new RandomSet();
		reels.addIntRange(0, numberOfReels-1);
		
		RandomSet rows = new RandomSet();
		rows.addIntRange(0, numberOfRows-1);
		
		for ( ; count>0; count-- ) {
			int r = reels.roll(false); // select reel
			
			rows.reset(); // avoid overwriting jp and previous symbols
			if ( !this.jackpotHit ) for ( int y=0; y<numberOfRows; y++ ) { if ( this.slotWinningSymbols[r,y] ) rows.use(y); }
			if ( rows.count() > 0 ) { // only replace worthless symbols
				int row = rows.roll(false);
				this.SetSymbol(r, row, SlotMachine.SYMBOL_JACKPOT);
				if ( this.jackpotHit ) // all jp symbols are always winning jp symbols
					this.slotWinningSymbols[r,row] = this.scatterWinningSymbols[r,row] = true;
			}
		}
	}
	#endregion


	#region utility
	/// <summary>
	/// Gets the symbol at the desired position, ignoring any wins and simply scrolling normally.
	/// </summary>
	/// <param name="reel">Reel index.</param>
	/// <param name="row">Row index.</param>
	public virtual string GetSymbol(int reel,int row)
	{
		if ( row >=0 && row < numberOfRows ) {
			return slotResults[reel,row];
		}
		string[] data = reelsData[reel + (currentReelData * numberOfReels)];
		row += stops[reel];
		while ( row < 0 ) row += data.Length;
		return data[row % data.Length];
	}
	
	public virtual decimal calcMinigameWinnings(decimal win, bool trunc=false) { // payout is based on original bet amount, not total win!
		// translate win amount into minigame winnings [expectation, should be LERPed]
		// returns MINIGAME PAYOUTS in CENTS(\u00A2)
		/*****************************************
		Everything comes through here:
			FG scatter,
			FG respin scatter,
			MG scatter,
			MG respin scatter
		******************************************/
		decimal ex = this.minigameHitrate * this.minigameRTP * this.spinBetLevel * this.scatterPayoutMult;
		decimal result = win * ex;

		if ( result < 10 ) return Math.Floor(result * 10)/10;
		decimal mult = 1;
		while ( result >= 100 ) {
			result /= 10;
			mult *= 10;
		}
		
		// random rounding for room scale
		decimal dec = result - Math.Floor(result);
		if ( !trunc && (decimal)rand.NextDouble() < dec ) result += 1; // only try rounding if abandoning the end of the number is unexpected (1dec<=>99)
		return Math.Floor(result) * mult; // this truncates all but 2 sig figs
	}
	#endregion


	#region history data
	protected virtual void hitFreespin()
	{
		freespinHistory.Add(0);
	}
	protected virtual bool isLowFreespin()
	{
		return this.historyFresh <= 0 && this.freespinHistory.Count < 1;
	}
	protected virtual bool isHighFreespin() {
		return this.freespinHistory.Count > 2;
	}
	protected virtual void hitMinigame()
	{
		minigameHistory.Add(0);
	}
	protected virtual bool isLowMinigame()
	{
		return this.historyFresh <= 0 && this.minigameHistory.Count < 1;
	}
	protected virtual bool isHighMinigame() {
		return this.minigameHistory.Count > 2;
	}
	protected virtual void advanceHistories()
	{
		if ( this.historyFresh > 0 ) this.historyFresh -= 1;
		decimal fsForgetSpins = freespinHitrate * 1.5m; // decimal conversion by literal "m"
		decimal rsForgetSpins = minigameHitrate * 1.5m;
		if ( App.Player.level <= SlotsRNGGod.maxFTUXLevel ) {
			int FTUXforget = 30;
			rsForgetSpins = FTUXforget;
			fsForgetSpins = FTUXforget;
		}
		for ( int i=this.freespinHistory.Count-1; i>=0; i-- ) {
			if ( (decimal)++this.freespinHistory[i] >= fsForgetSpins ) this.freespinHistory.RemoveAt(i);
		}
		for ( int i=this.minigameHistory.Count-1; i>=0; i-- ) {
			if ( (decimal)++this.minigameHistory[i] >= rsForgetSpins ) this.minigameHistory.RemoveAt(i);
		}
	}
	#endregion


	#region hitrate & threshold data
	protected enum SpinControl {
		NATURAL                  = 0,
		DESIRE_FREESPIN          = 0x1,
		DESIRE_MINIGAME          = 0x2,
		DESIRE_HIT               = 0x4,
		DESIRE_NO_MINIGAME       = 0x8,
		DESIRE_NO_FREESPIN       = 0x10,
		DESIRE_MISS              = 0x20,
		FORCE_LOSS               = 0x40,
		GUARANTEE_HIT            = 0x80, // FTUX uses this to assert at least one guaranteed win
	};
	protected SpinControl control;
	protected int rngRetriesLeft;
	
	protected int hitrateWindow = 35;
	protected int hitrateFresh = 10;
	protected decimal hitrateHighLimit = 1.2m;// will not hit more than 20% above innate hitrate rate
	protected decimal hitrateLowLimit  = 0.85m;// will not hit less than 85% of innate hitrate rate
	protected System.Collections.Generic.List<int> hitrateHits = new System.Collections.Generic.List<int>();
	protected System.Collections.Generic.List<int> hitrateMisses = new System.Collections.Generic.List<int>();
	protected virtual void hitrateAdd(bool didhit) { // run this every spin, checking user bet > all machine bet
		if ( this.spinLineLevel < this.numberOfLines ) {
			return;
		}
		for ( int i=hitrateHits.Count-1; i>=0; i-- ) { // purge old data
			int ret = ++hitrateHits[i];
			if ( ret >= this.hitrateWindow ) {
				this.hitrateHits.RemoveAt(i);
			}
		}
		for ( int i=hitrateMisses.Count-1; i>=0; i-- ) { // purge old data
			int ret = ++hitrateMisses[i];
			if ( ret >= this.hitrateWindow ) {
				this.hitrateMisses.RemoveAt(i);
			}
		}
		
		if ( didhit ) this.hitrateHits.Add(0);
		else          this.hitrateMisses.Add(0);
	}
	protected virtual SpinControl hitrateNext() { // choose to win/lose based on inner/outer boundaries
		if ( this.spinLineLevel < this.numberOfLines ) {
			return SpinControl.NATURAL;
		}
		
		int sum = this.hitrateHits.Count + this.hitrateMisses.Count;
		if ( sum < this.hitrateFresh ) {
			return SpinControl.NATURAL;
		}
		
		decimal rate = (decimal)this.hitrateHits.Count / sum;
		if ( rate > this.hitrateAvg * this.hitrateHighLimit ) {
			return SpinControl.DESIRE_MISS;
		}
		else if ( rate < this.hitrateAvg * this.hitrateLowLimit ) {
			return SpinControl.DESIRE_HIT;
		}
		else {
			return SpinControl.NATURAL;
		}
	}
	#endregion

		
	#region rng controls
	protected System.Collections.Generic.List<int> freespinHistory = new System.Collections.Generic.List<int>();
	protected System.Collections.Generic.List<int> minigameHistory = new System.Collections.Generic.List<int>();
	protected int historyFresh = 30;
	protected virtual SpinControl checkEarlySessionControl()
	{
		if ( !SlotsRNGGod.isMasterEnabled() ) return SpinControl.NATURAL;
		
		// this is the only spot where remote control is checked
		// each remote starts a new session, until they run out of remote spins
		if ( SlotsRNGGod.earlySessionSpins > 0 ) {
			SlotsEngine.Instance.earlySessionSpins += SlotsRNGGod.earlySessionSpins;
			SlotsRNGGod.earlySessionSpins = 0;
		}
		if ( SlotsEngine.Instance.earlySessionSpins <= 0 ) { // standard play
			return SpinControl.NATURAL;
		}
		--SlotsEngine.Instance.earlySessionSpins;

		if ( App.Player.credits >= new decimal(1000) ) return SpinControl.NATURAL; // not worthy ;)
		
		if ( App.Player.credits < this.currentPlayPrice ) {
			return SpinControl.GUARANTEE_HIT;
		}
		return SpinControl.DESIRE_HIT;
	}
	protected virtual bool highBalanceLoss()
	{
		if ( !SlotsEngine.Instance.hasPowerSpins ) return false;
		if ( App.Player.credits < (decimal)SlotsRNGGod.highBalanceFactor ) return false;
		return ( UnityEngine.Random.Range(0.0f, 1.0f) < SlotsRNGGod.highBalanceBleedRate );
	}
	protected virtual SpinControl runFTUX()
	{
		if ( App.Player.level > SlotsRNGGod.maxFTUXLevel ) return SpinControl.NATURAL;
		if ( App.Player.credits < this.currentPlayPrice ) return SpinControl.GUARANTEE_HIT;
		return SpinControl.DESIRE_HIT;
	}
	#endregion


	#region sampling
	public virtual void ResetSampling()
	{
		this.sampleSpend = 0;
		this.sampleMG_Spins = this.sampleMG_Hits = 0;
		this.sampleMG_Win = 0;
		this.sampleMG_PriTrigs = this.sampleMG_SecTrigs = 0;
		this.sampleMG_SecWin = 0;
		this.sampleMG_Respins = this.sampleMG_RespinHits = 0;
		this.sampleMG_RespinWin = 0;
		this.sampleMG_RespinPriTrigs = this.sampleMG_RespinSecTrigs = 0;
		this.sampleMG_RespinSecWin = 0;
		this.sampleFG_Spins = this.sampleFG_Hits = 0;
		this.sampleFG_Win = 0;
		this.sampleFG_PriTrigs = this.sampleFG_SecTrigs = 0;
		this.sampleFG_SecWin = 0;
		this.sampleFG_Respins = this.sampleFG_RespinHits = 0;
		this.sampleFG_RespinWin = 0;
		this.sampleFG_RespinPriTrigs = this.sampleFG_RespinSecTrigs = 0;
		this.sampleFG_RespinSecWin = 0;
	}
	public string outof(decimal top, decimal bot) { return this.perc(top, bot) + " ("+top+" / "+bot+")"; }
	public string perc(decimal top, decimal bot) { return (Math.Round(100m * top / bot, 2)).ToString() + "%"; }
	public string div(decimal top, decimal bot) {return (Math.Round(top / bot, 2)).ToString();}
	public virtual void PrintSampling()
	{
		int totalsamples = this.sampleMG_Spins + this.sampleMG_Respins + this.sampleFG_Spins + this.sampleFG_Respins;
		decimal totalwin = this.sampleMG_Win + this.sampleMG_RespinWin + this.sampleMG_SecWin + this.sampleMG_RespinSecWin
			+ this.sampleFG_Win + this.sampleFG_RespinWin + this.sampleFG_SecWin + this.sampleFG_RespinSecWin;
		string ret = "^v^v^v  Sampled "+totalsamples+" Spins in "+this.type.ToString()+" v^v^v^\n";
		ret += "    machine RTP  --  "+this.perc(totalwin, this.sampleSpend)+"\n";
		ret += "        MG             :  "+this.perc(this.sampleMG_Win, this.sampleSpend)+"\n";
		if ( this.sampleMG_SecWin > 0 ) ret += "        MG feature     :  "+this.perc(this.sampleMG_SecWin, this.sampleSpend)+"\n";
		if ( this.sampleMG_RespinWin > 0 ) ret += "        respin         :  "+this.perc(this.sampleMG_RespinWin, this.sampleSpend)+"\n";
		if ( this.sampleMG_RespinSecWin > 0 ) ret += "        respin feature :  "+this.perc(this.sampleMG_RespinSecWin, this.sampleSpend)+"\n";
		if ( this.sampleFG_Win > 0 ) ret += "        FG             :  "+this.perc(this.sampleFG_Win, this.sampleSpend)+"\n";
		if ( this.sampleFG_SecWin > 0 ) ret += "        FG feature     :  "+this.perc(this.sampleFG_SecWin, this.sampleSpend)+"\n";
		if ( this.sampleFG_RespinWin > 0 ) ret += "        FG respin      :  "+this.perc(this.sampleFG_RespinWin, this.sampleSpend)+"\n";
		if ( this.sampleFG_RespinSecWin > 0 ) ret += "        FG respin feat :  "+this.perc(this.sampleFG_RespinSecWin, this.sampleSpend)+"\n";
		ret += "\n";
		
		
		ret += "    Main Game\n";
		if ( this.sampleMG_Hits > 0 ) ret += "        hitrate        :  "+this.perc(this.sampleMG_Hits, this.sampleMG_Spins)+", every "+this.div(this.sampleMG_Spins, this.sampleMG_Hits)+"\n";
		if ( this.sampleMG_PriTrigs > 0 ) ret += "        FG trig rate   :  every "+this.div(this.sampleMG_Spins, this.sampleMG_PriTrigs)+"\n";
		if ( this.sampleMG_SecTrigs > 0 ) ret += "        feat trig rate :  every "+this.div(this.sampleMG_Spins, this.sampleMG_SecTrigs)+"\n";
		if ( this.sampleMG_Respins > 0 ) {
			ret += "        respin rate    :  "+this.perc(this.sampleMG_Respins, this.sampleMG_Respins + this.sampleMG_Spins)+" of MG spins are respins\n";
			if ( this.sampleMG_RespinHits > 0 ) ret += "        respin hitrate :  "+this.perc(this.sampleMG_RespinHits, this.sampleMG_Respins)+", every "+this.div(this.sampleMG_Respins, this.sampleMG_RespinHits)+"\n";
			if ( this.sampleMG_RespinPriTrigs > 0 ) ret += "        respin FG trig rate:  every "+this.div(this.sampleMG_Respins, this.sampleMG_RespinPriTrigs)+"\n";
			if ( this.sampleMG_RespinSecTrigs > 0 ) ret += "        respin feature trig rate:  every"+this.div(this.sampleMG_Respins, this.sampleMG_RespinSecTrigs)+"\n";
		}
		if ( this.sampleFG_Spins > 0 ) {
			ret += "    Free Game\n";
			if ( this.sampleFG_Hits > 0 ) ret += "        hitrate        :  "+this.perc(this.sampleFG_Hits, this.sampleFG_Spins)+", every "+this.div(this.sampleFG_Spins, this.sampleFG_Hits)+"\n";
			if ( this.sampleFG_PriTrigs > 0 ) ret += "        FG retrig rate :  every "+this.div(this.sampleFG_Spins, this.sampleFG_PriTrigs)+"\n";
			if ( this.sampleFG_SecTrigs > 0 ) ret += "        feat trig rate :  every "+this.div(this.sampleFG_Spins, this.sampleFG_SecTrigs)+"\n";
			if ( this.sampleFG_Respins > 0 ) {
				ret += "        respin rate    :  "+this.perc(this.sampleFG_Respins, this.sampleFG_Respins + this.sampleFG_Spins)+" of FG spins are respins\n";
				if ( this.sampleFG_RespinHits > 0 ) ret += "        respin hitrate :  "+this.perc(this.sampleFG_RespinHits, this.sampleFG_Respins)+", every "+this.div(this.sampleFG_Respins, this.sampleFG_RespinHits)+"\n";
				if ( this.sampleFG_RespinPriTrigs > 0 ) ret += "        respin FG trig rate:  every "+this.div(this.sampleFG_Respins, this.sampleFG_RespinPriTrigs)+"\n";
				if ( this.sampleFG_RespinSecTrigs > 0 ) ret += "        respin feature trig rate:  every"+this.div(this.sampleFG_Respins, this.sampleFG_RespinSecTrigs)+"\n";
			}
		}

		Debug.LogWarning(ret);
	}
	#endregion

	//Run an immediate spin result without messing with code flow
	public virtual decimal RunOpponentTournamentSpin()
	{
		int currentReelData = 0;
		int numScatter = 0;
		decimal credits = 0;
		
		for ( int r=0; r<numberOfReels; r++ ) {
			string[] reel = reelsData[r + (currentReelData * numberOfReels)];
			
			int stopPos = RandomSet.singleInRange(0, reel.Length-1);
			for ( int y=0; y<numberOfRows; y++ ) {
				
				// setting slot results
				opponentResults[r, y] = reel[ (y + stopPos) % reel.Length ];
				
				// counting symbols
				if ( opponentResults[r,y] == SlotMachine.SYMBOL_SCATTER ) numScatter += 1;
				if ( opponentResults[r,y] == SlotMachine.SYMBOL_FREESPIN || opponentResults[r,y] == SlotMachine.SYMBOL_MINIGAME ) this.opponentResults[r, y] = RandomLineSymbol();

			}
		}

		for ( int i=0; i<this.spinLineLevel; i++ ) {

			// calculate line credits
			decimal lineCredit = 0;
			int[] line = this.lineStrings[i];
			string firstSym = this.opponentResults[0,line[0]];

			if ( !IsLineSymbol(firstSym) && !IsWild(firstSym) ) continue; // no win

			int j = 1; // at least one is already found
			// adopt the first symbol as temporary win priority, then run for a speciffic match through the line
			int wilds = 0;
			if ( IsWild(firstSym) ) { // is a wild, not a family line symbol
				firstSym = SlotMachine.SYMBOL_WILD;
				++wilds; // first reel counts as one wild for total payout symbol of first non-wild symbol
			}
			for ( ; j<this.numberOfReels; j++ ) { // start at the second reel
				string nextSym = this.opponentResults[j, line[j]];

				if ( !IsLineSymbol(nextSym) && !IsWild(nextSym) ) break; // chain ends with first non-match

				if ( IsWild(nextSym) ) wilds += 1; // line counter
				else if ( nextSym == firstSym || IsWild(firstSym) ) { // matches current priority
					firstSym = nextSym;
				}
				else if ( this.symbolFamilies[nextSym] == this.symbolFamilies[firstSym] ) { // is in the same family
					firstSym = this.symbolFamilies[firstSym];
				}
				else {
					break; // chain ends with last match
				}
			}

			if ( j > 1 ) { // at least 2 matches, starting from first
				// get payout level using as many wilds as we found
				string payString = firstSym;
				for ( int w=0; w<wilds; w++ ) payString += SlotMachine.SYMBOL_WILD;
				if ( !this.payoutData.ContainsKey(payString) ) payString = firstSym; // ignore wilds if they're not in the chart

				// calculate payout
				lineCredit = (decimal)this.payoutData[payString][j-2] * this.spinBetLevel;
			}

			credits += lineCredit;
		}

		if ( numScatter >= 2 ) {
			decimal scatterValue = (decimal)this.payoutData[SlotMachine.SYMBOL_SCATTER][numScatter-2] * this.spinBetLevel * this.scatterPayoutMult;
			credits += scatterValue;
		}

		
		return credits;
	}

	// a battle-arena chest's prize in total bets, drawn by weight from the table; the chests not picked show the
	// rest of the table, in random order
	protected decimal PickChestPrize(int[] table, int[] weights, decimal[] otherPrizes)
	{
		int pick = RandomSet.rollIndex(weights);
		int[] others = RandomSet.othersInRange(table.Length, pick);
		for (int i = 0; i < others.Length; i++)
		{
			otherPrizes[i] = (decimal)table[others[i]] * spinBetLevel * scatterPayoutMult;
		}
		return (decimal)table[pick] * spinBetLevel * scatterPayoutMult;
	}
}
