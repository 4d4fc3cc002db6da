/*
 * Drives the free-spin and respin overlay of the slot screen. Awake finds each window component
 * among this object's children and subscribes to engine notifications. Start and a one-frame-late
 * pass then show only the elements for the current machine type. ShowFreeSpinWindow waits for the
 * shared window queue to empty before queuing the start bar; StartFreeSpin, reached through
 * OnStartFreeSpinPressed, holds the credit display, slides in the status HUD and presses spin.
 * EndFreeSpin waits, posts OnFreeSpinsEnd and routes to the bonus picker, the Atlantis results or
 * the generic results window by level machine type, while OnSpinEnded toggles respin indicators
 * for Casino and Plato machines.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(PrefabsFromFolder))]
public class FreeSpinUI : MonoSingleton<FreeSpinUI>
{
	// Windows of free spins
	[ReadOnlyInInspector]
	public FreeSpinStartBar freeSpinStartBar = null;
	[ReadOnlyInInspector]
	public FreeSpinStatusBar freeSpinStatusBar = null;
	[ReadOnlyInInspector]
	public FreeSpinResults freeSpinResults = null;
	[ReadOnlyInInspector]
	public FreeSpinFlyingStarsPanel flyingStarParent = null;

	[ReadOnlyInInspector]
	public ChooseABonus chooseABonus = null;
	[ReadOnlyInInspector]
	public WinMessage additionalSpinsMessage = null;
	[ReadOnlyInInspector]
	public BonusStarsBar bonusStarsBar = null;

	[ReadOnlyInInspector]
	public FiveStarFillBar fiveStarsFillBar = null;
	
	[ReadOnlyInInspector]
	public AtlantisCityResults atlantisCityResults = null;

	[ReadOnlyInInspector]
	public BirthdayPartyChoiceSelection birthdayPartyChoice = null;

	[ReadOnlyInInspector]
	public RespinStreakMessage respinStreakMessage = null;
	
	[ReadOnlyInInspector]
	public FreeSpinLockedSymbolsIndicator respinLockedSymbolsIndicator = null;

	[ReadOnlyInInspector]
	public UIBattleArena battleArena;

	[ReadOnlyInInspector]
	public bool ShowingFreeSpinUI = false;

	[ReadOnlyInInspector]
	public bool isChoosingPrize = false;

	private SlotsEngine slotsEngine;

	private AtlantisSlotMachine atlantisMachine;

	private CasinoSlotMachine casinoMachine;

	private FreeSpinUIElement[] freeSpinUIElements;

	[HideInInspector]
	public CurrencyStatView playerCurrencyStatView;

	private PrefabsFromFolder prefabsFromFolder;

	/// <summary>
	/// True for Knight, Pyramid and AtlantisCity machines. ShowFreeSpinWindow uses it to wait
	/// longer before queuing the start bar.
	/// </summary>
	public bool hasPrizeSelection
	{
		get { return
				MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.Knight 
			|| 	MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.Pyramid
			|| 	MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.AtlantisCity;}
	}
	
	// Sets up all dependencies for the ui, don't do anything else in start/on enabled
	void Awake ()
	{
		// If PrefabsFromFolder has not run its own Awake yet, it is called here so that whatever
		// it sets up is in place before SetupFreeSpinWindows searches the children below.
		prefabsFromFolder = GetComponent<PrefabsFromFolder>();
		if (!prefabsFromFolder.initalized )
		{
			prefabsFromFolder.Awake();
		}

		slotsEngine = SlotsEngine.Instance;

		// The as casts leave these fields null on other machine types. ShowAtlantisResults is
		// reached only when the level's machine type is AtlantisCity, and the casino field is read
		// only when the engine machine type is Casino.
		atlantisMachine = slotsEngine.machine as AtlantisSlotMachine;
		casinoMachine = slotsEngine.machine as CasinoSlotMachine;

		// Messages for other engine logic
		NotificationCenter.DefaultCenter.AddObserver(this, "OnPlayerWin");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");

		// Only setup the active windows if the application is playing, don't do it in the editor
		if (Application.isPlaying)
		{
			SetupFreeSpinWindows();
		}
	}
	
	// Set the active state of machines that need to be called after awake
	void Start()
	{
		// The five-star fill bar and its parent are shown only on FiveStar machines.
		NGUITools.SetActiveSelf(fiveStarsFillBar.gameObject, (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.FiveStar));
		NGUITools.SetActiveSelf(fiveStarsFillBar.transform.parent.gameObject, (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.FiveStar));
		// The status bar starts hidden; StartFreeSpin brings it in through SpinHUDSetActive(true).
		NGUITools.SetActive(freeSpinStatusBar.gameObject, false);
		
		// These subscriptions sit in Start because the window fields they pass are filled by
		// SetupFreeSpinWindows during Awake. The locked-symbols indicator listens to both spin
		// start and spin end.
		NotificationCenter.DefaultCenter.AddObserver(freeSpinStatusBar.freeSpinLockedSymbols, "OnSpinEnded");
		NotificationCenter.DefaultCenter.AddObserver(respinLockedSymbolsIndicator, "OnSpinEnded");
		NotificationCenter.DefaultCenter.AddObserver(respinLockedSymbolsIndicator, "OnSpinStarted");
		
		GameObject playerCreditsStat = GameObject.FindGameObjectWithTag("PlayerCreditsStatView");

		// Without the tagged object, playerCurrencyStatView stays null and StartFreeSpin skips
		// holding the credit display.
		if(playerCreditsStat == null)
		{
			Debug.LogError("Didn't find object with tag 'PlayerCreditsStatView', please tag the main player's currency stat view with this tag. Have a nice day.");
		}
		else
		{
			playerCurrencyStatView = playerCreditsStat.GetComponent<CurrencyStatView>();
		}
		
		StartCoroutine(LateStart());
	}

	/// <summary>
	/// Defers the machine-type filtering by one frame, past this frame's Start calls.
	/// </summary>
	IEnumerator LateStart()
	{
		yield return null;
		ShowUIElementsBaseOnMachineType();
	}
	
	void OnDisable()
	{
		// Drops pending Invoke calls such as PlayFreeSpinSoundDelayed, UpdateFreeSpinsPayout and
		// StartChooseABonus.
		CancelInvoke();
	}
	
	/// <summary>
	/// isChoosingPrize stays true until SubmitBattleArena clears it; the arena opens only after the
	/// window queue is empty.
	/// </summary>
	public void ShowChoosePrize()
	{
		if(battleArena != null)
		{
			isChoosingPrize = true;
			MonoSingleton<GameControlUI>.Instance.HideSpinControls();
			StartCoroutine(yieldBattleArena());
		}
		else
		{
			Debug.LogWarning("BattleArena is null for a " + LevelManager.CurrentLevel.machineType.ToString() +  " reel set");
		}
	}
	
	public void ShowFreeSpinWindow()
	{
		// Stays true until EndFreeSpinDelayed has routed to the results.
		ShowingFreeSpinUI = true;
		MonoSingleton<GameControlUI>.Instance.HideSpinControls();
		
		if(hasPrizeSelection)
		{
			// Example: a Pyramid machine with finalCreditPayout 500 waits 2.5 s, with payout 0 it
			// waits 1.5 s; machines without prize selection wait 0.2 s.
			StartCoroutine(yieldFreeSpinWindow((slotsEngine.machine.finalCreditPayout > 0) ? 2.5f : 1.5f));
		}
		else
		{
			StartCoroutine(yieldFreeSpinWindow(.2f));
		}
		RefreshStarsInBar();

		// Hide the reel frames for free spins
		MonoSingleton<GameControlUI>.Instance.TweenReelFrames(false);
	}
	
	void StartFreeSpin ()
	{
		// Hold the displayed player credits so they don't flash changing, we animated them when you won
		if (playerCurrencyStatView)
		{
			// credits will remain at last displayed amount until player hits spin
			// then currency display will catch up in on free spin start, see
			// SlotMachine.StartFreeSpin, where we set heldDisplayValue to false
			playerCurrencyStatView.HoldDisplayValue(true);
		}
		
		// Coin stack animations now fly to the status bar's coin destination instead of their
		// usual target.
		MonoSingleton<GameControlUI>.Instance.coinStacks.ChangeCashOutTarget(freeSpinStatusBar.freeSpinCoinDestination.transform, true);
		SpinHUDSetActive(true);

		// The multiplier display is hidden while a power-up is active; EndFreeSpinDelayed restores
		// it with UpdatePowerUp.
		if (slotsEngine.power_up_active)
		{
			MonoSingleton<GameControlUI>.Instance.HideMultiplier();
		}
		
		if(LevelManager.CurrentLevel != null && LevelManager.CurrentLevel.soundSet != null)
		{
			SoundManager.Play(LevelManager.CurrentLevel.soundSet.freeSpinsMusic, true, null);
		}
		
		// Presses spin for the player, so the first free spin starts straight from the start bar.
		SlotsEngine.Instance.PlayerPressSpinButton();
	}

	public void SubmitBattleArena()
	{
		isChoosingPrize = false;
	}
	
	IEnumerator yieldFreeSpinWindow(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		yield return null; // wait a frame after delay; without this, the first window of a batch might not get queued properly
		
		// Polls every frame until no window is queued or shown, so the start bar never opens on
		// top of another window.
		while(AbstractWindowsManager.Instance.DebugGetQueuedWindowsCount() > 0 || AbstractWindowsManager.Instance.DebugGetActiveWindowsCount() > 0)
		{
			yield return null;
		}
		
		// The label shows the number of free-spin tokens the machine holds at this moment.
		if(freeSpinStartBar.spinsStartLabel)
			freeSpinStartBar.spinsStartLabel.text = string.Format(Localization.Localize("you_earned_x_bonus_spins"), MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.GetTokenCount(SlotMachine.SpinType.FREESPIN));
		AbstractWindowsManager.Instance.AddToQueue(freeSpinStartBar.gameObject);

		NotificationCenter.DefaultCenter.PostNotification(null, "OnFreeSpinsStart");

		// The start sound plays 0.2 s after the bar is queued; OnDisable or UpdateFreeSpinsText
		// can cancel it through CancelInvoke.
		Invoke("PlayFreeSpinSoundDelayed", 0.2f);
	}
	
	IEnumerator yieldBattleArena()
	{
		// Same queue-draining wait as yieldFreeSpinWindow, after a fixed 0.5 s delay.
		yield return new WaitForSeconds(0.5f);
		
		while(AbstractWindowsManager.Instance.DebugGetQueuedWindowsCount() > 0 || AbstractWindowsManager.Instance.DebugGetActiveWindowsCount() > 0)
		{
			yield return null;
		}
		
		NGUITools.SetActive(battleArena.gameObject, true);
	}

	public void UpdateFreeSpinsText()
	{
		// When coin stacks are shown for every win, the payout label updates 1.75 s later.
		// CancelInvoke first leaves only the latest pending update, but it also cancels every
		// other pending Invoke on this component. Remaining spins update at once in both cases.
		if(MonoSingleton<GameControlUI>.Instance.showCoinStacks == GameControlUI.InGameCoinStacksOption.AllWins)
		{
			CancelInvoke(); 
			Invoke("UpdateFreeSpinsPayout", 1.75f);
		}
		else
		{
			UpdateFreeSpinsPayout();
		}
		UpdateFreeSpinsRemaining();
	}
	
	public void UpdateFreeSpinsRemaining()
	{
		// Remaining spins are the machine's current FREESPIN token count.
		string text = SlotsEngine.Instance.machine.GetTokenCount (SlotMachine.SpinType.FREESPIN).ToString ();

		freeSpinStatusBar.spinsRemainingLabel.text = text;
	}
	
	public void UpdateFreeSpinsPayout()
	{
		freeSpinStatusBar.spinsTotalWonLabel.SetText(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.totalFreespinPayout);
	}
	
	public void SpinHUDSetActive(bool isActive)
	{		
		StartCoroutine(yieldSpinUISetActive(isActive));
	}
	
	IEnumerator yieldSpinUISetActive(bool isActive)
	{
		// Showing activates the bar before the tween starts so the slide-in is visible, and resets
		// the bonus stars.
		if(isActive)
		{
			NGUITools.SetActive(freeSpinStatusBar.gameObject, isActive);
			bonusStarsBar.ResetVisibleStars();
		}
		
		// The tween's forward direction hides the HUD: showing plays it in reverse, hiding plays
		// it forward.
		freeSpinStatusBar.spinHUDTween.Play(!isActive);

		// Waits for the tween's delay plus duration, so a hidden bar is deactivated only after it
		// has slid out.
		yield return new WaitForSeconds(freeSpinStatusBar.spinHUDTween.duration + freeSpinStatusBar.spinHUDTween.delay);

		// do not move - starstobar needs this
		if(!isActive)
			NGUITools.SetActive(freeSpinStatusBar.gameObject, isActive);
	}
	
	void ShowUIElementsBaseOnMachineType()
	{
		// Find any objects tagged with FreeSpinUIElement
		freeSpinUIElements = GetComponentsInChildren<FreeSpinUIElement> (true);
		
		foreach (FreeSpinUIElement element in freeSpinUIElements)
		{
			// Inactive elements are included by the search above; each one stays active only when
			// its machineType list contains the engine's machine type.
			NGUITools.SetActiveSelf (element.gameObject, element.machineType.Contains (slotsEngine.machine.type));
		}
	}
	
	public void EndFreeSpin()
	{
		StartCoroutine(EndFreeSpinDelayed());
	}

	IEnumerator EndFreeSpinDelayed()
	{
		// The overlay stays up during the pause: 3.2 s when there was a payout, 0.2 s otherwise.
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.AddOverlay();
		// make the character experience their winning state
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.finalCreditPayout > 0)
		{
			yield return new WaitForSeconds(3.2f);
		}
		else
		{
			yield return new WaitForSeconds(.2f);
		}
		
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.RemoveOverlay();
		
		// Mirrors StartFreeSpin: without a power-up the multiplier is hidden, with one it is
		// refreshed.
		if (!slotsEngine.power_up_active)
		{
			MonoSingleton<GameControlUI>.Instance.HideMultiplier();
		}
		else
		{
			MonoSingleton<GameControlUI>.Instance.UpdatePowerUp();
		}

		if(LevelManager.CurrentLevel != null && LevelManager.CurrentLevel.soundSet != null)
		{
			SoundManager.StopMusic();
		}		
		
		NotificationCenter.DefaultCenter.PostNotification(null, "OnFreeSpinsEnd");
		
		// Routing uses the level's machine type. FiveStar queues the bonus picker 0.1 s later and
		// writes the final payout to the status bar label; the cast assumes the engine machine is
		// a FiveStarSlotMachine.
		if(LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.FiveStar)
		{
			Invoke("StartChooseABonus",.1f);
			FiveStarSlotMachine machine = (FiveStarSlotMachine)MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine;
			freeSpinStatusBar.spinsTotalWonLabel.SetText(machine.totalFreespinPayout);
			MonoSingleton<GameControlUI>.Instance.HideTopBar();
		}
		else if(LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.AtlantisCity)
		{
			ShowAtlantisResults();
		}
		else
		{
			SpinResults();
		}
		
		// Cleared as soon as routing is done, while the results or bonus windows may still be
		// open.
		ShowingFreeSpinUI = false;
	}
	
	public void SpinResults()
	{
		SpinResults(0);
	}
	public void SpinResults (decimal winnings)
	{
		// Zero means "use the machine total", so an explicit 0 also falls back. Example:
		// SpinResults(0) with totalFreespinPayout 150 shows 150 credits.
		if(winnings == 0)
		{
			winnings = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.totalFreespinPayout;
		}

		MonoSingleton<GameControlUI>.Instance.ShowTopBar();
		freeSpinResults.spinsResultsLabel.text = string.Format(Localization.Localize("you_won_XXX_credits"),winnings.ToString(SlotsLiteGame.numberFormat));
		ResultsUISetActive(true);
		// The results window is shown before the HUD starts sliding out.
		SpinHUDSetActive(false);
		MonoSingleton<GameControlUI>.Instance.FinishSpinResults();
	}
	
	private void ShowAtlantisResults()
	{
		
		// The overlay added here is not removed in this method.
		SlotsEngine.Instance.AddOverlay();

		NGUITools.SetActive(atlantisCityResults.gameObject, true);
		atlantisCityResults.atlantasTotalBonusCount.text = atlantisMachine.totalFreespinBonusSymbols.ToString();
		atlantisCityResults.atlantasTotalBonusValue.text = atlantisMachine.finalFreespinExtraBonus.ToString(Game.numberFormat);
	}
	
	void ResultsUISetActive (bool isActive)
	{
		NGUITools.SetActive(freeSpinResults.gameObject, isActive);
		freeSpinResults.continueButton.isEnabled = true; // reset this, in case player clicked it after they were at max payout.
	}

	public void OnStartFreeSpinPressed()
	{
		StartFreeSpin();
	}
	
	public void ShowBirthdayPartyChoice()
	{
		birthdayPartyChoice.Show();
	}
	
	public void Spin2xLabelSetActive(bool isActive)
	{
		if(freeSpinStatusBar.freeSpin2XLabel)
		{
			NGUITools.SetActive(freeSpinStatusBar.freeSpin2XLabel.gameObject, isActive);
		}
	}

	public void Spin3xLabelSetActive(bool isActive)
	{
		if(freeSpinStatusBar.freeSpin3XLabel)
		{
			NGUITools.SetActive(freeSpinStatusBar.freeSpin3XLabel.gameObject, isActive);
		}
	}

	public void freeSpinReachedBonusStar(int num = 1)
	{
		// Example: the default num of 1 shows "+1".
		additionalSpinsMessage.ShowMessage("+" + num);
	}

	/// <summary>
	/// Example: a creditWinningsMult of 3 shows both the 2x and 3x labels, 2 shows only 2x, 1 shows
	/// neither.
	/// </summary>
	public void RefreshStarsInBar()
	{
		MonoSingleton<FreeSpinUI>.Instance.Spin2xLabelSetActive(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.creditWinningsMult >= 2);
		MonoSingleton<FreeSpinUI>.Instance.Spin3xLabelSetActive(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.creditWinningsMult >= 3);
	}
	
	void StartChooseABonus()
	{
		// Queued with 63 as the window manager's second argument.
		AbstractWindowsManager.Instance.AddToQueue(chooseABonus.gameObject, 63);
	}
	
	void PlayFreeSpinSoundDelayed()
	{
		SlotsSounds.Instance.PlaySound(SlotsSounds.Instance.rewards.freeSpinsStartSound, "UI");
	}
	
	#region React_To_SlotEngine
	
	// observers for slot engine messages

	public void OnPlayerWin(Notification notification)
	{
		
	}
	public void OnSpinStarted(Notification notification)
	{
		
	}
	public void OnSpinEnded(Notification notification)
	{
		// On Casino machines, a streak of 1 hides the spin controls, fades the status bar panel
		// out and shows the streak message. A streak of 0 while the message is visible hides it
		// and brings the status bar back, and spin controls return only if the machine has no
		// further token queued.
		if (slotsEngine.machine.type == SlotMachine.MachineType.Casino)
		{
			respinStreakMessage.PlayParticles();

			if (casinoMachine.winningStreak == 1)
			{
				MonoSingleton<GameControlUI>.Instance.HideSpinControls();
				freeSpinStatusBar.GetComponent<UIPanel>().alpha = 0;
				respinStreakMessage.Show();
				respinStreakMessage.PlayIntialLockedParticle();
			}

			if (casinoMachine.winningStreak == 0 && respinStreakMessage.gameObject.activeSelf)
			{
				respinStreakMessage.Hide();
				freeSpinStatusBar.GetComponent<UIPanel>().alpha = 1;

				if (slotsEngine.machine.NextToken() == SlotMachine.SpinType.NONE)
				{
					MonoSingleton<GameControlUI>.Instance.ShowSpinControls();
				}
			}
		}
		
		// On Plato machines the controls hide when a respin follows a normal spin, and come back
		// when the current respin is followed by something other than a respin.
		if (slotsEngine.machine.type == SlotMachine.MachineType.Plato)
		{
			// Hide the spin controls if going in to a respin, don't do it if already in a free spin!
			if (slotsEngine.machine.NextToken() == SlotMachine.SpinType.RESPIN && slotsEngine.machine.spinType != SlotMachine.SpinType.RESPIN)
			{
				MonoSingleton<GameControlUI>.Instance.HideSpinControls();
				
				respinLockedSymbolsIndicator.Show();
				respinLockedSymbolsIndicator.RefreshLocked();
			}
			
			// Show the spin controls
			if (slotsEngine.machine.spinType == SlotMachine.SpinType.RESPIN && slotsEngine.machine.NextToken() != SlotMachine.SpinType.RESPIN)
			{
				MonoSingleton<GameControlUI>.Instance.ShowSpinControls();
				
				respinLockedSymbolsIndicator.Hide();
			}
			
		}
	}
	
	#endregion
	
	private T GetFreeSpinWindow<T>() where T : Component
	{
		// Inactive children are searched too.
		Component[] windows = gameObject.GetComponentsInChildren(typeof(T), true);
		
		// With several matches the last one found is returned; with none, an error is logged and
		// null is returned.
		if(windows.Length > 0)
		{
			// This is to allow multiple reelsets if we hide the holder object.  Trying to avoid an entire prefab/object per machine type
			return windows[windows.Length - 1] as T;
		}
		
		Debug.LogError("GetFreeSpinWindow<" + typeof(T).ToString() + ">() could not find it's window. (found :" + windows.Length + " '" + typeof(T).Name +  " when searching)." , gameObject);
		return null;
	}
	
	/// <summary>
	/// Fields already assigned in the Inspector are kept; only empty ones are looked up among the
	/// children.
	/// </summary>
	public void SetupFreeSpinWindows()
	{
		if(!freeSpinStartBar)
			freeSpinStartBar = GetFreeSpinWindow<FreeSpinStartBar>();
		
		if(!freeSpinStatusBar)
			freeSpinStatusBar = GetFreeSpinWindow<FreeSpinStatusBar>();
		
		if(!freeSpinResults)
			freeSpinResults = GetFreeSpinWindow<FreeSpinResults>();
		
		if(!birthdayPartyChoice)
			birthdayPartyChoice = GetFreeSpinWindow<BirthdayPartyChoiceSelection>();
		
		if(!chooseABonus)
			chooseABonus = GetFreeSpinWindow<ChooseABonus>();
		
		if(!additionalSpinsMessage)
			additionalSpinsMessage = GetFreeSpinWindow<WinMessage>();
		
		if(!bonusStarsBar)
			bonusStarsBar = GetFreeSpinWindow<BonusStarsBar>();
		
		if(!fiveStarsFillBar)
			fiveStarsFillBar = GetFreeSpinWindow<FiveStarFillBar>();

		if(!atlantisCityResults)
			atlantisCityResults = GetFreeSpinWindow<AtlantisCityResults>();
		
		if(!flyingStarParent)
			flyingStarParent = GetFreeSpinWindow<FreeSpinFlyingStarsPanel>();
		
		if(!respinStreakMessage)
			respinStreakMessage = GetFreeSpinWindow<RespinStreakMessage>();
		
		if(!respinLockedSymbolsIndicator)
			respinLockedSymbolsIndicator = GetFreeSpinWindow<FreeSpinLockedSymbolsIndicator>();

		if (!battleArena)
			battleArena = GetFreeSpinWindow<UIBattleArena>();
	}
}
