using System;
using System.Collections.Generic;
using UnityEngine;

public class GameControlUI : MonoSingleton<GameControlUI>
{
  public enum InGameCoinStacksOption
  {
    AllWins,
    BigWinsOnly,
  }

  public enum TimeSpeed
  {
    normal,
    fast,
    slow
  }

  // Pointers to various prefabs and objects that are attached on the main game UI.

  private SlotsEngine                       slotsEngine;
  [HideInInspector] public BLLCreator       buttonLevelLoaderCreator;
  [HideInInspector] public MenuCarousel     menuCarousel;
  [HideInInspector] public MenuGrid         menuGrid;
                    public UIButton         powerSpinButton;
                    public BetPopupList     betPopupList;
                    public UIPanel          betChangedPanelActivate;
                    public UILabel          linesLabel;   // UiHolder/GameBottomButtonRow/Node - Button Row/Bet Row/LinesContainer/Label_Lines
                    public UILabel          betTotal;
                    public UILabel          lastWinLabel;
                    public UIButton         maxBetButton;
                    public bool             playingMinigameOutsideSpin;

  [SerializeField]  private decimal         lowCreditsNormalThreshold;
                    public GameObject       lowCreditsSlideDownPrompt;
                    public GameObject       notCreditsMaxBetPrompt;
                    public bool             notCreditsMaxBetPromptAppeared;
  
                    public GeneralCoinStackManager coinStacks;
                    public InGameCoinStacksOption  showCoinStacks = InGameCoinStacksOption.AllWins;

                    private TweenColor      chargingTweener;
                    public UISlider         powerUpSlider;
                    public UISprite         powerUpSliderSprite;
                    public UILabel          powerUpSliderLabel;
                    public UILabel          powerUpChargingLabel;
                    public UILabel          powerUpChargingLabel2;
                    private bool            showingPowerUpButton;
                    public PowerSpinActivateChoice powerUpActivate;
                    public GameObject[]     powerUpReelGlowEffect;
                    private bool            playingReelGlowEffect;
                    public ParticleSystem[] powerUpActivateEffect;
                    public ParticleSystem[] powerUpSpinEffect;
                    public PowerupPurchaseSucceededWindow powerupPurchaseSucceededWindow;

                    public ParticleSystem   scoreParticle;

                    public HideSpinControlsTween[] hideSpinControlsTweens = new HideSpinControlsTween[3];
                    public HideDuringBonusSpins[]  hideDuringBonusSpins;
                    public UILabel                 levelLabel;
                    public UILabel                 expLabel;
                    public UISlider                expSlider;
                    public SliderParticleEffect    expSliderEffect;
                    public UILabel                 nextLevelLabel;
                    public Color                   winFontHighlightColor = new Color(1f, 0.8f, 0.3f);
                    private Color                  winFontNormalColor    = new Color(0.5f, 0.6f, 1f);
                    public Color                   chargingColor = new Color(0.4f, 1f, 0.7f);
                    public Color                   powerUpColor  = new Color(1f, 0.6f, 0.3f);

                    public UITweener               betHighlight1; //BetPanelLotsaClicks/panel_bet/background
                    public UITweener               betHighlight2; //BetPanelLotsaClicks/panel_bet/background2
                    public ParticleSystem          particleBetExp;
                    public ParticleSystem          particleBetExpPortrait;
                    public GameObject              effectObjectBetExp;

                    public UILabel                 freeKeysLabel;
                    public ParticleSystem          freeKeysParticle;
                    public UITweener               freeKeysHighlight;
                    public UIPanel                 freeKeyEarnedWindow;
                    public UIPanel[]               mainMenuUIPanels;

                    public UITweener               ReelsFrameFreeSpin;
                    public Camera                  cameraBackground;
                    public GameObject              bonusSpinCount;
                    public UILabel                 bonusSpinsRemainingLabel;

  [HideInInspector] public FiveStarFillBar         fiveStarsFillBar;
                    public GameObject              bPartyBonusScreenPrefab;
                    private GameObject             bPartyBonusScreenGO;

                    public ParticleSystem          stairwayStartPos;
                    public WinMessage              freeSpin2XMM    = null;
                    public WinMessage              freeSpin3XMM    = null; 
                    public GameObject              freeSpin2XLabel = null;
                    public GameObject              freeSpin3XLabel = null;
                    public UILabel                 multiplierLabel;
                    public Transform               multiplierIcon;
                    private UILabel                multiplierIconLabel;
                    public GameObject[]            deactivateDuringMiniGame;
                    public WinMessage              winMessageUI;
                    public WinMessageStack         winMessageStack;
                    public GameObject              errorWindow;
                    public GameObject              doubleUpButton;
                    // UI elements used during spin animations. 
                    [NonSerialized]  private bool       showingMultiplier = false;
                    [NonSerialized]  private bool       playingMinigameMusic;
                    [NonSerialized]  private bool       firstEntryToGame = false;          

  // Misc. UI data
  [NonSerialized]  private string           miniGameLevelName = "MiniGame_Stairway";
  [NonSerialized]  private decimal          minigameCachedBet = 1m;
  [NonSerialized]  private bool             betInit;
  [NonSerialized]  private bool             previous;
  [NonSerialized]  private decimal          lastMultiplier = 1m;
                   private TimeSpeed        timeSpeed;

  /// <summary>
  /// // NOTE: Do not use this, as its multiple hard-coded to the first bet selection (x10).
  /// It has been updated recently to use the game's currency mode to pick proper value,
  /// but still it's not updated based to the currently selected bet of the player,
  /// nor it stays the same. Only the minimum bet selection has been factored in.
  /// </summary>
  public decimal lowCreditsThreshold
  {
    get
    {
      if (SlotsLiteConstants.getBetCount() < 1)
        return 0;

      if (lowCreditsNormalThreshold == 0)
      {
        // NOTE: Yes, it's a little back-asswards, but we're making sure in either case of current mode for RC or Bux version of game,
        // that we display low-credits for x10        
        lowCreditsNormalThreshold = Math.Min(
          Math.Max(  CurrencyMode.getCreditBetMode(), SlotsLiteConstants.getBet(0) )
          * MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.betBaseMult * 10m,
          SlotsLiteConstants.getBet(SlotsLiteConstants.getBetCount() - 1) 
                    * 0.5m);                       // Or 1/2 of the max bet
      }
      return lowCreditsNormalThreshold;
    }
  }

  private bool useReelGlow
  {
    get
    {
      return slotsEngine.machine.type == SlotMachine.MachineType.ReelsOne
          || slotsEngine.machine.type == SlotMachine.MachineType.Tumble;
    }
  }


  public bool isPreviousStage
  {
    get { return previous; }
    set { previous = value; }
  }

  public bool WaitForCoinsToUpdateStats
  { get { return showCoinStacks == InGameCoinStacksOption.AllWins; } }


  // Initialize the game's UI, including subscribing to relevant events,
  public void Awake()
  {
    NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
    NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
    NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
    NotificationCenter.DefaultCenter.AddObserver(this, "OnMiniGameComplete");
    NotificationCenter.DefaultCenter.AddObserver(this, "UpdatePlayerStats");
    NotificationCenter.DefaultCenter.AddObserver(this, "OnReelsInitialized");
    NotificationCenter.DefaultCenter.AddObserver(this, "OnPowerupPurchaseSucceeded");
    NotificationCenter.DefaultCenter.AddObserver(this, "OnPowerUpCharge");
    NotificationCenter.DefaultCenter.AddObserver(this, "OnPlayerCreditsCountingUp");
    NotificationCenter.DefaultCenter.AddObserver(this, "OnServerSync");
    NotificationCenter.DefaultCenter.AddObserver(this, "ShowOutOfCredits");
    
    if (UnityEngine.Application.isEditor)
      CheckGameUISetup();
 
    // Initialize any special button-level-loaders/menu-grids for this game.
    // This lobby select is created at Awake() time, so that the components can initialize at their Start(),
    // if needed.
    buttonLevelLoaderCreator = FindObjectOfType<BLLCreator>();
    menuCarousel = FindObjectOfType<MenuCarousel>();
    menuGrid = FindObjectOfType<MenuGrid>();

    // NOTE: This should really be handled by SoundManager... as events occur.
    if (UnityEngine.PlayerPrefs.HasKey("AudioPlaybackEnabled") && UnityEngine.PlayerPrefs.GetInt("AudioPlaybackEnabled") == 0)
      AudioListener.volume = 0;    

    // These are used to show 'red alert' gameobject when critically low Credit levels are reached
    if ( this.lowCreditsSlideDownPrompt   && !this.lowCreditsSlideDownPrompt.activeSelf)
      Debug.LogError("Low-Credits Top-Up Slide-Down is inactive on Awake(), this will cause NotificationCenter collection was modified errors. ", this.lowCreditsSlideDownPrompt.gameObject);
  }


  public void Start()
  {
    // Setup pointers/references as needed.
    slotsEngine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;

    // Initialize UI data.
    if (lastWinLabel != null)
      winFontNormalColor = lastWinLabel.color;

    if ((bool)buttonLevelLoaderCreator)
      buttonLevelLoaderCreator.CreateItems();
    else if ((bool)menuGrid)
      menuGrid.CreateItems();

    if ((bool)lastWinLabel)
      UpdateLastWin(0);

    if ( powerUpSliderLabel != null )
      powerUpSliderLabel.text = string.Empty;

    // Setup the backgrop's tint using the current level's tint.
    if ((bool)cameraBackground)
      cameraBackground.backgroundColor = LevelManager.CurrentLevel.background * 0.33f;

    // Check for start-up bonus spins triggered.
    if (slotsEngine.machine.GetTokenCount(SlotMachine.SpinType.BONUS) > 0)
      BonusSpinMode(true);

    // Turn off indicators here.
    foreach (GameObject gameObject in powerUpReelGlowEffect)
      NGUITools.SetActive(gameObject, false);

    betInit = false;
    StartCoroutine(LateStart());
  }
  
  System.Collections.IEnumerator LateStart()
  {
    yield return null;
    UpdateBetInfoLabels();
  }

  public void OnEnable()
  {
    if (App.Player != null)
      PlayerScore.Instance.UpdateCreditsTextNow();
  }


  public void OnReelsInitialized()
  {
    firstEntryToGame = true;
 
    Invoke("disableEntryToGame", 0.6f);    
  }

  void disableEntryToGame()
  {
    firstEntryToGame = false;
  }

  void InitializeJackPot()
  {    
  }

  // Update game logic for key bindings.
  void Update()
  {
    if (Application.isEditor)
    {      
      // Take a screenshot instantly.
      if (Input.GetKeyDown(KeyCode.F12))
      {                
        String screenshotName = "screenshot-" + String.Format("text-{0:yyyy-MM-dd_hh-mm-ss-tt}.png", System.DateTime.Now);
        Debug.LogError("Captured screenshot " + screenshotName);
        Application.CaptureScreenshot(screenshotName, 2);
      }     
  

      // Fast forward.
      if (Input.GetKey( KeyCode.LeftShift ) && Input.GetKey( KeyCode.LeftControl ))
      {
        if (this.timeSpeed != TimeSpeed.fast)
        {
          this.timeSpeed = TimeSpeed.fast;
          Time.timeScale = 8f;
        }
      }
      // Slow down.
      else if (Input.GetKey( KeyCode.LeftShift ) && Input.GetKey( KeyCode.LeftAlt ))
      {
        if (this.timeSpeed != TimeSpeed.slow)
        {
          this.timeSpeed = TimeSpeed.slow;  
          Time.timeScale = 0.33f;
        }
      }
      else if (this.timeSpeed != TimeSpeed.normal)
      {
        this.timeSpeed = TimeSpeed.normal;
        Time.timeScale = 1f;
      }
    }
  }
 

  /// <summary>
  /// Button event handler for changing the bet by +1 unit.
  /// </summary>
  public void BetPlusButton()
  {
    if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection < SlotsLiteConstants.getBet(SlotsLiteConstants.getBetCount() - 1))
      slotsEngine.IncrementBet();
    else slotsEngine.SetBetLevel(SlotsLiteConstants.getBet(0)); // Wrap-around to first bet index.

    OnBetSelectionChange(slotsEngine.machine.currentPlayPrice.ToString());

     // Always cancel auto-spin when changing the bet. We don't want hundreds of dollars of autospins at
     // super high bets.
    if ((bool)ButtonAutoSpin.Instance)
      ButtonAutoSpin.Instance.CancelAutoSpin();
  }

  public void BetMinusButton()
  {
    if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection > SlotsLiteConstants.getBet(0))
      slotsEngine.DecrementBet();
    else 
      slotsEngine.SetBetLevel(SlotsLiteConstants.getBet(SlotsLiteConstants.getBetCount() - 1)); // Wrap-around to last bet index.

    OnBetSelectionChange(slotsEngine.machine.currentPlayPrice.ToString());

    // Always cancel auto-spin when changing the bet. We don't want hundreds of dollars of autospins at
    // super high bets.
    if ((bool)ButtonAutoSpin.Instance)
      ButtonAutoSpin.Instance.CancelAutoSpin();
  }


  // Event Handler for a change in the bet selection, doing a 2-way updated between UI elements and SlotsEngine's bet value.
  public void OnBetSelectionChange(string selected)
  {
    NotificationCenter.DefaultCenter.PostNotification(this, "OnBetSelectionChange");    

    if ((bool)betChangedPanelActivate && betChangedPanelActivate.gameObject.activeSelf == false)
      NGUITools.SetActive(betChangedPanelActivate.gameObject, true);
  }

  /// <summary>
  /// Disables jackpot multi-level popup.
  /// </summary>
  public void disableJackpotMultiplierPopup()
  {
  }

  /// <summary>
  /// Updates the jackpot multiplier popup visibility state.
  /// </summary>
  public void updateJackpotMultiplierPopup()
  {
  }

  /// <summary>
  /// Updates the bet info labels.
  /// </summary>
  public void UpdateBetInfoLabels()
  {
    if ( betTotal != null )
    {
      betTotal.text = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.currentPlayPrice.ToString(SlotsLiteGame.numberFormat);
      
      
      if ((bool)betTotal.GetComponent<LimitIntLabelTextSize>())
        betTotal.GetComponent<LimitIntLabelTextSize>().checkLabelDigits();
    }
    
    if ( betPopupList != null )
      betPopupList.SetText();

    if ( linesLabel != null )
      linesLabel.text = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.lineLevelSelection.ToString();
  }

  public void PlayBetChangedEffect()
  {
    if (betHighlight1)
    {
      betHighlight1.Reset();
      betHighlight1.Play(true);
    }
    if (betHighlight2)
    {
      betHighlight2.Reset();
      betHighlight2.Play(true);
    }
  }

  /// <summary>
  /// Updates the last win ui.
  /// </summary>
  /// <param name="val">Value.</param>
  public void UpdateLastWin(decimal val)
  {
    string toWin = val.ToString(SlotsLiteGame.numberFormat);

    lastWinLabel.text = toWin;
    lastWinLabel.color = winFontHighlightColor;
    TweenColor.Begin(lastWinLabel.gameObject, 5f, winFontNormalColor).method = UITweener.Method.EaseOut;
    UITweener component = lastWinLabel.GetComponent(typeof(UITweener)) as UITweener;
    component.delay = 2.5f;
  }

  public void UpdatePowerUp()
  {
    if ( powerUpSlider != null )
      powerUpSlider.sliderValue = 1f * MonoSingletonSelfGenerating<SlotsEngine>.Instance.power_up_charge / 100f;

    if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.power_up_charge == 100 && showingPowerUpButton == false && MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.spinType != SlotMachine.SpinType.FREESPIN)
    {
      if (SlotsLiteConstants.getGame() == SlotsLiteConstants.GameNames.FairyTale)
        Debug.LogError("TODO: make fairytale activate freespin powerup thingy");
      else
        if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.power_up_active == false)
          ShowPowerUpActivate();
    }
  }

  public void PowerUpChargeCheat()
  {
    if (Application.isEditor)
    {
      MonoSingletonSelfGenerating<SlotsEngine>.Instance.power_up_charge = 99;
      UpdatePowerUp();
    }
  }

  public void ShowPowerUpActivate()
  {
    if ( powerUpActivate != null )
      NGUITools.SetActive(powerUpActivate.gameObject, true);

    // Always cancel auto-spin when triggering the power-up.
    if ((bool)ButtonAutoSpin.Instance)
      ButtonAutoSpin.Instance.CancelAutoSpin();
  }
  
  public void ShowPowerUpButton(bool state)
  {
    if (powerUpSlider != null && powerSpinButton != null)
    {
      showingPowerUpButton = state;
      NGUITools.SetActive(this.powerUpSlider.gameObject, !state);
      NGUITools.SetActive(this.powerSpinButton.gameObject, state);

      if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.power_up_active)
      {
        powerUpSliderSprite.color = chargingColor;
        chargingTweener = TweenColor.Begin(powerUpSliderSprite.gameObject, 0.25f, powerUpColor);
        chargingTweener.style = UITweener.Style.PingPong;
      }
      else
      {
        if (chargingTweener)
          this.chargingTweener.Reset();

        powerUpSliderSprite.color = chargingColor;
        powerUpSliderLabel.text = string.Empty;
        powerUpChargingLabel.text = "CHARGING";
        powerUpChargingLabel2.text = "CHARGING";
      }
    }
  }

  public void OnPowerUpStart()
  {
    SoundManager.Play(SlotsSounds.Instance.reels.powerSpinBackgroundLoop, true, null);
  }

  public void StopPowerUp()
  {
    SoundManager.StopMusic();
    UpdatePowerUp();
    ShowPowerUpButton(false);
    HideMultiplier();
    PlayReelGlowEffect(false);
  }

  public void PlayReelGlowEffect( bool state )
  {
    if (state != playingReelGlowEffect)
    {
      this.playingReelGlowEffect = state;

      // Toggle all reel glows
      foreach (GameObject gameObject in powerUpReelGlowEffect)
        NGUITools.SetActive(gameObject, state);

      // Toggle all power-up effects
      foreach (ParticleSystem particles in powerUpSpinEffect)
      {
        if (state)
          particles.Play();
        else
          particles.Stop();
      }
    }
  }

  public void ShowLevelUpWindow(bool showActualWindow = true)
  {
    if (showActualWindow)
      this.ShowLevelUpNow();
  }

  private void ShowLevelUpNow()
  {
    ConnectionlessPopupManager.EnableWindow<ChooseBonusReward>();
    string machine = LevelManager.getNewlyUnlockedMachine(App.Player.level);
    if (machine != null)
      ConnectionlessPopupManager.EnableWindow<NewMachineUnlockedWindow>().SetGame(machine);
  }


  public void ShowFreeKeyEarnedWindow() { }

  public void FinishSpinResults()
  {
    ShowSpinControls();
    TweenReelFrames(true);
  }

  /// <summary>
  /// Hides the spin x labels.
  /// </summary>
  /// <param name="isActive">If set to <c>true</c> is active.</param>
  public void HideSpinXLabels(bool isActive)
  {
    if (MonoSingleton<FreeSpinUI>.Instance != null)
    {
      MonoSingleton<FreeSpinUI>.Instance.Spin2xLabelSetActive(false);
      MonoSingleton<FreeSpinUI>.Instance.Spin3xLabelSetActive(false);
    }
  }

  /// <summary>
  /// Tweens the reel frames.
  /// </summary>
  /// <param name="playDirection">If set to <c>true</c> play direction.</param>
  public void TweenReelFrames(bool playDirection)
  {
    if ( ReelsFrameFreeSpin != null )
      ReelsFrameFreeSpin.Play(playDirection);
  }
  
  public void HideAllControls()
  {
    HideSpinControls();
    HideTopBar();
  }
  
  public void ShowAllControls()
  {
    ShowSpinControls();
    ShowTopBar();
  }
  
  public void HideSpinControls()
  {
    foreach (HideSpinControlsTween tween in hideSpinControlsTweens)
      tween.Show(false, HideSpinControlsTween.ControlsType.SpinControls );
  }
  
  public void ShowSpinControls()
  {
    foreach (HideSpinControlsTween tween in hideSpinControlsTweens)
      tween.Show(true, HideSpinControlsTween.ControlsType.SpinControls);
  }
  
  public void HideTopBar()
  {
    foreach (HideSpinControlsTween tween in hideSpinControlsTweens)
      tween.Show(false, HideSpinControlsTween.ControlsType.TopStatusBar );
  }
  
  public void ShowTopBar()
  {
    foreach (HideSpinControlsTween tween in hideSpinControlsTweens)
      tween.Show(true, HideSpinControlsTween.ControlsType.TopStatusBar);
  }
  
  public void BonusSpinMode(bool state, float delay = 0f)
  {
    if ((bool)bonusSpinCount)
    {
      ToggleDoubleUpButton(false);
      StartCoroutine(bonusSpinModeStart(state, delay));
    }
  }
  
  System.Collections.IEnumerator bonusSpinModeStart(bool state, float delay = 0f)
  {
    yield return new WaitForSeconds(delay);
    
    foreach (HideDuringBonusSpins hideDuringBonusSpins in this.hideDuringBonusSpins)
      NGUITools.SetActive(hideDuringBonusSpins.gameObject, !state);

    ShowSpinControls();
    NGUITools.SetActive(bonusSpinCount, state);
    UpdateBonusSpinsText();
  }
  
  public void UpdateBonusSpinsText()
  {
    if (bonusSpinsRemainingLabel)
      bonusSpinsRemainingLabel.text = slotsEngine.machine.GetTokenCount(SlotMachine.SpinType.BONUS).ToString();
  }

  public void OnDoubleBetPress()
  {
    slotsEngine.DoubleBetLevel(); // by call backs this will set new pay line and bet .
  }

  /// <summary>
  /// Invoked when the max bet button is pressed.
  /// </summary>
  public void OnMaxBetPress()
  {
    slotsEngine.machine.SetLineLevel(slotsEngine.machine.numberOfLines);
    slotsEngine.SetMaxBetLevel();
    MonoSingleton<LinesManager>.Instance.HideWinningLines();

    if (App.Player.isNew)
    {
      if (firstMaxBetEver)
      {
        Dictionary<string, object> args = new Dictionary<string, object>();
        args.Add("Count", "1");
        App.Tracker.track(Events.MAX_BET_FTUX, args, false);
        firstMaxBetEver = false;
      }
    }
    else
      firstMaxBetEver = false;

    ShowNotCreditsMaxBetPrompt();
  }

  public void ShowMultiplier()
  {
    if (slotsEngine.machine.creditWinningsMult != lastMultiplier)
    {
      if (useReelGlow)
        PlayReelGlowEffect(true);

      lastMultiplier = slotsEngine.machine.creditWinningsMult;
    }
    TweenReelFrames(false);
  }

  public void HideMultiplier()
  {
    lastMultiplier = 0;
    TweenReelFrames(true);
  }

  /// <summary>
  /// Triggered when "Get More" pressed
  /// </summary>
  public void OnButtonGetMorePressed()
  {
    GeneralPurchaseWindow purchaseWindow = FindObjectOfType(typeof(GeneralPurchaseWindow)) 
                                         as GeneralPurchaseWindow;
  }

  /// <summary>
  /// Event responder for when a spin has started.
  /// </summary>
  /// <param name="notification">Notification.</param>
  public void OnSpinStarted(Notification notification)
  {
    if (slotsEngine.power_up_active)
      UpdatePowerUp();

    if (slotsEngine.machine.spinType == SlotMachine.SpinType.NORMAL)
    {
      if (particleBetExpPortrait != null && UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait)
        particleBetExpPortrait.Play();
      else if (particleBetExp)
        particleBetExp.Play();
    }

    UpdateBonusSpinsText();    
    ToggleDoubleUpButton(false);

    if (SlotsLiteConstants.getBetCount() < 1)
      return;
  }

  /// <summary>
  /// Event responder for when a spin has ended.
  /// </summary>
  /// <returns>Always null.</returns>
  /// <param name="notification">Notification.</param>
  public System.Collections.IEnumerator OnSpinEnded(Notification notification)
  {
    // Check to disable a bonus spin
    if (slotsEngine.machine.spinType == SlotMachine.SpinType.BONUS
      && slotsEngine.machine.GetTokenCount(SlotMachine.SpinType.BONUS) <= 0)
      BonusSpinMode(false);
    
    // Check for low-credits persistent window, or one-time
    if (slotsEngine.machine.NextToken() == SlotMachine.SpinType.NONE)
      CheckLowCredits();

    // Check pay effects and turn off glow if needed.
    if (slotsEngine.machine.freespinFeatureTriggered)
    {
      this.PlayReelGlowEffect(false);
    }
    else if (slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN && slotsEngine.machine.NextToken() != SlotMachine.SpinType.FREESPIN)
    {
      this.PlayReelGlowEffect(slotsEngine.power_up_active);
    }
    else if (slotsEngine.machine.creditWinningsMult > 1 && useReelGlow)
    {
      this.PlayReelGlowEffect(true);
    }
    
    // Finally, turn off power-ups after the last spin.
    if ( slotsEngine.power_up_finished )
      StopPowerUp();
      
    if (SlotsLiteGame.DubZilch.last_awarded_amount > 0m && slotsEngine.machine.NextToken() == SlotMachine.SpinType.NONE)
    {
      ToggleDoubleUpButton(true);
    }
    
    return null;
  }

  /// <summary>
  /// Event handler for when a minigame is complete.
  /// </summary>
  /// <param name="notification">Notification.</param>
  public void OnMiniGameComplete(Notification notification)
  {
    if (playingMinigameOutsideSpin)
    {
      PlayerScore.Instance.AddCredits(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.minigameCreditValue, 1.3f, false, true);
      this.playingMinigameOutsideSpin = false;
    }

    SlotsLiteGame.playing_miniGame = false;
    
    // Check and stop minigame music
    if (playingMinigameMusic)
      SlotsSounds.Instance.music.Stop();

    if (slotsEngine.machine.NextToken() == SlotMachine.SpinType.FREESPIN)
    {
      if (LevelManager.CurrentLevel != null && LevelManager.CurrentLevel.soundSet != null)
        SoundManager.Play(LevelManager.CurrentLevel.soundSet.freeSpinsMusic, true, null); // Resume free-spin music
    }
    else
      ShowSpinControls();

    ResumeMainGame();
  }

  public void PlayMiniGame(string specificMiniGameName )
  {
    miniGameLevelName = specificMiniGameName;
    PlayMiniGame( 0 );
  }

  public void PlayMiniGame( [System.Runtime.InteropServices.Optional] decimal minigamebet, bool playingWithoutSpin = false )
  {
    playingMinigameOutsideSpin = playingWithoutSpin;

    // track mini games count - signal Analytics.
    Dictionary<string, object> args = new Dictionary<string, object>();
    args.Add("Amount", 1);
    App.Tracker.track(Events.LOCATION_MINIGAME + " " + LevelManager.CurrentLevel.levelName, args, false);

    ConnectionlessPopupManager.EnableWindow<WaitForMiniGameComplete>(WindowDepths.DEPTH_128,true);
  }


  /// <summary>
  /// Invoked when a mini-game is actually triggered in the spin flow; the main game control should then be suspended
  /// and the minigame's UI should fire before it loads.
  /// </summary>
  public void OnMiniGameWasTriggered()
  {
    // Avoid re-entry
    if (SlotsLiteGame.playing_miniGame)
      return;

    // Block-off main game
    SlotsLiteGame.playing_miniGame = true;

    // Hide spin controls; they are shown again when the mini-game ends.
    HideSpinControls();

    // Prepare spin delay.
    CancelInvoke("PlayMiniGameDelayed");
    CancelInvoke("PlayMiniGameSound");
    CancelInvoke("PlayMiniGameMusic");

    Invoke("PlayMiniGameDelayed", 2f);
    Invoke("PlayMiniGameSound", 0.33f);

    // Keep the free-spin music playing when free spins follow.
    if (slotsEngine.machine.NextToken() != SlotMachine.SpinType.FREESPIN)
      Invoke("PlayMiniGameMusic", 1.33f);
  }


  private void PlayMiniGameSound()
  {
    SlotsSounds.Instance.PlaySound(SlotsSounds.Instance.rewards.stairwayStartSound, "UI");
  }

  private void PlayMiniGameMusic()
  {
    playingMinigameMusic = SlotsSounds.Instance.music.PlayByName(miniGameLevelName);
  }

  public void PlayMiniGameDelayed()
  {
    Application.LoadLevelAdditive(miniGameLevelName);
  }
  public string  GetMiniGame()
  {
    return this.miniGameLevelName;
  }

  /// <summary>
  /// Event responder for when the player's data is ready.
  /// </summary>
  /// <param name="notification">Notification.</param>
  public void OnDataReady(Notification notification)
  {
    PlayerScore.Instance.SetExp(App.Player.experience);
    StartCoroutine(PlayerScore.Instance.UpdateExperienceUI(0f));

    // Update level labels
    int currentLevelNum = App.Player.level;
    levelLabel.text     = currentLevelNum.ToString();

    Debug.Log("Data ready: "+SlotsLiteGame.lastSceneLoaded );    
    InitializeJackPot();
  }

  /// <summary>
  /// Check low credits against current threshold, and fire alert if enabled.
  /// </summary>
  private void CheckLowCredits()
  {
    if (App.Player.credits <= lowCreditsThreshold)
      ShowLowCreditsPrompt();
  }

  public void ShowOutOfCredits(Notification notification = null)
  {
    if (null != OOCFlow.Instance)
    {
        OOCFlow.Show();
    }
    else
    {
      ConnectionlessPopupManager.EnableWindow<OutOfCreditsMessage>(OOCFlow.priority_OutOfCreditsMessage, true);
    }
  }

  public void HideMainMenuUI()
  {
    for (int i = 0; i < mainMenuUIPanels.Length; i++)
      TweenAlpha.Begin(mainMenuUIPanels[i].gameObject, 0.5f, 0f).delay = 1f;

    ButtonLevelLoader[] levelLoaderButtons = FindObjectsOfType(typeof(ButtonLevelLoader)) as ButtonLevelLoader[];
    foreach (ButtonLevelLoader levelLoaderButton in levelLoaderButtons)
      levelLoaderButton.HideTotalWinnings();

    FullScreenManager.FireFullScreen();
  }

  public void ShowMainMenuUI()
  {
    for (int i = 0; i < mainMenuUIPanels.Length; i++)
      TweenAlpha.Begin(mainMenuUIPanels[i].gameObject, 0.5f, 1f).delay = 0f;

    ButtonLevelLoader[] levelLoaderButtons = FindObjectsOfType(typeof(ButtonLevelLoader)) as ButtonLevelLoader[];
    foreach (ButtonLevelLoader levelLoaderButton in levelLoaderButtons)
      levelLoaderButton.ShowTotalWinnings();
  }

  public static bool bettingTipShownThisSession = false;
  private bool firstMaxBetEver = true;
  private bool firstBetChangeEver = true;
  private bool firstStairwayEver = true;
  private int lowBetCount = 0;
  /// <summary>
  /// Starts a count for checking if the player has spend his efforts on the game
  /// well enough.  When he does we can recommend the player to then go to
  /// a better bet amount.
  /// </summary>
  /// <param name="selection">Selection.</param>
  public void bettingTipCheck(decimal selection)
  {
    decimal comapre = (SlotsLiteConstants.getBetCount() > 2) ? SlotsLiteConstants.getBet(2) : SlotsLiteConstants.getBet(0);

    if (selection > comapre)
      lowBetCount = 0;
  }

  public void bettingTipSpinTracker(decimal betValue)
  {
    decimal comapre = (SlotsLiteConstants.getBetCount() > 2) ? SlotsLiteConstants.getBet(2) : SlotsLiteConstants.getBet(0);

    if (betValue <= comapre)
      this.lowBetCount++;
  }

  /// <summary>
  /// Queues the max-bet tip once per session after enough low-bet spins.
  /// </summary>
  public void showBettingTip()
  {
    if (!bettingTipShownThisSession && lowBetCount >= 10)
    {
      MonoSingleton<UITutorialManager>.Instance.QueWindow(UITutorialManager.E_TYPE.MAXBET);
      bettingTipShownThisSession = true;
    }
  }

  public void OnQuitGamePressed()
  {
    Application.Quit();
  }
  
  public void SuspendMainGame()
  {
    // Hide the UI, since mini-game will start.
    foreach (GameObject go in this.deactivateDuringMiniGame)
      NGUITools.SetActiveSelf(go, false);
  }
  
  public void ResumeMainGame()
  {
    // Show the UI, minigame has ended.
    foreach (GameObject go in this.deactivateDuringMiniGame)
      NGUITools.SetActiveSelf(go, true);
  }
  
  /// <summary>
  /// Invokes the close screen after waiting a number of seconds. 
  /// </summary>
  /// <param name="waitSeconds">Wait seconds.</param>
  public void InvokeCloseCreditsPrompt(float waitSeconds)
  {
    CancelInvoke("CloseLowCreditsPrompt");
    Invoke("CloseLowCreditsPrompt", waitSeconds);
  }
  
  /// <summary>
  /// Invoke-wrapper native function for the Credits closing animation; will close the screen right away.
  /// </summary>
  private void CloseLowCreditsPrompt()
  {
    ShowLowCreditsPrompt(false);
  }

  /// <summary>
  /// Show or hide the low credits dropdown screen; only shown once the player
  /// is above level 7.
  /// </summary>
  public void ShowLowCreditsPrompt(bool show = true)
  {
    if (lowCreditsSlideDownPrompt != null)
      if ( App.Player.level > 7 )
        NGUITools.SetActive(lowCreditsSlideDownPrompt, show);
  }

  /// <summary>
  /// Shows the credits max bet tween
  /// </summary>
  /// <returns>returns true is the credits tween played</returns>
  public bool ShowNotCreditsMaxBetPrompt()
  {
      if (this.notCreditsMaxBetPrompt != null)
      {
          if (!notCreditsMaxBetPromptAppeared && App.Player.credits < slotsEngine.machine.PlayPriceForBetLevel(SlotsLiteConstants.getBet(SlotsLiteConstants.getBetCount() - 1)))
          {
              notCreditsMaxBetPromptAppeared = true;
              NGUITools.SetActive(notCreditsMaxBetPrompt, true);
              return true;
          }
          else if (notCreditsMaxBetPrompt.activeSelf == true)
            NGUITools.SetActive(notCreditsMaxBetPrompt, false);
      }
      return false;
  }


  /// <summary>
  /// Called when powerup chargeup is satisfied (total across games)
  /// </summary>
  private void OnPowerUpCharge()
  {
    SlotsSounds.Instance.PlaySound(SlotsSounds.Instance.rewards.powerupChargeEarned, "UI");
  }

  /// <summary>
  /// enables the error screen
  /// </summary>
  public void ShowErrorWindow()
  {
    if(null != this.errorWindow)
      NGUITools.SetActive(this.errorWindow, true);
  }

  /// <summary>
  /// Handles the player credits label counting
  /// representation of the playing reels
  /// </summary>
  public void OnPlayerCreditsCountingUp()
  {
  }

  /// <summary>
  /// Shows/Hides the double up button
  /// </summary>
  /// <param name="show">show or hide button</param>
  public void ToggleDoubleUpButton(bool show)
  {
    if ((bool)doubleUpButton)
      NGUITools.SetActive(doubleUpButton, show);
  }

  void OnServerSync(Notification notification)
  {
  }

  private void CheckGameUISetup()
  {
    GameObject[] statViewObjs = GameObject.FindGameObjectsWithTag("PlayerCreditsStatView");
    if (statViewObjs.Length == 0)
      Debug.Log("Warning - Did not find player's CurrencyStatView, please tag it with 'PlayerCreditsStatView'");

    if (statViewObjs.Length > 1)
      Debug.Log("Warning - Found " + statViewObjs.Length + " objects tagged with 'PlayerCreditsStatView' - there should only be one.");
  }
}
