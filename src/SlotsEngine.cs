/*
 * Drives one slot machine through its spin cycle, with a bit-flag state deciding what may run at
 * each moment. Spin is started by the spin button, by the autospin toggle or by a delayed Invoke.
 * It buys a token if none is queued, sets SPINNING, lets the machine and feature systems fill the
 * reels, and posts a start notification. ReelsStopped and PostspinFinished must follow: they run
 * the stop and payout steps, pay winnings, and may schedule the next Spin. The bet level, stepped
 * across the SlotsLiteConstants bet table and saved per machine type in PlayerPrefs, and the
 * power-up bar also live here.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class SlotsEngine : MonoSingletonSelfGenerating<SlotsEngine> {
	
	/// <summary>
	/// Zero is IDLE; the other values are single bits, so several may be set at once, such as
	/// SPINNING together with AUTOSPIN.
	/// </summary>
	private SlotsEngine.State state = 0;
	/// <summary>
	/// Counts nested AddOverlay calls; the OVERLAY flag stays set until every one has been matched
	/// by RemoveOverlay or ClearOverlays runs.
	/// </summary>
	private int overlayCount = 0;
	/// <summary>
	/// One symbol string per reel, written onto the first payline when debugForceFixed is on;
	/// entries past the machine's reel count are ignored.
	/// </summary>
	public string[] debugFixedResults = new string[5]{"03", "03", "03", "03", "03"};
	
	/// <summary>
	/// Consumed by the next SetMachine, which starts the bonus spins and clears it.
	/// </summary>
	public bool activateBonusSpinsOnNextMachine = false;
	
	public int      earlySessionSpins = 15;
	
	public bool     isFreeSpining;
	
	public decimal  machinePrice;
	
	public bool     debugForceMinigame;
	public bool     debugForceFreespin;
	public bool     debugForceScatter;
	public int      debugForceWildCount;
	public bool     debugForceFixed;

	public decimal  bonusSpinWinnings;
	/// <summary>
	/// Replaced by the maxWinnings argument each time ActivateBonusSpins runs.
	/// </summary>
	public decimal  bonusSpinMaxWinnings = new decimal(1000);

	public bool hasPowerSpins           = false;
	public bool power_up_active         = false;
	public bool power_up_finished       = false;
	/// <summary>
	/// Kept between 0 and 100 by the Min and Max clamps; power-up mode can only start at exactly
	/// 100.
	/// </summary>
	public int  power_up_charge         = 0;
	public bool power_up_charge_hit     = false;
	
	private bool    firstSpinEver       = true;
	/// <summary>
	/// From zero, 16 hits give 96 and the 17th is clamped to 100, so a full bar always takes 17
	/// charging hits.
	/// </summary>
	private int     powerUpChargeAmt    = 6;
	/// <summary>
	/// Sum of the spin bet levels of the charging hits; ActivatePowerupMode averages it over 17
	/// hits to pick the power-up bet.
	/// </summary>
	private decimal powerUpSpinBetTotal = new decimal();

	public float    powerUpChargeChance = 0.2222f;
	/// <summary>
	/// A full bar of 100 drained by 10 per normal spin lasts ten spins before CheckPowerupSystem
	/// ends the mode.
	/// </summary>
	private int     powerUpDrainAmt     = 10;
	public decimal  power_up_mult = new decimal(1);
	
	public bool hasBibleJackpot         = false;
	public int  biblesAwarded           = 0;
	public float bibleJackpotChance     = 0.008f;
	
	public bool hasKeys                 = false;
	private int keyLevelRequirement     = 0;
	
	private string prefnameBetLevel;
	private string prefnameLineLevel;
	
	/// <summary>
	/// IDLE is 0 and every other member is a distinct bit, which is what lets SetState, ClearState
	/// and HasState combine them with bitwise operators.
	/// </summary>
	public enum State
	{
		IDLE        = (0 << 0),
		WINDUP      = (1 << 0),
		SPINNING    = (1 << 1),
		OVERLAY     = (1 << 2),
		MINIGAME    = (1 << 3),
		REDEEMING   = (1 << 4),
		RESPIN      = (1 << 5),
		AUTOSPIN    = (1 << 6),
		};
	
	public void SetState(SlotsEngine.State bit)
	{
		this.state |= bit;
		return;
	}

	public void ClearState(SlotsEngine.State bit)
	{
		this.state &= ~bit;
		return;
	}

	public bool HasState(SlotsEngine.State bit)
	{
		// With a combined mask this is true when any one of its bits is set, as Spin relies on for
		// RESPIN | AUTOSPIN.
		return ((this.state & bit) > 0);
	}

	public bool HasOnlyState(State bit)
	{
		// The XOR is zero only when the state equals the argument exactly, so no other flag may be
		// set.
		return ((this.state ^ bit) == 0);
	}

	public bool IsIdle()
	{
		return (this.state == State.IDLE);
	}

	public void AddOverlay()
	{
		this.overlayCount++;
		this.SetState(State.OVERLAY);
		return;
	}

	/// <summary>
	/// The count is clamped at zero, so an extra RemoveOverlay cannot leave it negative and hold
	/// OVERLAY on later.
	/// </summary>
	public void RemoveOverlay()
	{
		this.overlayCount--;

		if (this.overlayCount <= 0)
		{
			this.overlayCount = 0;
			this.ClearState(State.OVERLAY);
		}
		return;
	}

	public void ClearOverlays()
	{
		this.overlayCount = 0;
		this.ClearState(State.OVERLAY);
		return;
	}
	
	
	public SlotMachine machine { get; private set; }
	
	/// <summary>
	/// Resets all per-machine state. The bet table is recalculated before SetDefaultBet reads from
	/// it, and CancelInvoke drops any delayed Spin meant for the previous machine.
	/// </summary>
	public void SetMachine(SlotMachine.MachineType mt, decimal price = new decimal())
	{
		this.CancelInvoke();
		this.betSelectionLocked = false;
		this.machine = SlotMachine.CreateMachine(mt);
		this.machinePrice = price;
		SlotsLiteConstants.recalcPercentageBets();
		this.SetDefaultBet();
		this.state = State.IDLE;
		this.power_up_active = false;
		this.power_up_charge = 0;
		this.powerUpSpinBetTotal = new decimal(0);
		
		if (this.activateBonusSpinsOnNextMachine)
		{
			SlotsLiteGame.InitBonusSpins();
			this.activateBonusSpinsOnNextMachine = false;
		}
		
		if (!SlotsLiteGame.tournamentMode)
		{
			// Reloads the PlayerPrefs keys for the new machine type and may queue a saved NORMAL
			// token; tournament play skips it, so tournament spins are never saved.
			this.InitTokenStorageSystem();
		}
		this.ClearOverlays();
		Debug.Log("SlotsEngine - Set Machine to " + mt);
		return;
	}
	
	public void CancelAutoAndPending()
	{
		this.ClearState(State.AUTOSPIN);
		this.CancelInvoke();
		return;
	}

	public decimal betLevelSelection { get; private set; }
	public bool betSelectionLocked { get; private set; }
	
	public void Awake()
	{
		this.init();
		
		//Make sure this gameObject stays alive during spins
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		
		// An instance whose GameObject is not the singleton's is destroyed, leaving one engine
		// that survives scene loads.
		if (base.gameObject.GetInstanceID() != MonoSingletonSelfGenerating<SlotsEngine>.Instance.gameObject.GetInstanceID())
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		return;
	}

	public void init()
	{
		this.betSelectionLocked = false;
		if (this.machine == null)
		{
			this.SetMachine(SlotMachine.MachineType.ReelsOne, new decimal(1));
		}
		// SetMachine normally sets the bet already; this fallback catches a zero bet level, such
		// as when SetBetLevel was skipped because selection was locked.
		if (this.betLevelSelection == new decimal(0))
		{
			this.betLevelSelection = new decimal(1);
		}
		return;
	}
	
	/// <summary>
	/// Queues count BONUS tokens at betLevel and resets the winnings tally; the default arguments
	/// make both the bet level and the winnings cap zero.
	/// </summary>
	public void ActivateBonusSpins(int count = 5, decimal betLevel = new decimal(), decimal maxWinnings = new decimal())
	{
		this.bonusSpinWinnings = new decimal(0);
		this.bonusSpinMaxWinnings = maxWinnings;
		this.machine.InsertToken(SlotMachine.SpinType.BONUS, betLevel, count);
		return;
	}
	
	public void PlayerPressSpinButton()
	{
		// Presses are ignored during a spin, payout, overlay or respin; only an idle engine, or
		// one whose sole flag is AUTOSPIN, spins.
		if (this.IsIdle() || HasOnlyState(State.AUTOSPIN))
		{
			this.Spin();
		}
		return;
	}
	
	public void PlayerToggleAutospinButton(bool on = true)
	{
		if (on)
		{
			this.SetState(State.AUTOSPIN);
			this.Spin();
		}
		else
		{
			this.ClearState(State.AUTOSPIN);
			// A pending respin keeps its delayed Spin, so turning autospin off does not break a
			// free-spin or respin chain.
			if (!this.HasState(State.RESPIN))
			{
				this.CancelInvoke("Spin");
			}
		}
		return;
	}
	
	private void Spin()
	{
		//Respin system needs to wait until overlays are gone before it triggers.
		if (this.HasState(State.OVERLAY) && this.HasState(State.RESPIN | State.AUTOSPIN))
		{
			// Retries each second while an overlay is up and a respin or autospin is pending; the
			// retry is dropped if a later call clears those flags and cancels it.
			this.Invoke("Spin", 1f);
			return;
		}
		

		// Bail out if any state flag besides the overlay / respin / autospin flags is active.
		if ((this.state & ~(State.OVERLAY | State.RESPIN | State.AUTOSPIN)) > 0)
		{
			// A call arriving while SPINNING, WINDUP, MINIGAME or REDEEMING is set is dropped, not
			// queued.
			return;
		}

		// An empty token queue is filled by paying; PayForToken can fail when credits run out,
		// which the second check below catches.
		if (this.machine.NextToken() == SlotMachine.SpinType.NONE)
		{
		 	this.PayForToken();
		}
		if (this.machine.NextToken() == SlotMachine.SpinType.NONE)
		{
			return;
		}
		
		this.SetState(State.SPINNING);
		
		this.RunOnSpinMiscellany();

		// The reel results exist before the power-up, ruby, jackpot and debug steps, so those
		// steps can change them afterwards.
		this.machine.RunMachineReelsSpinning();

		this.RunPowerupSystem();

		this.RunRubySystem();

		this.RunBibleJackpotSystem();
		
		// Runs last so its forced symbols override everything above, followed by a re-tally.
		this.SetDebugOverrides();

		NotificationCenter.DefaultCenter.PostNotification(this, "OnSlotsEngine_SpinStarted");

		return;
	}
	
	private void RunOnSpinMiscellany()
	{
		// Counts every spin, including free, bonus, respin and tournament spins.
		App.Player.LifetimePlays++;
		
		if (this.machine.spinType == SlotMachine.SpinType.FREESPIN)
		{
			Dictionary<string, object> freeSpinParams = new Dictionary<string, object>();
			freeSpinParams.Add("Amount", 1);
			App.Tracker.track(Events.LOCATION_FREE_SPIN + " " + LevelManager.CurrentLevel.levelName, freeSpinParams, false);
		}
		
		if (this.machine.spinType == SlotMachine.SpinType.BONUS)
		{
			Dictionary<string, object> bonusSpinParams = new Dictionary<string, object>();
			bonusSpinParams.Add("Amount", 1);
			App.Tracker.track(Events.LOCATION_BONUS_SPIN + " " + LevelManager.CurrentLevel.levelName, bonusSpinParams, false);
		}
		
		if (UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape)
		{
			App.Tracker.track(Events.PLAY_LANDSCAPE, "Amount", 1);
		}
		else
		{
			App.Tracker.track(Events.PLAY_PORTRAIT, "Amount", 1);
		}
		
		try
		{
			// The first-time-user event fires at most once per engine instance and only for a new
			// player; any tracking exception is logged and swallowed, so the spin still goes
			// ahead.
			if (!App.Player.isNew)
			{
				this.firstSpinEver = false;
			}
			if (this.firstSpinEver)
			{
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("First Time User", this.firstSpinEver.ToString().ToLower());
				App.Tracker.track(Events.GAME_INITIATED_FTUX, dictionary, false);
				this.firstSpinEver = false;
			}
		}
		catch (Exception ex)
		{
			Debug.LogError("Error while FTUX tracking in ReelsManager.Spin()");
			Debug.LogException(ex);
		}
		
		return;
	}
	
	private void RunPowerupSystem()
	{
		this.power_up_charge_hit = false;
		this.power_up_finished = false;

		// Powerup spins are only available if the highest number of lines is selected during base play.
		if (!this.hasPowerSpins || this.machine.spinType != SlotMachine.SpinType.NORMAL)
		{
			return;
		}
		
		//Possibly charge powerup bar on normal spins
		if (!this.power_up_active)
		{
			// A charge needs every line selected, and either a bet level above 1 or credits of at
			// most 200 times the play price. Example: price 10 and credits 1500 give 2000, which
			// is not below 1500, so even bet level 1 may charge.
			if (
					this.machine.lineLevelSelection    != this.machine.numberOfLines
				||  (this.betLevelSelection            <= new decimal(1)
				&&   this.machine.currentPlayPrice * new decimal(200) < App.Player.credits)
			){
				return;
			}

			// The chance to charge up the powerbar.
			if ((SlotsRNGGod.rand.NextDouble() < this.powerUpChargeChance) && this.machine.AddGameFeatureSymbol(SlotMachine.SYMBOL_POWER))
			{
				// A hit only counts when the machine accepted the power symbol, so a failed
				// placement gives no charge and adds nothing to the bet total.
				this.power_up_charge_hit    = true;
				this.power_up_charge        = Math.Min(this.power_up_charge + this.powerUpChargeAmt, 100);
				this.powerUpSpinBetTotal   += this.machine.spinBetLevel;
			}
			// Charging spins stop here, so the drain that follows only happens while power-up mode
			// is active.
			return;
		}

		// Otherwise you must be in power up mode now, so drain some powerbar.
		this.power_up_charge = Math.Max(this.power_up_charge - this.powerUpDrainAmt, 0);

		return;
	}
	
	
	/// <summary>
	/// Needs a full bar and no active mode. The new bet level is the bet total averaged over
	/// ceil(100/6) = 17 hits, rounded up: for a total of 40, 40/17 ≈ 2.35 gives 3. SetBetLevel does
	/// nothing while bet selection is locked.
	/// </summary>
	public void ActivatePowerupMode(decimal multiplier)
	{
		//This should block someone from buying powerspins...
		if (this.power_up_active || this.power_up_charge < 100)
		{
			return;
		}
		
		// We use the total amount of money spent over the course of charging up the bar
		// This amount should equal at least a full turn's cost if played on this spin bet level
		// so we calculate a new spin bet level such that you could afford the total money
		// spent over that full turn of charging up.
		this.SetBetLevel(
			Math.Ceiling(
				this.powerUpSpinBetTotal
				/ Math.Ceiling(new decimal(100) / this.powerUpChargeAmt)
			)
		);
		
		this.power_up_mult = multiplier;
		this.power_up_active = true;
		
		return;
	}
	
	/// <summary>
	/// Called after payout, so the spin that drains the bar to zero is still paid out before the
	/// mode ends; the multiplier and bet total are then reset for the next charge.
	/// </summary>
	private void CheckPowerupSystem()
	{
		//If in powerup mode, try to end it if we can
		if (this.power_up_active && this.power_up_charge <= 0)
		{
			this.power_up_active = false;
			this.power_up_finished = true;
			this.power_up_mult = new decimal(1);
			this.powerUpSpinBetTotal = new decimal(0);
			NotificationCenter.DefaultCenter.PostNotification(null, "OnPowerUpStopped");
		}
		return;
	}

	private void RunRubySystem()
	{
	}

	private void CheckRubySystem()
	{
	}

	private void RunBibleJackpotSystem()
	{
	}
	
	private void RunKeySystem()
	{
	}
	
	private bool PayForToken()
	{
		if (SlotsLiteGame.tournamentMode)
		{
			// Tops TOURNAMENT tokens up to tournamentSpins at no credit cost: with 10 tournament
			// spins and none left it inserts 10.
			this.machine.InsertToken(SlotMachine.SpinType.TOURNAMENT, this.machine.currentPlayPrice, SlotsLiteGame.tournamentSpins - this.machine.GetTokenCount(SlotMachine.SpinType.TOURNAMENT));
			return true;
		}
		
		// If the player cannot afford the current price, the bet drops to the highest affordable
		// level; when that fails (locked, or nothing affordable) an out-of-credits notice is
		// posted and no token is added.
		if (this.machine.currentPlayPrice > App.Player.credits && !this.SetHighestAffordableBet())
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "ShowOutOfCredits");
			return false;
		}
		
		// Credits are taken and the token is saved and persisted before the reels move; the saved
		// token stays until PostspinFinished clears it after payout.
		PlayerScore.Instance.RemoveCredits(this.machine.currentPlayPrice);
		
		this.machine.InsertToken(SlotMachine.SpinType.NORMAL, this.betLevelSelection, 1);
		
		CurrencyMode.makeCreditBet(this.betLevelSelection);
		
		this.StoreToken();
		
		App.Player.SaveState();
		
		Dictionary<string, object> params1 = new Dictionary<string, object>();
		params1.Add("Amount", this.machine.currentPlayPrice.ToString());
		App.Tracker.track(Events.SPIN_SPEND + " " + LevelManager.CurrentLevel.levelName, params1, false);
		
		Dictionary<string, object> params2 = new Dictionary<string, object>();
		params2.Add("Amount", 1);
		App.Tracker.track(Events.LOCATION_SPIN + " " + LevelManager.CurrentLevel.levelName, params2, false);

		return true;
	}
	
	private void InitTokenStorageSystem()
	{
		this.prefnameBetLevel = this.machine.type.ToString() + "_betLevel";
		this.prefnameLineLevel = this.machine.type.ToString() + "_lineLevel";
		var betLevel = PlayerPrefs.GetString(this.prefnameBetLevel, string.Empty);
		var lineLevel = PlayerPrefs.GetString(this.prefnameLineLevel, string.Empty);
		
		// Either key being empty means nothing is saved, which is how RemoveStoredToken marks a
		// finished spin.
		if (betLevel == string.Empty || lineLevel == string.Empty)
		{
			return;
		}
		// The line level is restored before the token so that the token is played at the lines it
		// was paid for.
		this.machine.SetLineLevel(int.Parse(lineLevel));
		this.machine.InsertToken(SlotMachine.SpinType.NORMAL, decimal.Parse(betLevel), 1);
		return;
	}
	
	private void StoreToken()
	{
		PlayerPrefs.SetString(this.prefnameBetLevel, this.betLevelSelection.ToString());
		PlayerPrefs.SetString(this.prefnameLineLevel, machine.lineLevelSelection.ToString());
		return;
	}
	
	private void RemoveStoredToken()
	{
		// Keys are blanked rather than deleted; InitTokenStorageSystem treats an empty string as
		// no saved token.
		PlayerPrefs.SetString(prefnameBetLevel, string.Empty);
		PlayerPrefs.SetString(prefnameLineLevel, string.Empty);
		return;
	}
	
	private void SetDebugOverrides()
	{
		if (this.debugForceMinigame)
		{
			this.machine.AddMinigameScatter();
		}
		if (this.debugForceFreespin)
		{
			this.machine.AddFreespinScatter();
		}
		if (this.debugForceScatter)
		{
			this.machine.AddScatter();
		}
		if (this.debugForceWildCount > 0)
		{
			this.machine.SetWildCount(this.debugForceWildCount);
		}
		if (this.debugForceFixed)
		{
			// Reel i gets the symbol from entry i of debugFixedResults at the position given by
			// the first payline.
			for (var i = 0; i < this.machine.numberOfReels && i < this.debugFixedResults.Length; i++)
			{
				this.machine.SetSymbol(i, this.machine.lineStrings[0][i], this.debugFixedResults[i]);
			}
		}
		// Tally recomputes the wins only when at least one override changed the reels.
		if (this.debugForceMinigame || this.debugForceFreespin || this.debugForceScatter || this.debugForceWildCount > 0 || this.debugForceFixed)
		{
			this.machine.Tally();
		}
		return;
	}
	
	public void ReelsStopped()
	{
		this.machine.RunMachineReelsStopped();
		
		NotificationCenter.DefaultCenter.PostNotification(this, "OnSlotsEngine_Postspin");
		return;
	}
	
	/// <summary>
	/// Split from ReelsStopped so that payout runs once, after whatever post-spin presentation the
	/// notification starts.
	/// </summary>
	public void PostspinFinished()
	{
		//Don't do multiple end-of-spin routines if this gets called multiple times.
		if (!this.HasState(SlotsEngine.State.SPINNING))
		{
			return;
		}

		// REDEEMING is set before SPINNING is cleared, so the state never passes through IDLE
		// during payout and a button press cannot start a spin here.
		this.SetState(SlotsEngine.State.REDEEMING);
		this.ClearState(SlotsEngine.State.SPINNING);

		this.machine.RunMachinePayout();
			
		// Tournament winnings go to the tournament score, not to credits.
		if (this.machine.spinType == SlotMachine.SpinType.TOURNAMENT)
		{
			SlotsLiteGame.tournamentPlayer.score += this.machine.finalCreditPayout;
			SlotsLiteGame.playedTournamentSpin();
		}
		else if (machine.finalCreditPayout > new decimal(0) )
		{
			PlayerScore.Instance.AddCredits(this.machine.finalCreditPayout, 0.5f, false, !GameControlUI.Instance.WaitForCoinsToUpdateStats);
			if (GameControlUI.Instance.WaitForCoinsToUpdateStats && GameControlUI.Instance.scoreParticle != null)
			{
				GameControlUI.Instance.scoreParticle.Play();
			}
		}

		if (this.machine.spinType == SlotMachine.SpinType.NORMAL)
		{
			// Only NORMAL spins were saved by StoreToken, so only they clear the saved token.
			this.RemoveStoredToken();
		}
		App.Player.SaveState();

		NotificationCenter.DefaultCenter.PostNotification(this, "OnSlotsEngine_SpinEnded");

		this.CheckPowerupSystem();
		this.RunKeySystem();
		this.CheckRubySystem();
		this.RunDoubleUpSystem();
		this.RunEndOfSpinMiscellany();
		// RESPIN is rebuilt each spin: it is set when the next token is a RESPIN, or a FREESPIN
		// that follows a freespin. The first FREESPIN right after the feature is won does not set
		// it.
		ClearState(SlotsEngine.State.RESPIN);
		
		if (machine.NextToken() == SlotMachine.SpinType.FREESPIN && machine.spinType == SlotMachine.SpinType.FREESPIN)
		{
			SetState(State.RESPIN);
		}
		
		if (machine.NextToken() == SlotMachine.SpinType.RESPIN)
		{
			SetState(State.RESPIN);
		}
		
		//Triggers new spin at end of spin process without player going through the full state machine
		if (this.HasState(SlotsEngine.State.RESPIN | SlotsEngine.State.AUTOSPIN) && !machine.freespinFeatureTriggered)
		{
			// Delayed so REDEEMING is cleared below before Spin runs; while the free-spin feature
			// has just been triggered, no spin is scheduled.
			this.Invoke("Spin", 0.8f);
		}

		ClearState(SlotsEngine.State.REDEEMING);
		return;
	}
	
	private void RunEndOfSpinMiscellany()
	{
		if (LevelManager.CurrentLevel.levelName == PlayerScore.Instance.getGoalMachine())
		{
			PlayerScore.Instance.increasePlayCount();
		}
		
		if (machine.spinType != SlotMachine.SpinType.TOURNAMENT)
		{
			Dictionary<string, object> d = new Dictionary<string, object>();
			// Capped at int.MaxValue before becoming the tracked amount.
			d.Add("Amount", Math.Min(machine.finalCreditPayout, new decimal(int.MaxValue)).ToString());
			App.Tracker.track((machine.spinType == SlotMachine.SpinType.FREESPIN ? Events.FREE_SPIN_WIN : Events.SPIN_WIN) + " " + LevelManager.CurrentLevel.levelName, d, false);
		}
		
		// A losing spin shows a betting tip unless isFreeSpining is set.
		if (machine.finalCreditPayout <= new decimal(0) && !this.isFreeSpining)
		{
			GameControlUI.Instance.showBettingTip();
		}
		return;
	}
	
	private void showAds()
	{
		try
		{
			AdsWrapper.ShowIngameInterstitial();
		}
		catch (Exception e)
		{
			Debug.LogError("Error: SlotsEngine.showAds() was called but there was some catastrophic error " + e.StackTrace);
		}
	}
	
	private void RunJackpotSystem()
	{
	}
	
	private void CheckJackpotSystem()
	{
	}

	private void RunDoubleUpSystem()
	{
		// Sets what the double-up game can stake: a normal spin replaces it, respins and free
		// spins add to it, and any other spin type zeroes it. Example: normal 50, then free spins
		// paying 20 and 30, give 100.
		if (this.machine.spinType == SlotMachine.SpinType.NORMAL)
		{
			SlotsLiteGame.DubZilch.last_awarded_amount = this.machine.finalCreditPayout;
		}
		else if (this.machine.spinType == SlotMachine.SpinType.RESPIN || this.machine.spinType == SlotMachine.SpinType.FREESPIN)
		{
			SlotsLiteGame.DubZilch.last_awarded_amount += this.machine.finalCreditPayout;
		}
		else
		{
			SlotsLiteGame.DubZilch.last_awarded_amount = new decimal(0);
		}
		
		return;
	}
	
	public void SetBetLevel(decimal lev)
	{
		// Lock makes this a no-op, which also silences every bet helper that calls it.
		if (this.betSelectionLocked)
		{
			return;
		}
		this.betLevelSelection = lev;
		if (GameControlUI.Instance)
		{
			GameControlUI.Instance.UpdateBetInfoLabels();
		}
	}
	
	public void SetMaxBetLevel()
	{
		this.SetBetLevel(SlotsLiteConstants.getBet(SlotsLiteConstants.getBetCount() - 1));
		return;
	}
	
	public bool SetHighestAffordableBet()
	{
		if (this.betSelectionLocked)
		{
			return false;
		}
		SlotsLiteConstants.recalcPercentageBets();
		var index = SlotsLiteConstants.getBetCount() - 1;
		// Walks from the last bet-table index down to the first one whose play price the player
		// can afford.
		while (this.machine.PlayPriceForBetLevel(SlotsLiteConstants.getBet(index)) > App.Player.credits)
		{
			// Decrements before testing, so index -1 is never passed to getBet.
			if ((index -= 1) < 0)
			{
				return false;
			}
		}
		this.SetBetLevel(SlotsLiteConstants.getBet(index));
		return true;
	}
	
	public void DoubleBetLevel()
	{
		// Capped at the last table entry; the doubled value need not be an entry itself, e.g. 3
		// becomes 6.
		this.SetBetLevel(Math.Min(this.betLevelSelection * 2, SlotsLiteConstants.getBet(SlotsLiteConstants.getBetCount() - 1)));
	}
	
	public void IncrementBet()
	{
		for (var i = 0; i < SlotsLiteConstants.getBetCount(); i++)
		{
			if (SlotsLiteConstants.getBet(i) > this.betLevelSelection)
			{
				this.SetBetLevel(SlotsLiteConstants.getBet(i));
				return;
			}
		}
		// Reached when no entry exceeds the current bet, so raising past the top wraps to entry 0.
		this.SetBetLevel(SlotsLiteConstants.getBet(0));
	}
	
	public void DecrementBet()
	{
		for (var i = SlotsLiteConstants.getBetCount() - 1; i >= 0; i--)
		{
			if (SlotsLiteConstants.getBet(i) < this.betLevelSelection)
			{
				this.SetBetLevel(SlotsLiteConstants.getBet(i));
				return;
			}
		}
		// Reached when no entry is below the current bet, so lowering past the bottom wraps to the
		// last entry.
		this.SetBetLevel(SlotsLiteConstants.getBet(SlotsLiteConstants.getBetCount() - 1));
	}
	
	public void SetBetLevelFromMode()
	{
		var goalBet = CurrencyMode.getCreditBetMode();
		var actualBet = goalBet;
		
		if (SlotsLiteConstants.getBetCount() < 1)
		{
			return;
		}
		
		// Scans from the top down and each greater entry overwrites actualBet, so the lowest-index
		// entry above the goal wins. With entries 1, 2, 5, 10, a goal of 3 gives 5; a goal of 12
		// matches nothing and is used as-is.
		for (var i = SlotsLiteConstants.getBetCount() - 1; i >= 0; i--)
		{
			if (SlotsLiteConstants.getBet(i) > goalBet)
			{
				actualBet = SlotsLiteConstants.getBet(i);
			}
		}
		this.SetBetLevel(actualBet);
		return;
	}
	
	public void SetDefaultBet()
	{
		// Reads index 4, the fifth entry of the bet table.
		this.SetBetLevel(SlotsLiteConstants.getBet(4));
		return;
	}
	
	public void LockBetSelection()
	{
		// Stays locked until UnlockBetSelection or the next SetMachine.
		this.betSelectionLocked = true;
		return;
	}
	
	public void UnlockBetSelection()
	{
		this.betSelectionLocked = false;
		return;
	}
	
	/// <summary>
	/// Runs spins straight through the machine steps, with no credits, token saving, UI or
	/// notifications. After count NORMAL tokens are used up, the loop keeps going until every
	/// queued token, such as won free spins, is played; SPINNING blocks button spins meanwhile.
	/// </summary>
	public void SampleSpins(int count)
	{
		this.SetState(SlotsEngine.State.SPINNING);
		
		while (count > 0 || this.machine.NextToken() != SlotMachine.SpinType.NONE)
		{
			if (this.machine.NextToken() == SlotMachine.SpinType.NONE)
			{
				this.machine.InsertToken(SlotMachine.SpinType.NORMAL, this.betLevelSelection, 1);
				count--;
			}

			this.machine.RunMachineReelsSpinning();
			this.machine.RunMachineReelsStopped();
			this.machine.RunMachinePayout();
		}
		
		this.machine.PrintSampling();
		
		this.ClearState(State.SPINNING);
		return;
	}
}
