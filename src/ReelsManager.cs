/*
 * Drives the on-screen slot reels for the SlotsEngine singleton. Start builds one Reel per engine
 * reel under a UIGrid, sizes symbols from a ReelDisplayConfig, and sets up paylines and win boxes.
 * Three engine notifications (spin started, postspin, spin ended) move a SpinState from Idle
 * through Windup and Spin to EndOfSpin and back to Idle. The reels call back into
 * OnReelsFinishedWindUp, OnReelsStopping and ReelChangedSpinningState, and the reelsWindingUp and
 * reelsSpinning counters decide when the state advances and when the engine is told the reels have
 * stopped. After the engine's postspin step, a coroutine runs machine-specific features before
 * calling PostspinFinished. At spin end the code highlights wins, plays sounds and popups, and
 * returns the state to Idle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manages the Reels and sets up the connections between the slot engine and this reel display code
/// </summary>
public class ReelsManager : MonoSingleton<ReelsManager>
{
	/// <summary>
	/// Cached in Awake, and every machine value in this class is read through slotsEngine.machine.
	/// </summary>
	private SlotsEngine              slotsEngine;
	/// <summary>
	/// Assigned in Start only when the level's spin style is Tumbler, using an as-cast, so it is
	/// null if the machine is another type.
	/// </summary>
	private TumblerSlotMachine       tumblerMachine;
	/// <summary>
	/// Non-null only for GoldenDragon machines; HighlightWinningLines uses that null test to decide
	/// whether to show the split feature prize.
	/// </summary>
	private GoldenDragonSlotMachine  goldenDragonMachine;
	
	/// <summary>
	/// Found among the parent objects in Awake; a missing camera is only logged.
	/// </summary>
	[HideInInspector]
	public Camera                    reelsCamera;                        // needs access to the camera due to 2D sprite rendering
	
	/// <summary>
	/// When set, spin state changes and other trace messages are written through Debug.LogError.
	/// </summary>
	public bool                      debugLog                       = false;
	/// <summary>
	/// Changed only through ChangeSpinState, so every change after the initial Idle also posts
	/// OnSpinStateChanged.
	/// </summary>
	private SpinState                spinState                      = SpinState.Idle;
	
	/// <summary>
	/// Order within a spin: Idle, then Windup when the engine starts a spin, then Spin once every
	/// winding reel reports in (or at once when tumbling), then EndOfSpin when the first reel
	/// starts stopping, then back to Idle at the end of OnSlotsEngine_SpinEnded.
	/// </summary>
	public enum SpinState
	{
		Idle,
		Windup,
		Spin,
		EndOfSpin
	};
	
	/// <summary>
	/// Filled by CreateReels with one Reel per engine reel, indexed by reel number; other methods
	/// index it directly without bounds checks.
	/// </summary>
	[HideInInspector]
	public Reel[]                    reels;
	/// <summary>
	/// Instantiated once per reel; the prefab must carry a Reel component.
	/// </summary>
	[SerializeField]
	private Reel                     reelDisplayPrefab;                          // UIPanel prefab for a slot reel
	/// <summary>
	/// Created on first use in CreateReels and reused after that.
	/// </summary>
	private UIGrid                   reelsGrid;
	
	/// <summary>
	/// Set when the spin button is pressed during Windup. Update turns it into a real stop once the
	/// state reaches Spin, and AllReelsHaveStopped clears it.
	/// </summary>
	private bool                     stopQueued                     = false;
	
	/// <summary>
	/// Inspector defaults that are used only when no ReelDisplayConfig can be loaded;
	/// LoadReelDisplayConfig then copies every field into a new reelDisplayConfig.
	/// </summary>
	[Serializable]
	public class ReelConfig
	{
		public bool  useSymbolRankFrames;           // should the symbol be replaced with an animation while it is 'bursting'
		public float  symbolScale                   = 1f;       // symbol sprite size adjust (1f is standard size)
		
		[ReadOnlyInInspector]
		public float symbolAspectRatio = 1f;    // height/width of the sprite
		public float highlightBurstScale = 1.22f;
		public float  symbolSpacing                 = 150f;      // empty _space between slots on a reel
		public bool useMotionBlur = true;
		public float  motionBlurScale               = 3.53f;     // size of the 'motion-blur' sprite scale adjust (1f is standard size)
		public float  motionBlurMaxWidth            = 163f;      // motion blur sprite max width at top of the reel
		public float  motionBlurStretch             = 1f;     // motion blur sprite horizontal stretch adjust
		public float  gridColumnWidth               = 0.48f;     // to adjust for different symbol sprites
		
		[Tooltip("Radius of the motion blur reel")]
		public float  motionBlurRadius              = 4.5f;      // Radius of the motion blur reel
		[Tooltip("How many motion blur symbols to put on a reel, so it doesn't get too big if a reel has a large number of symbols")]
		public int    motionBlurSymbolsCount        = 40;        // How many motion blur symbols to put on a reel, so it doesn't get too big 
		                                                           // if a reel has a large number of symbols
		
		public float                     motionBlurFadeOutSpeed       = 0.02f;     // How fast the motion blur symbols fade out 
		
		public float                     stopDelay                    = 0.018f;    // how long after the slot reel stop signal should
		                                                                           //   we animated a push and bounce action to visually 
		                                                                           //    emphasis the stopping of the reel
		
		[Tooltip("When a scatter, star or special item is gotten, extend the spinning by this much time and play the star/scatter racer effect")]
		public float					 spinLongerTime 			  = 1.66f;	   // When a scatter, star or special item is gotten, extend the spinning by this much time and play the star/scatter racer effect
	}
	
	/// <summary>
	/// Set per level in Start. Tumbler reels tumble instead of spinning on normal and respin spins,
	/// and they skip the spin loop sound.
	/// </summary>
	public enum SpinStyle
	{
		Classic,
		Staggered,
		Tumbler
	}
	
	/// <summary>
	/// Overwritten in Start from the current level, so the inspector value matters only before
	/// Start runs.
	/// </summary>
	public SpinStyle spinStyle = SpinStyle.Staggered;   // can be different styles of spin end behavior
	public bool isTumbler { get { return spinStyle == SpinStyle.Tumbler; } }
	
	public ReelConfig reelConfig;
	/// <summary>
	/// The config this class reads at run time. It is an Instantiate clone of the shared config, so
	/// the multipliers applied in SetupReelScaleOverrides change only this copy.
	/// </summary>
	[HideInInspector]
	public ReelDisplayConfig reelDisplayConfig;

	[SerializeField]
	private ReelAnimationConfiguration animConfig; // components used to animate the rewards
	public ReelAnimationConfiguration AnimConfig { get { return animConfig; } }

	[SerializeField]
	[Tooltip("When to allow stopping after a spin has started")]
	private float allowStopAfterTime = 0.2f; 
	
	/// <summary>
	/// Raised and lowered by ReelChangedSpinningState and never allowed below zero; the call that
	/// leaves it at zero finishes the spin.
	/// </summary>
	private int reelsSpinning  = 0;						// how many reels are spinning
	public int ReelsSpinning { get { return reelsSpinning; } }
	
	/// <summary>
	/// Reset to zero and then incremented once for each reel started with Spin() in
	/// OnSlotsEngine_SpinStarted; each OnReelsFinishedWindUp call lowers it by one.
	/// </summary>
	private int reelsWindingUp = 0;						// how many reels are winding up
	public int ReelsWindingUp { get { return reelsWindingUp; } }
	
	[Tooltip("The symbol sprite prefab that is used to display the reel item motion blur, uses sprite names that match the reel data + BLUR")]
	public UISprite                  motionBlurSymbolPrefab;        // used to display when a reel is spinning (the blur images)
	[Tooltip("A ReelSymbol prefab that is used to display the reel items, uses sprite names that match the reel data")]
	public ReelSymbol                reelSymbolPrefab;              // reel symbol (with animations)
	[Tooltip("The sprite prefab that is displayed behind the SymbolSprite, uses sprite named 'Tile_Background'")]
	public GameObject                backgroundTilePrefab;          // a reel item background that is displayed behind the SymbolSprite
	[Tooltip("The actual reel background, usually a big gradient background sprite that is behind all the reels")]
	public UIPanel                   reelsBGPanel;                  // reel game background gradient
	[Tooltip("The panel that all the highlight effects are under")]
	public UIPanel                   highlightersPanel;             // the green and orange highlighter that emphasis the winning slots
	[Tooltip("Lineracer prefab, the anticipation effect that spins around the reel, one is created for each reel")]
	public LineRacer                 borderTracerEffect;            // border effect that races around the reel border
	
	/// <summary>
	/// Passed to each reel only once, at creation. SetSpinDirections sets the per-reel direction
	/// from the pattern arrays on every spin without checking this flag.
	/// </summary>
	[Tooltip("Alternate Spin Direction will make the reels animate in a different direction each time as defined by the spinDirectionsNormal and spinDirectionsFreeSpins below.")]
	public bool  alternateSpinDirection = true;

	/// <summary>
	/// One direction pattern; pattern is indexed by reel number, so it needs at least numberOfReels
	/// entries. freeSpinOnly is not read in this class.
	/// </summary>
	[System.Serializable]
	public class SpinDirectionPattern
	{
		public bool freeSpinOnly;
		public int[] pattern = new int[] { 1, 1, 1, 1, 1 };
	}
	/// <summary>
	/// Entries are used in turn, one per normal spin, through the shared currentPattern index.
	/// </summary>
	public SpinDirectionPattern[] spinDirectionsNormal = new SpinDirectionPattern[2];
	public SpinDirectionPattern[] spinDirectionsFreespin = new SpinDirectionPattern[4];
	
	/// <summary>
	/// One clip is picked at random on each non-tumbler spin, so the array must hold at least one
	/// clip. LoadCustomReelSounds replaces it when the level's sound set has any clips.
	/// </summary>
	public AudioClip[] spinLoopsSounds;
	public float       spinLoopVolume = 1.0f;
	/// <summary>
	/// Duration of the linear fade in FadingOutReelSound, and also its divisor.
	/// </summary>
	public float       spinLoopsfadeOutTime = 0.25f;

	/// <summary>
	/// Cleared at every spin start and set by the first StopButtonPressed call, so that only one
	/// stop request per spin reaches the reels.
	/// </summary>
	[HideInInspector]
	public bool  spinCancelled = false;
	
	/// <summary>
	/// Index into whichever direction array is active. It is advanced before use on each spin and
	/// wrapped to 0 when it runs past the end.
	/// </summary>
	private int  currentPattern = 0;
	
	
	[SerializeField]
	private ExpandingWildHandler     expandingWildHandlerPrefab;
	/// <summary>
	/// Exists only for Starburst machines; the Starburst code paths call it without null checks.
	/// </summary>
	private ExpandingWildHandler     expandingWildHandler;
	
	
	
	// popup big win effect
	private BigWinEffect             bigWinEffect;
	
	// debug ui
	[HideInInspector]
	public GUISkin                   debugUI;
	/// <summary>
	/// Turns on the OnGUI overlay that shows spin state, spin type and the reel counter.
	/// </summary>
	[HideInInspector]
	public bool                      debugReelDisplay;
	[HideInInspector]
	public string                    DebugInfo                      = string.Empty;

	
	
	
	// Awake to make sure it happens before the SlotsReelController when it tries to add it self to the Reels Manager
	private void Awake()
	{
		// Runs before Start so that the engine reference, camera, notification observers and
		// display config are ready before any reel-related setup. The three observed message names
		// match the handler methods below.
		slotsEngine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
		reelsCamera = gameObject.GetComponentInParent<Camera>();
		if (!reelsCamera)
		{
			Debug.LogError("Did not find reels camera");
		}

		NotificationCenter.DefaultCenter.AddObserver(this, "OnSlotsEngine_SpinStarted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSlotsEngine_Postspin");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSlotsEngine_SpinEnded");
		
		// Loaded here because Start's aspect-ratio, scale-override and grid-width steps all write
		// to or read from reelDisplayConfig.
		LoadReelDisplayConfig();
	}
	
	
	private void Start()
	{
		if (debugLog)
		{
			Debug.LogError("Debug Log is enabled for ReelsManger");
		}

		// Must come before the tumbler check just below, which reads isTumbler.
		spinStyle = LevelManager.CurrentLevel.spinStyle;
		
		if (isTumbler)
		{
			tumblerMachine = slotsEngine.machine as TumblerSlotMachine;
		}

		// symbol aspect
		CalculateSymbolAspectRatios();

		// fix sizing and layout
		CreateReels();
		
		// init paylines
		MonoSingleton<LinesManager>.Instance.Init();

		// init winboxes
		MonoSingleton<WinBoxes>.Instance.CreateWinBoxes();
		
		// GoldenDragon and Starburst extras are set up after the reels exist, because they refer
		// to reel positions and symbols.
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.GoldenDragon)
		{
			goldenDragonMachine = slotsEngine.machine as GoldenDragonSlotMachine;
		}

		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.Starburst)
		{
			// The Starburst expanding-wild handler is instantiated as a child of this object and
			// kept for the postspin and spin-end steps.
			GameObject expandingWild = NGUITools.AddChild(gameObject, expandingWildHandlerPrefab.gameObject);
			expandingWildHandler = expandingWild.GetComponent<ExpandingWildHandler>();
		}
		
		// Runs before any spin can start, so the first spin can already use the level's custom
		// loop sounds.
		LoadCustomReelSounds(LevelManager.CurrentLevel.soundSet);
		
		// Fades the reels in over half a second; this has to come after CreateReels because Fade
		// walks the reels array.
		Fade(true, 0.5f);
		
		// Posted only after reels, paylines and win boxes exist, so listeners can query reel
		// positions.
		NotificationCenter.DefaultCenter.PostNotification(this, "OnReelsInitialized");

		// If the engine's next token is a normal spin, one spin starts automatically after 0.8 s;
		// Invoke finds the method by name, so SpinButtonPressed must keep that name.
		if (slotsEngine.machine.NextToken() == SlotMachine.SpinType.NORMAL)
		{
			Invoke("SpinButtonPressed", 0.8f);
		}
		
		// Loaded once here and reused for every OnGUI frame.
		debugUI = (GUISkin) Resources.Load("game/DebugUI", typeof(GUISkin));		// grab the debug ui once
	}


	/// <summary>
	/// Carries out a stop that was queued during Windup. StopButtonPressed's spinCancelled guard
	/// keeps this from repeating every frame while the state stays in Spin.
	/// </summary>
	private void Update()
	{
		if (stopQueued && spinState == SpinState.Spin)
		{
			StopButtonPressed();
		}
	}
	
	
	/// <summary>
	/// Changes the aspect ratio only for row counts other than 3 or 5, writing the result into
	/// reelDisplayConfig.
	/// </summary>
	private void CalculateSymbolAspectRatios()
	{
		// pirates reels are twice as wide, but they show half the symbols at a time
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfRows != 3 && 
		    MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfRows != 5)
		{
			const float reelsDisplaySpriteAspectRatio = (6f/3.6f);		// eg. how many times wider than tall the reel image we are going to display is
			
			// Example with 4 rows and 5 reels: 4 / 5 × (6 / 3.6) = 1.333, so the aspect ratio
			// becomes 1 / 1.333 = 0.75.
			float tempAspectRatio = (float)MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfRows / (float)MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels * reelsDisplaySpriteAspectRatio;
			reelDisplayConfig.symbolAspectRatio = 1.0f / tempAspectRatio;
		}
	}


	// CREATE REELS		---------------------------------------------------------------------------------
	private void CreateReels()
	{
		// custom scale override if the levelname is specified
		SetupReelScaleOverrides();

		// get a uigrid to hang the reels on
		if (!reelsGrid)
		{
			// The grid is built once; its cell width comes from GetReelsGridWidth, which is why
			// the scale overrides above must run first.
			GameObject gridObject = NGUITools.AddChild(gameObject);
			gridObject.name = "Reels (UIGrid)";
			reelsGrid = gridObject.AddComponent<UIGrid>();
			reelsGrid.cellWidth  = GetReelsGridWidth();
			reelsGrid.cellHeight = 1.5f;
			reelsGrid.center = UIGrid.Center.Horizontal;
			reelsGrid.sorted = true;
		}
		
		// Any children left under the grid are removed first, so the grid holds exactly the reels
		// created below.
		while(reelsGrid.transform.childCount > 0)
		{
			Debug.LogError("Reelsgrid not empty, deleting " + reelsGrid.transform.GetChild(0));
			NGUITools.Destroy(reelsGrid.transform.GetChild(0));
		}
		
		// The array length and the loop both come from the engine's reel count, so reels[i] always
		// matches engine reel i.
		reels = new Reel[MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels];
		for (int i=0; i<MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels; i++)
		{
			GameObject reelObj = NGUITools.AddChild(reelsGrid.gameObject, reelDisplayPrefab.gameObject);
			Reel reel = reelObj.GetComponent<Reel>();
			
			if (reel == null)
			{
				Debug.LogError ("Did not get Reel", gameObject);
			}
				
			reelObj.name = "reel" + i;		// rename
			reels[i] = reel;				// add to our reels
			// reelNumber is set before Init so the reel knows its engine index while it sets
			// itself up.
			reels[i].reelNumber = i;
			// setup
			reels[i].Init();
			// Only an initial direction; SetSpinDirections replaces it at the start of every spin.
			reels[i].SetSpinDirection(alternateSpinDirection);
		}
		
		// Lays out the newly added reel objects in the grid.
		reelsGrid.Reposition(true);
	}
	

	// Some levels scale up the reel width (eg. airships), but we want to use the same motionblur and symblos sprites as base levels
	private void SetupReelScaleOverrides()
	{
		// A level-specific component, when present, multiplies symbolScale and motionBlurScale.
		// For example, an override of 1.5 turns a symbolScale of 1 into 1.5. Each call multiplies
		// again, so this is meant to run once per config load.
		var scaleOverride = GetComponent<ReelsOverrideScaleByLevelName>();	// GetComponent(MonoBehaviour or Component, "typename") is not supported by ngui, 
		                                                              // so use a typed one instead of the overrideScale
		if (scaleOverride != null)
		{
			reelDisplayConfig.symbolScale     *= scaleOverride.GetScaleOverride();
			reelDisplayConfig.motionBlurScale *= scaleOverride.GetScaleOverride();
		}

		if (debugLog)
		{
			Debug.LogError("reelConfig.symbolScale = " + reelDisplayConfig.symbolScale);
		}

		// BlazingSevens outside SlotsHeaven gets 1.5 times the spacing and motion-blur width in
		// both configs (150 becomes 225, and 163 becomes 244.5), matching the wider 0.81 cell
		// width in GetReelsGridWidth.
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.BlazingSevens &&
		    SlotsLiteConstants.getGame() != SlotsLiteConstants.GameNames.SlotsHeaven)	// slotsheaven is below the standard, so not scaling that
		{
			reelConfig.symbolSpacing = reelConfig.symbolSpacing * 1.5f;
			reelDisplayConfig.symbolSpacing = reelDisplayConfig.symbolSpacing * 1.5f;
			
			reelConfig.motionBlurMaxWidth = reelConfig.motionBlurMaxWidth * 1.5f;
			reelDisplayConfig.motionBlurMaxWidth = reelDisplayConfig.motionBlurMaxWidth * 1.5f;
		}
	}
	
	
	
	// INPUT (SPIN BUTTON / STOP BUTTON)		---------------------------------------------------------
	public void SpinButtonPressed()
	{
		// In Idle the button asks the engine to spin; the engine then posts
		// OnSlotsEngine_SpinStarted, which drives the state forward.
		if (spinState == SpinState.Idle)
		{
			if (debugLog)
			{
				Debug.LogError("Spin Button Pressed - telling slotsEngine to SPIN! (" + spinState + ")");
			}
			slotsEngine.PlayerPressSpinButton();
		}
		else if (spinState == SpinState.Windup)
		{
			// Reels that are still winding up are not stopped yet; the stop is queued for Update
			// to run once the state reaches Spin.
			stopQueued = true;
		}
		else if (spinState == SpinState.Spin || spinState == SpinState.EndOfSpin)
		{
			StopButtonPressed();
		}
		else
		{
			// Logs any state value not handled by the branches above.
			Debug.LogError("... SpinButtonPressed() " + spinState + " unhandled");
		}
	}
	
	
	/// <summary>
	/// Stops every reel early. The spinCancelled guard makes repeat presses within one spin do
	/// nothing, until OnSlotsEngine_SpinStarted clears the flag.
	/// </summary>
	public void StopButtonPressed()
	{
		if (spinCancelled)
		{
			return;
		}
		
		spinCancelled = true;
		// The loop sound is cut immediately here, while a natural stop fades it out through
		// AllReelsHaveStopped.
		StopSpinSound();
		for (int i=0; i<slotsEngine.machine.numberOfReels; i++)
		{
			// Each reel then reports its end through ReelChangedSpinningState, which is what
			// finishes the spin.
			reels[i].Stop();
		}
	}
	
	
	// setup and control the state of the reels	------------------------------------------------------------
	public void LoadReelDisplayConfig()
	{
		// Clones the shared config when one exists. Otherwise it falls through to build a fresh
		// config from the inspector ReelConfig fields.
		var reelsConfig = ReelDisplayConfig.GetReelDisplayConfig();
		if (reelsConfig != null)
		{
			reelDisplayConfig = Instantiate(ReelDisplayConfig.GetReelDisplayConfig()) as ReelDisplayConfig;
		}
		
		// Fallback when no shared config was found: every ReelConfig field is copied one to one.
		if (reelDisplayConfig == null)
		{
			reelDisplayConfig = new ReelDisplayConfig();
			reelDisplayConfig.symbolScale            = reelConfig.symbolScale;
			reelDisplayConfig.symbolAspectRatio = reelConfig.symbolAspectRatio;
			reelDisplayConfig.highlightBurstScale = reelConfig.highlightBurstScale;
			reelDisplayConfig.symbolSpacing          = reelConfig.symbolSpacing;
			reelDisplayConfig.useMotionBlur = reelConfig.useMotionBlur;
			reelDisplayConfig.motionBlurScale        = reelConfig.motionBlurScale;
			reelDisplayConfig.motionBlurMaxWidth     = reelConfig.motionBlurMaxWidth;
			reelDisplayConfig.motionBlurStretch      = reelConfig.motionBlurStretch;
			reelDisplayConfig.gridColumnWidth        = reelConfig.gridColumnWidth;
			reelDisplayConfig.motionBlurRadius       = reelConfig.motionBlurRadius;
			reelDisplayConfig.motionBlurSymbolsCount = reelConfig.motionBlurSymbolsCount;
			reelDisplayConfig.motionBlurFadeOutSpeed = reelConfig.motionBlurFadeOutSpeed;
			reelDisplayConfig.useSymbolRankFrames    = reelConfig.useSymbolRankFrames;
			reelDisplayConfig.stopDelay              = reelConfig.stopDelay;
			reelDisplayConfig.spinLongerTime         = reelConfig.spinLongerTime;
		}
	}
	
	
	// --------- SPECIAL EVENT FLOW NOTIFICATIONS -------------------
	public void OnSlotsEngine_SpinStarted(Notification notifications)
	{
		// Enters Windup before anything else, so SpinButtonPressed presses during setup queue a
		// stop rather than requesting a second spin.
		ChangeSpinState(SpinState.Windup);

		spinCancelled = false;
		// Unlocks positions the engine no longer marks as locked, clears the last win's boxes and
		// lines, and then relocks positions that are still locked; this order keeps held respin
		// symbols locked across the clear.
		UnlockSymbols();
		ClearPreviousWinAnims();
		LockSymbols();
		// Reel directions must be set before the reels are started below.
		SetSpinDirections();

		if (slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN)
		{
			MonoSingleton<FreeSpinUI>.Instance.UpdateFreeSpinsRemaining();
		}
		
		// Both counters are reset before any reel starts, so the callbacks count only this spin.
		reelsSpinning  = 0;
		reelsWindingUp = 0;
		CheckExpandingWildsAnim();

		for (int i=0; i<slotsEngine.machine.numberOfReels; i++)
		{
			// Locked reels do not move; their strips only refresh to show the engine's new
			// symbols.
			if (!slotsEngine.machine.reelsLocked[i])
			{
				// A tumbling reel skips windup: the state jumps straight to Spin and
				// reelsWindingUp is not raised, so no OnReelsFinishedWindUp call is expected for
				// it.
				if (isTumbler && (slotsEngine.machine.spinType == SlotMachine.SpinType.NORMAL || slotsEngine.machine.spinType == SlotMachine.SpinType.RESPIN)) // tumble
				{
					if (spinState != SpinState.Spin)
					{
						ChangeSpinState(SpinState.Spin);
					}
					reels[i].Tumble();
				}
				else // regular spin
				{
					reels[i].Spin();
					// Counts the reels that will later report OnReelsFinishedWindUp. If every reel
					// is locked this stays 0, nothing advances the state out of Windup here, and
					// the spin loop sound still starts below.
					++reelsWindingUp;
				}
			}
			else
			{
				reels[i].UpdateNextSymbolStripSprites(false);
			}
		}
		
		// The power-up charge sound plays only when the engine's multiplier is above 1.
		if (slotsEngine.power_up_mult > 1)
		{
			SlotsSounds.Instance.PlaySound(SlotsSounds.Instance.rewards.powerupChargeSpin,	"UI");
		}

		if (MonoSingleton<ReelsManager>.Instance.spinStyle != SpinStyle.Tumbler)
		{
			// Free spins skip the reel loop when a song is already playing; every other
			// non-tumbler spin plays it.
			if (slotsEngine.machine.spinType != SlotMachine.SpinType.FREESPIN || SoundManager.GetCurrentSong() == null)
			{
				audio.clip = spinLoopsSounds[UnityEngine.Random.Range(0, spinLoopsSounds.Length)]; // pick reel spin sound from array
				audio.volume = spinLoopVolume;
				audio.Play();
			}
		}
		
		NotificationCenter.DefaultCenter.PostNotification(this, "OnSpinStarted");
	}

	
	/// <summary>
	/// Called once per winding reel. For example, with 5 reels of which 2 are locked, the counter
	/// starts at 3 and the third call moves the state to Spin.
	/// </summary>
	public void OnReelsFinishedWindUp()
	{
		--reelsWindingUp;

		if (reelsWindingUp <= 0)
		{
			ChangeSpinState(SpinState.Spin);
		}
	}
	
	/// <summary>
	/// Only the first stopping reel while in Spin changes the state. Later calls during EndOfSpin,
	/// or calls that arrive while still in Windup, are ignored.
	/// </summary>
	public void OnReelsStopping()
	{
		if (spinState == SpinState.Spin)
		{
			ChangeSpinState(SpinState.EndOfSpin);
		}
	}
	
	
	/// <summary>
	/// Runs when reelsSpinning reaches zero. It fades the loop sound, drops any queued stop so it
	/// cannot fire on the next spin, and hands control back to the engine.
	/// </summary>
	private void AllReelsHaveStopped()
	{
		FadeOutReelSound();
		stopQueued = false;
		slotsEngine.ReelsStopped();
	}
	

	// after spin event notifications		--------------------------------------------------------------
	public void OnSlotsEngine_Postspin(Notification notification)
	{
		// Started as a coroutine so the feature steps can wait on popups and minigames before the
		// engine is told postspin is done.
		StartCoroutine(PostspinAnims());
	}
	
	/// <summary>
	/// Feature checks run in a fixed order, and several of them pause until their UI closes.
	/// PostspinComplete is reached only after every wait, so the engine does not continue until all
	/// features have finished.
	/// </summary>
	private IEnumerator PostspinAnims()
	{
		// minigame
		if (slotsEngine.machine.minigameFeatureTriggered)
		{
			for (int reel=0; reel<slotsEngine.machine.numberOfReels; reel++)
			{
				for (int pos=0; pos<slotsEngine.machine.numberOfRows; pos++)
				{
					if (slotsEngine.machine.GetSymbol(reel, pos) == SlotMachine.SYMBOL_MINIGAME)
					{
						// Minigame trigger symbols get a line-0 win box that is not animated.
						MonoSingleton<WinBoxes>.Instance.AddWinBox(reel, pos, 0, false);
					}
				}
			}
			
			MonoSingleton<GameControlUI>.Instance.PlayMiniGame(0M);
			
			// its window may wait in the queue behind another window
			while (!SlotsLiteGame.playing_miniGame)
			{
				yield return null;
			}
			if (debugLog)
			{
				Debug.LogError("Waiting for minigame...");
			}
			while (SlotsLiteGame.playing_miniGame)
			{
				yield return null;
			}
			
			if (debugLog)
			{
				Debug.LogError("Minigame complete...");
			}
			
			// A short pause after the minigame before the free-spin checks.
			yield return new WaitForSeconds(0.5f);
		}
		
		// freespin
		if (slotsEngine.machine.freespinFeatureTriggered)
		{
			for (int reel=0; reel<slotsEngine.machine.numberOfReels; reel++)
			{
				for (int pos=0; pos<slotsEngine.machine.numberOfRows; pos++)
				{
					if (slotsEngine.machine.GetSymbol(reel, pos) == SlotMachine.SYMBOL_FREESPIN)
					{
						// Free-spin trigger symbols get the same line-0, non-animated win box as
						// minigame symbols.
						MonoSingleton<WinBoxes>.Instance.AddWinBox(reel, pos, 0, false);
					}
				}
			}
		}
		
		// When free spins were triggered and the free-spin UI offers a prize choice, the coroutine
		// waits for the choice and then opens the free-spin window.
		if (MonoSingleton<FreeSpinUI>.Instance.hasPrizeSelection && slotsEngine.machine.freespinFeatureTriggered) // hacky, but we don't have OnSlotsEngineEventFlowSpinEnd
		{
			MonoSingleton<FreeSpinUI>.Instance.ShowChoosePrize();
			while (MonoSingleton<FreeSpinUI>.Instance.isChoosingPrize)
			{
				yield return null;
			}
			MonoSingleton<FreeSpinUI>.Instance.ShowFreeSpinWindow();
		}
		
		// bonus prize
		if (slotsEngine.machine.type == SlotMachine.MachineType.Chicken)
		{
			// The as-cast is not null-checked; the machine type test above is what guarantees the
			// cast works.
			ChickenSlotMachine chickenMachine = slotsEngine.machine as ChickenSlotMachine;
			if (chickenMachine.bonusPrizeTriggered)
			{
				MonoSingleton<FreeSpinUI>.Instance.ShowChoosePrize();
				while (MonoSingleton<FreeSpinUI>.Instance.isChoosingPrize)
				{
					yield return null;
				}
				
				// if we are NOT in a free spin
				if (slotsEngine.machine.spinType == SlotMachine.SpinType.NORMAL)
				{
					MonoSingleton<GameControlUI>.Instance.ShowSpinControls();
				}
			}
		}
		
		// starburst
		if ( slotsEngine.machine.type == SlotMachine.MachineType.Starburst )
		{
			var starburstSlotMachine = slotsEngine.machine as StarburstSlotMachine;
			if (starburstSlotMachine != null)
			{
				// Expands wilds on every flagged reel from its recorded row. If any reel expands,
				// the controls are hidden, the code waits 1.1 s for the animation, and the flagged
				// reels' sprites are refreshed. A respin with nothing expanding gets its spin
				// controls back.
				bool isExpanding = false;
				for (int reel = 0; reel < starburstSlotMachine.numberOfReels; reel++)
				{
					if (starburstSlotMachine.reelsExpandingAndLocking[reel])	// We have wilds that are expanding along this reel
					{
						expandingWildHandler.ExpandSymbol(reel, starburstSlotMachine.rowToExpandFrom[reel]);
						isExpanding = true;
					}
				}
				
				if (isExpanding)
				{
					MonoSingleton<GameControlUI>.Instance.HideSpinControls();
					yield return new WaitForSeconds(1.1f);	// Wait before updating the sprites
					
					for (int reel = 0; reel < starburstSlotMachine.numberOfReels; reel++)
					{
						if (starburstSlotMachine.reelsExpandingAndLocking[reel])	// We have wilds that are expanding along this reel
						{
							reels[reel].UpdateNextSymbolStripSprites(false);
						}
					}
				}
				else if (starburstSlotMachine.spinType == SlotMachine.SpinType.RESPIN)
				{
					MonoSingleton<GameControlUI>.Instance.ShowSpinControls();
				}
			}
		}
		
		// birthday freespin prize choice
		if (slotsEngine.machine.freespinFeatureTriggered && slotsEngine.machine.type == SlotMachine.MachineType.BirthdayParty)
		{
			BirthdaySlotMachine birthdayPartyMachine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine as BirthdaySlotMachine;

			
			// The coroutine waits for as long as the birthday choice panel stays active.
			MonoSingleton<GameControlUI>.Instance.HideSpinControls();
			MonoSingleton<FreeSpinUI>.Instance.ShowBirthdayPartyChoice();
			
			while (MonoSingleton<FreeSpinUI>.Instance.birthdayPartyChoice.gameObject.activeSelf)
			{
				yield return null;
			}
			
			
		}
					
		// werewolf
		if (slotsEngine.machine.type == SlotMachine.MachineType.Werewolf)
		{
			WerewolfSlotMachine werewolfMachine = slotsEngine.machine as WerewolfSlotMachine;
			// Werewolf control rules: no hot streak with the bet locked hides the max-bet button;
			// a hot streak with the bet locked hides the spin controls; no hot streak, bet
			// unlocked and not a bonus spin shows both the controls and the max-bet button.
			if (!werewolfMachine.hotStreak && slotsEngine.betSelectionLocked)
			{
				NGUITools.SetActive(MonoSingleton<GameControlUI>.Instance.maxBetButton.gameObject, false);
			}

			if (werewolfMachine.hotStreak && slotsEngine.betSelectionLocked)
			{
				MonoSingleton<GameControlUI>.Instance.HideSpinControls();
			}
			
			if (!werewolfMachine.hotStreak && !slotsEngine.betSelectionLocked && slotsEngine.machine.spinType != SlotMachine.SpinType.BONUS)
			{
				MonoSingleton<GameControlUI>.Instance.ShowSpinControls();
				NGUITools.SetActive(MonoSingleton<GameControlUI>.Instance.maxBetButton.gameObject, true);
			}
		}
		
		// Must stay last so the engine moves on only after every wait above.
		PostspinComplete();
	}
	
	
	/// <summary>
	/// Public so other code can signal the end of postspin.
	/// </summary>
	public void PostspinComplete()
	{
		slotsEngine.PostspinFinished();
	}
		
	
	// At end of spin notifications
	public IEnumerator OnSlotsEngine_SpinEnded(Notification notification)
	{
		// WIN OR NO WIN
		if (slotsEngine.machine.finalCreditPayout > 0)
		{
			// Runs the end-of-spin sequence: last-win display, win highlights, locks, free-spin
			// end, effects, messages, then a pause before returning to Idle and posting
			// OnSpinEnded.
			MonoSingleton<GameControlUI>.Instance.UpdateLastWin(slotsEngine.machine.lastWin);
			
			NotificationCenter.DefaultCenter.PostNotification(this, "OnPlayerWin");
			if (slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN)
			{
				MonoSingleton<FreeSpinUI>.Instance.UpdateFreeSpinsText();
			}
		}
		
		if (debugLog)
		{
			Debug.LogError(spinState);
		}

		// highlight the winning lines
		HighlightWinningLines();
		// Reapplies the engine's locked positions after the win boxes are drawn.
		LockSymbols();
		
		// The free-spin sequence ends when the current spin is a free spin and the engine has no
		// further tokens.
		if (slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN && slotsEngine.machine.NextToken() == SlotMachine.SpinType.NONE)
		{
			MonoSingleton<FreeSpinUI>.Instance.EndFreeSpin();
		}
		
		// If there is a winning win play win animation
		if (slotsEngine.machine.finalCreditPayout > 0)
		{
			PlayWinEffects();
		}
		
		ShowWinMessages();

		// main game slide out popup logic, after the winning lines have been shown
		if (slotsEngine.machine.freespinFeatureTriggered)
		{
			MonoSingleton<FreeSpinUI>.Instance.ShowFreeSpinWindow();
		}


		if (slotsEngine.machine.type == SlotMachine.MachineType.Starburst)
		{
			// The Starburst energy backgrounds are hidden only when a respin or free-spin chain
			// ends, that is, when the next token is neither of those.
			if ((slotsEngine.machine.spinType == SlotMachine.SpinType.RESPIN || slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN) && 
			     slotsEngine.machine.NextToken() != SlotMachine.SpinType.RESPIN && slotsEngine.machine.NextToken() != SlotMachine.SpinType.FREESPIN)
			{
				expandingWildHandler.HideAllEnergyBG();
			}
		}
		
		// The 0.2 s pause happens before Idle, so spin presses during it still go to
		// StopButtonPressed.
		yield return new WaitForSeconds(0.2f);	// rest after payouts
		
		// Returns to Idle only from EndOfSpin, so any other state set by that time is left as it
		// is.
		if (spinState == SpinState.EndOfSpin)
		{
			ChangeSpinState(SpinState.Idle);
		}

		NotificationCenter.DefaultCenter.PostNotification(this, "OnSpinEnded");
	}
	
	
	/// <summary>
	/// Reels call this with true when they start animating and false when they stop; the count is
	/// clamped at 0. For example, five starts give 5 and the fifth stop calls AllReelsHaveStopped.
	/// A false call while the count is already 0 also calls it.
	/// </summary>
	public void ReelChangedSpinningState(bool isAnimating)
	{
		if (isAnimating)
		{
			++reelsSpinning;
		}
		else
		{
			reelsSpinning = Math.Max(reelsSpinning - 1, 0);
		}
		
		if (reelsSpinning <= 0)	// Are the reels done spinning?
		{
			AllReelsHaveStopped();
		}
	}

	/// <summary>
	/// Posts OnSpinStateChanged even when the new state equals the old one.
	/// </summary>
	private void ChangeSpinState(SpinState toSpinState)
	{
		spinState = toSpinState;
		
		if (debugLog)
		{
			Debug.LogError(spinState);
		}
		
		NotificationCenter.DefaultCenter.PostNotification(this, "OnSpinStateChanged");
	}

	
	
	// available public utilities
	public void ClearPreviousWinAnims()
	{
		MonoSingleton<WinBoxes>.Instance.HideAll();
		MonoSingleton<LinesManager>.Instance.HideWinningLines();
	}

	
	/// <summary>
	/// Reel indexes outside the grid are clamped to the first or last reel and pushed sideways
	/// along x. For example, reel -1 gives reel 0's position minus (2, 0, 0), and reel 5 on a
	/// 5-reel machine gives reel 4's position plus (2, 0, 0).
	/// </summary>
	public Vector3 GetSymbolPosition(int reel, int row, float extendLineDistance = 2f)
	{
		Vector3 extendBy = new Vector3(extendLineDistance,0,0);
		Vector3 lineextend = Vector3.zero;
		
		if (reel < 0) // start
		{
			reel = 0;
			lineextend = extendBy * -1;
		}
		else if (reel >= slotsEngine.machine.numberOfReels) // end
		{
			reel = (slotsEngine.machine.numberOfReels - 1);
			lineextend = extendBy;
		}
		
		return reels[reel].GetSymbolPosition(row) + lineextend;
	}
	
	
	public ReelSymbol GetSymbolObject(int reel, int row)
	{
		// No bounds checks; reel and row must be valid.
		return reels[reel].GetSymbolObject(row);
	}
	
	
	public int GetReelsSpinning()
	{
		// Same value as the ReelsSpinning property.
		return reelsSpinning;
	}
	
	
	public SpinState GetSpinState()
	{
		return spinState;
	}

	public void SwapSymbol(int reel, int row, string symbol, bool animated)
	{
		// Swaps the symbol on the strip returned by GetSymbolStrip(true) for this reel.
		reels[reel].GetSymbolStrip(true).SwapSymbol(row, symbol, animated);
	}
	
	
	/// <summary>
	/// true fades the background and every active strip panel to alpha 1, and false fades them to
	/// 0. Highlighters, payline lines and the darkening background switch on or off at once. Strip
	/// panels that are inactive in the hierarchy are not tweened and are set to alpha 1 whatever
	/// state is.
	/// </summary>
	public void Fade(bool state, float duration) // called by sub-popups
	{
		// grid with 2d sprite background 
		TweenAlpha.Begin(reelsBGPanel.gameObject, duration, state ? 1 : 0);

		NGUITools.SetActive(highlightersPanel.gameObject, state);
		MonoSingleton<LinesManager>.Instance.linesRoot.gameObject.SetActive(state);
		NGUITools.SetActive(MonoSingleton<LinesManager>.Instance.darkenBG.gameObject, state);
		
		foreach (Reel reel in reels)
		{
			foreach (Reel2DSymbolsStrip symbolStrip in reel.reel2DSymbolStrips)
			{
				if (symbolStrip.FGPanel.gameObject.activeInHierarchy)
				{
					TweenAlpha.Begin(symbolStrip.FGPanel.gameObject, duration, state ? 1 : 0);
				}
				else
				{
					symbolStrip.FGPanel.alpha = 1;
				}

				if (symbolStrip.BGPanel.gameObject.activeInHierarchy)
				{
					TweenAlpha.Begin(symbolStrip.BGPanel.gameObject, duration, state ? 1 : 0);
				}
				else
				{
					symbolStrip.BGPanel.alpha = 1;
				}
			}
		}
		
	}
	
	
	/// <summary>
	/// Returns the first row on the reel whose engine symbol matches. A missing symbol also returns
	/// 0, which looks the same as a match in row 0.
	/// </summary>
	public int GetPositionOfSymbolInReel(int reel, string symbolName)
	{
		for (int pos = 0; pos < slotsEngine.machine.numberOfRows; pos++)
		{
			if (slotsEngine.machine.GetSymbol(reel, pos) == symbolName)
			{
				return pos;
			}
		}
		return 0;
	}
	
	
	/// <summary>
	/// Uses the same BlazingSevens and SlotsHeaven test as SetupReelScaleOverrides, so the wider
	/// cells match the 1.5 times spacing.
	/// </summary>
	public float GetReelsGridWidth()
	{
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.BlazingSevens &&
		    SlotsLiteConstants.getGame() != SlotsLiteConstants.GameNames.SlotsHeaven)
		{
			return 0.81f;
		}
		else
		{
			return reelDisplayConfig.gridColumnWidth;
		}
	}

	
	// very arbitrary decision on which directions to spin which direction, but adds some novelty
	void ResetCurrentSpinPattern()
	{
		// Set to -1 so the next SetSpinDirections call advances it to pattern 0.
		currentPattern = -1;
	}

	/// <summary>
	/// Normal and free spins share one counter that is advanced and then wrapped per array. For
	/// example, with 2 normal and 4 free patterns, after free pattern 3 the next normal spin
	/// advances the index to 4 and wraps it to 0.
	/// </summary>
	void SetSpinDirections()
	{
		++currentPattern;

		if (slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN)
		{
			if (currentPattern >= spinDirectionsFreespin.Length)
			{
				currentPattern = 0;
			}
			
			for (int i = 0; i < slotsEngine.machine.numberOfReels; ++i)
			{
				reels[i].SetSpinDirection(spinDirectionsFreespin[currentPattern].pattern[i]);
			}
		}
		else
		{
			if (currentPattern >= spinDirectionsNormal.Length)
			{
				currentPattern = 0;
			}
			
			for (int i = 0; i < slotsEngine.machine.numberOfReels; ++i)
			{
				int direction = spinDirectionsNormal[currentPattern].pattern[i];
				reels[i].SetSpinDirection(direction); 
			}
		}
	}

	bool IsOdd(int value) 
	{ 
		return value % 2 != 0; 
	}
	
	
	// Winning symbol anims		------------------------------------------------------
	private void HighlightWinningLines()
	{
		// Line-pay machines get payline highlights and win boxes; ways-pay machines get blinking
		// symbol sets instead, and only when the spin paid out.
		if (!slotsEngine.machine.waysPay)
		{
			MonoSingleton<LinesManager>.Instance.ShowWinningLines();
			
			// highlight the winning symbols on the reels
			
			for (int payLine = 0; payLine < slotsEngine.machine.lineCreditValues.Length; payLine++)
			{
				if (slotsEngine.machine.lineCreditValues[payLine] > 0)
				{
					for (int reel = 0; reel < slotsEngine.machine.numberOfReels; reel++)
					{
						// A value of -1 marks a reel that is not part of this line's win. Win
						// boxes use payLine + 1, which leaves 0 for scatter and feature boxes.
						int row = slotsEngine.machine.lineWinningSymbols[payLine][reel];
						if (row > -1)
						{
							MonoSingleton<WinBoxes>.Instance.AddWinBox(reel, row, payLine + 1, true);		// offset line 0 to show the winbox overlapping the next box
						}
					}
				}
			}
	
			for (int reel = 0; reel < slotsEngine.machine.numberOfReels; reel++)
			{
				for (int row = 0; row < slotsEngine.machine.numberOfRows; row++)
				{
					if (slotsEngine.machine.scatterWinningSymbols[reel, row])
					{
						MonoSingleton<WinBoxes>.Instance.AddWinBox(reel, row, 0, true);
					}
				}
			}

			// golden dragon minigame win
			if (goldenDragonMachine != null && slotsEngine.machine.minigameCreditValue > 0)
			{
				// Prints the GoldenDragon feature rows on every winning feature.
				Debug.LogError("first row = " + goldenDragonMachine.featurePrizeRowFirstReel);
				Debug.LogError("last row = " + goldenDragonMachine.featurePrizeRowLastReel);
				
				// The feature prize is split across the two end symbols. For example, a
				// minigameCreditValue of 1000 shows 500 on the first-reel symbol and 500 on the
				// last-reel symbol.
				decimal displayAmount = slotsEngine.machine.minigameCreditValue / 2;

				ReelSymbol firstWinningSymbol = GetSymbolObject(0, goldenDragonMachine.featurePrizeRowFirstReel);
				firstWinningSymbol.ShowValue(displayAmount);							// GoldenDragonSlotMachine~CheckForMinigame(), only show half the win amount on 1st symbol
				
				ReelSymbol lastWinningSymbol  = GetSymbolObject(slotsEngine.machine.numberOfReels -1, goldenDragonMachine.featurePrizeRowLastReel);
				lastWinningSymbol.ShowValue(displayAmount);								// GoldenDragonSlotMachine~CheckForMinigame(), only show half the win amount on 2nd symbol
				
				MonoSingleton<WinBoxes>.Instance.AddWinBox(0, goldenDragonMachine.featurePrizeRowFirstReel, 0, true);	// casino win anim

				var winBoxAnimFirst = MonoSingleton<WinBoxes>.Instance.GetWinBoxHighlighter(0, goldenDragonMachine.featurePrizeRowFirstReel);
				winBoxAnimFirst.ShowReelSymbolValue(displayAmount);
	
		        MonoSingleton<WinBoxes>.Instance.AddWinBox(slotsEngine.machine.numberOfReels -1, goldenDragonMachine.featurePrizeRowLastReel, 0, true);
				
				var winBoxAnimLast = MonoSingleton<WinBoxes>.Instance.GetWinBoxHighlighter(slotsEngine.machine.numberOfReels -1, goldenDragonMachine.featurePrizeRowLastReel);
				winBoxAnimLast.ShowReelSymbolValue(displayAmount);
			}
		}
		else if (slotsEngine.machine.finalCreditPayout > 0)
		{
			// Starts cycling the ways-pay symbol sets from set 0, with 2 s between sets.
			StartCoroutine(BlinkSymbolSet(0, 2f));
		}
	}
	
	
	/// <summary>
	/// Blinks every marked symbol in one set, waits, and then recurses into the next set, wrapping
	/// to set 0. A set with no marked symbols skips the wait. The cycle repeats until
	/// StopAllBlinks, and it expects at least one set in waysWinningSymbols.
	/// </summary>
	private IEnumerator BlinkSymbolSet(int set, float delay)
	{
		int index = set;
		bool skipDelay = true;
		if (set >= slotsEngine.machine.waysWinningSymbols.Count)
		{
			index = 0;
		}
		for (int x = 0; x < slotsEngine.machine.waysWinningSymbols[index].GetLength(0); x++)
		{
			for (int y = 0; y < slotsEngine.machine.waysWinningSymbols[index].GetLength(1); y++)
			{
				if (slotsEngine.machine.waysWinningSymbols[index][x,y])
				{
					skipDelay = false;
					GetSymbolObject(x, y).BlinkSymbol();
				}
			}
		}
		yield return new WaitForSeconds(skipDelay ? 0 : delay);
		yield return StartCoroutine(BlinkSymbolSet(index + 1, delay));
	}
	

	public void StopAllBlinks()
	{
		// StopAllCoroutines also halts every other coroutine started on this component, such as a
		// running PostspinAnims or the reel-sound fade.
		StopAllCoroutines();
		for (int x = 0; x < slotsEngine.machine.waysWinningSymbols.Count; x++)
		{
			for (int reel = 0; reel < slotsEngine.machine.waysWinningSymbols[x].GetLength(0); reel++)
			{
				for (int row = 0; row < slotsEngine.machine.waysWinningSymbols[x].GetLength(1); row++)
				{
					GetSymbolObject(reel, row).StopBlinkingSymbols();
				}
			}
		}
	}
	
	
	// POPUPS		-------------------------------------------------------------------------------------
	private void PlayWinEffects()
	{
		// Big wins get the big-win sound and popup. Otherwise the tier depends on payout against
		// cost: with a cost of 100, a win of 250 gives the mid sound, 150 gives the small sound
		// and 50 gives the tiny sound.
		decimal win_amount = slotsEngine.machine.finalCreditPayout;
		decimal totalcost = slotsEngine.machine.currentPlayPrice;
		
		if (slotsEngine.machine.bigWin)
		{
			SlotsSounds.Instance.PlaySound(SlotsSounds.Instance.wins.bigWinSound, "UI");
			if (!bigWinEffect)
			{
				// The popup is looked up once and cached; later big wins only enable it again.
				bigWinEffect = ConnectionlessPopupManager.GetWindow<BigWinEffect>();
				if (bigWinEffect == null)
				{
					Debug.LogError("Did not find Big Win Effect under connectionless popup maanager");
				}
				else
				{
					ConnectionlessPopupManager.EnableWindow<BigWinEffect>(WindowDepths.DEPTH_128);
				}
			}
			else
			{
				ConnectionlessPopupManager.EnableWindow<BigWinEffect>(WindowDepths.DEPTH_128);
			}
			
			// The ratings prompt is offered only on big wins.
			if (RatingsFlow.CanShowRatingPrompt || RatingsFlow.CanShowInviterPrompt || RatingsFlow.CanShowPlusOnePrompt)
			{
				ConnectionlessPopupManager.EnableWindow<RatingsFlow>(WindowDepths.DEPTH_128);
			}
		}
		else
		{
			if (win_amount >= 2 * totalcost)
			{
				SlotsSounds.Instance.PlaySound(SlotsSounds.Instance.wins.midWinSound,	"UI");
			}
			else if (slotsEngine.machine.finalCreditPayout >= totalcost)
			{
				SlotsSounds.Instance.PlaySound(SlotsSounds.Instance.wins.smallWinSound,	"UI");
			}
			else
			{
				SlotsSounds.Instance.PlaySound(SlotsSounds.Instance.wins.tinyWinSound,	"UI");
			}
		}
		
		// Enable coin stack animation if we are >= 2x bet or if we want 
		if (!slotsEngine.machine.bigWin)
		{			 
			// Every non-big win gets the coin stack, and big wins get it only when the big-win
			// popup allows it.
			PlayCoinStackAnimation();
		}
		else if (bigWinEffect != null && bigWinEffect.showCoinStack)
		{
			PlayCoinStackAnimation();
		}
	}
	
	
	// Call Coin stack animation with scaled number to account for big numbers
	private void PlayCoinStackAnimation()
	{
		// The coin amount is win × clamp(win / cost / 6, 0.25, 1). With a cost of 100: a win of
		// 300 gives 0.5 × 300 = 150, a win of 100 gives 0.25 × 100 = 25, and a win of 1200 caps at
		// 1200. Cost must be non-zero.
		var win_amount = slotsEngine.machine.finalCreditPayout;
		var totalcost = slotsEngine.machine.currentPlayPrice;
		
		// Maxes out the number of coins to be shown to at most 6
		var newfinalcreditpayout = Math.Min(Math.Max((win_amount / totalcost) / 6, new decimal(0.25)), new decimal(1)) * win_amount;
		
		// Nothing plays without a coin stack object, and non-big wins are skipped when the option
		// is BigWinsOnly.
		if (MonoSingleton<GameControlUI>.Instance.coinStacks)
		{
			if (slotsEngine.machine.bigWin)
			{
				MonoSingleton<GameControlUI>.Instance.coinStacks.PlayStackAnimation(newfinalcreditpayout);
			}
			else if (MonoSingleton<GameControlUI>.Instance.showCoinStacks != GameControlUI.InGameCoinStacksOption.BigWinsOnly)
			{
				MonoSingleton<GameControlUI>.Instance.coinStacks.PlayStackAnimation(newfinalcreditpayout);
			}
		}
	}
	
	private void ShowWinMessages()
	{
		// Does nothing when there is no win message stack.
		if (!MonoSingleton<GameControlUI>.Instance.winMessageStack)
			return;
		
		int show_lines = 0;
		for (int i = 0; i < slotsEngine.machine.numberOfLines; ++i)
		{
			if (slotsEngine.machine.lineCreditValues[i] > 0)
			{
				show_lines++;
			}
		}
		
		// A line-count message is added only for wins on two or more lines.
		if (show_lines > 1) // only show lines info if we won on more than 1 line
		{
			MonoSingleton<GameControlUI>.Instance.winMessageStack.AddWinMessage(show_lines + " " + Localization.Localize("lines"));
		}
		
		// Let player know if they won a multiplier
		if (slotsEngine.machine.creditWinningsMult > 1 && 
		    slotsEngine.machine.finalCreditPayout > 0)
		{
			// Shows the payout before the multiplier, using NGUI color tags. For example, a payout
			// of 300 with a multiplier of 3 reads "100 X 3 = 300".
			decimal oldCreditValue = slotsEngine.machine.finalCreditPayout / slotsEngine.machine.creditWinningsMult;
			MonoSingleton<GameControlUI>.Instance.winMessageStack.AddWinMessage("[aaaaaa]" + oldCreditValue.ToString("n0") + "[-][f26522] X " + slotsEngine.machine.creditWinningsMult.ToString() + "[-][aaaaaa] = [-]" + slotsEngine.machine.finalCreditPayout.ToString("n0"));
		}
	}
	
	
	// STARBURST		---------------------------------------------------------------------------------
	private void CheckExpandingWildsAnim()
	{
		// On Starburst machines, expanded wilds are cleared on any spin that is neither a free
		// spin nor a respin, and also on a respin that triggered free spins; otherwise they stay
		// for the chain.
		if (slotsEngine.machine.type == SlotMachine.MachineType.Starburst)
		{
			if (slotsEngine.machine.spinType != SlotMachine.SpinType.FREESPIN && slotsEngine.machine.spinType != SlotMachine.SpinType.RESPIN)
			{
				expandingWildHandler.HideAll();
			}
			
			if (slotsEngine.machine.spinType == SlotMachine.SpinType.RESPIN && slotsEngine.machine.freespinFeatureTriggered)
			{
				expandingWildHandler.HideAll();
			}
		}
	}
	
	
	// Lock/Unlock/Swap the symbols when a respin happens
	private void LockSymbols()
	{
		// Locks only the positions the engine marks as locked and leaves the others untouched.
		for (int reel = 0; reel < slotsEngine.machine.numberOfReels; reel++)
		{
			for (int pos = 0; pos < slotsEngine.machine.numberOfRows; pos++)
			{
				if (slotsEngine.machine.symbolsLocked[reel,pos])
				{
					MonoSingleton<WinBoxes>.Instance.LockSymbol(reel, pos, true);
				}
			}
		}
	}
	
	private void UnlockSymbols()
	{
		// The opposite of LockSymbols: unlocks only the positions that are not marked as locked.
		// OnSlotsEngine_SpinStarted calls this before clearing the win boxes.
		for (int reel = 0; reel < slotsEngine.machine.numberOfReels; reel++)
		{
			for (int pos = 0; pos < slotsEngine.machine.numberOfRows; pos++)
			{
				if (!slotsEngine.machine.symbolsLocked[reel,pos])
				{
					MonoSingleton<WinBoxes>.Instance.LockSymbol(reel, pos, false);
				}
			}
		}
	}
	
	
	// Sounds		-----------------------------------------------------------------------------------
	private void StopSpinSound()
	{
		// An immediate stop, used when the player stops early.
		audio.Stop();
	}
	
	private void FadeOutReelSound()
	{
		StartCoroutine(FadingOutReelSound());
	}
	
	/// <summary>
	/// Lowers the volume linearly over spinLoopsfadeOutTime. For example, with a 0.25 s fade the
	/// volume is halved after about 0.125 s. The volume is not restored here; the next spin resets
	/// it from spinLoopVolume.
	/// </summary>
	private IEnumerator FadingOutReelSound()
	{
		float originalVol = audio.volume;
		float timeElapsed = 0f;
		while (timeElapsed < spinLoopsfadeOutTime)
		{
		    timeElapsed += Time.deltaTime;
		    audio.volume = originalVol * (1f - timeElapsed / spinLoopsfadeOutTime);
		    yield return null;
		}
		audio.Stop();
	}
	
	
	// load custom sound set reel spin sounds if they exist (otherwise keep defaults)
	private void LoadCustomReelSounds(MachineSoundSet soundSet)
	{
		// A null set or clip list keeps the default clips. Null entries are logged and skipped,
		// and the defaults are replaced only if at least one clip remains.
		if (soundSet == null || soundSet.spinningSounds == null)
		{
			return;
		}
		
		List<AudioClip> customSounds = new List<AudioClip>();
		for (int i = 0; i < soundSet.spinningSounds.Length; ++i)
		{
			if (soundSet.spinningSounds[i] != null)
			{
				customSounds.Add(soundSet.spinningSounds[i]);
			}
			else
			{
				Debug.LogError("did not find soundSet[" + i + "]");
			}
		}
		
		if (customSounds.Count > 0)
		{
			spinLoopsSounds = customSounds.ToArray();
		}
	}
	
	
	// DEBUG UI		---------------------------------------------------------------
	void OnGUI()
	{
		// Draws the debug overlay: a win box when a paid spin has fully stopped, and a panel with
		// the state, a bar whose length grows with the state, the reel counter and the spin type.
		if (debugReelDisplay)
		{
			GUI.skin = debugUI;
			float w  = 130;
			
			// The win box is shown only when there is a payout and no reel is still counted as
			// spinning.
			if (slotsEngine.machine.finalCreditPayout > 0 && reelsSpinning == 0)
			{
				GUI.color = new Color(1, 1, 0.4f);
				GUI.Box(new Rect(Screen.width / 2f - w / 2, Screen.height - 70, w, 30), "WON: " + slotsEngine.machine.finalCreditPayout + "\n");
			}
			
			string graphic = string.Empty;
			if (spinState == SpinState.Idle)
			{
				GUI.color = new Color(0.85f, 0.85f, 1);
				graphic = "|";
			}
			else if (spinState == SpinState.Windup)
			{
				GUI.color = new Color(0.15f, 1, 1);
				graphic = "███";
			}
			else if (spinState == SpinState.Spin)
			{
				GUI.color = new Color(0.15f, 1, 0.15f);
				graphic = "███████";
			}
			else if (spinState == SpinState.EndOfSpin)
			{
				GUI.color = new Color(1, 1, 0.5f);
				graphic = "███████████";
			}

			string label = slotsEngine.machine.spinType.ToString();
			
			GUI.Box(new Rect(Screen.width / 2f - w / 2, 80, w, 160), spinState.ToString() + "\n" + graphic + "\n" + (reelsSpinning > 0 ? reelsSpinning.ToString() : string.Empty) + "\n" + label);
		}
	}
}
