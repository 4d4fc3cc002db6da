/*
 * Drives one machine tile in a level-select menu: it fills the tile's visuals from a
 * LevelDefinition, decides from the player's level, an unlock stat, machine availability and
 * download state whether the tile is locked or coming soon, and launches the level on a tap. Setup
 * must run before HandleLock does anything, because HandleLock returns early until the initialized
 * flag is set; Start, OnEnable, RefreshFromDownload and the OnDataReady notification all re-run
 * the lock logic. A tap on an unlocked tile sets a static flag and disables every tile's colliders
 * so only one level loads, then clones the logo and tweens it toward a logo target while
 * neighbouring tiles slide away and fade. A tap on a locked tile shakes the lock and may queue an
 * unlock dialog or a locked message. Each instance keeps a rolling log of its last 30 debug lines
 * for an attached ButtonLevelLoaderDebugger.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
#pragma warning disable 1591

/// <summary>
/// Action Script equivalent:
/// ButtonLevelLoader.as
/// </summary>
public class ButtonLevelLoader : MonoBehaviour
{
	/// <summary>
	/// Enable Extra Debug info, turn this off for builds
	/// </summary>
	[Tooltip("Enable Extra Debug info, turn this off for builds")]
	public bool debug = false;

	/// <summary>
	/// Public lock state that OnClick reads to choose between launching and shaking the lock. It
	/// starts true, so a tile tapped before HandleLock has run is treated as locked. HandleLock,
	/// UnlockNow, UnlockNowWithoutAnim and UnlockDelayed write it.
	/// </summary>
	[HideInInspector]
	public bool locked = true;
	private bool available = true;
	private LevelManager levelManager;

	[HideInInspector]
	public LevelDefinition levelDef;

	/// <summary>
	/// Every call to Setup sets this, even a call that skips the visual setup. Start passes -1.
	/// RefreshFromDownload reads it back through GetIndex and passes it into Setup again, so the
	/// index is kept.
	/// </summary>
	private int machineLevelIndex = -1;
	private int initializedLock = 0;

	/// <summary>
	/// Counts taps on a locked tile, starting at 1. It scales the shake strength and stops rising
	/// at 7. Once it passes 6 in the editor, the tile unlocks.
	/// </summary>
	private int lockedTest = 1;
	/// <summary>
	/// Copied from levelDef once, in Setup. It is shown on unlockLevelLabel and in the locked
	/// message. The editor tap override sets it to 0, but HandleLock checks levelDef.unlockLevel
	/// instead.
	/// </summary>
	private int unlockLevel;

	public Transform lockRoot;
	public Transform levelNeededRoot;

	public Transform comingSoonRoot;
	public GameObject comingSoonDateRoot;

	public Transform newRoot;
	public Transform placeHolderRoot;
	public Transform comingSoonNonPlaceHolder;

	public UILabel comingSoonDateLabel;
	public UILabel unlockLevelLabel;

	public UISprite levelSprite;
	public UITexture levelTexture;
	public MeshRenderer levelMesh;

	public UISprite reelsBG;
	public UISprite machineScreenSprite;
	public UISprite priceBG;
	public UISprite levelTitle;

	public UILabel priceLabel;

	public GameObject jackPot;
	public Transform totalWinningsRoot;
	public UILabel totalWinnings;

	public UISprite highlightGlow;
	/// <summary>
	/// DarkenSprite tints these with unAvailableColor while the tile is locked and sets them back
	/// to white when it unlocks.
	/// </summary>
	public UISprite[] darkenSpritesOnLock;

	public UISprite[] colorizeSpritesWhenUnavailable;
	/// <summary>
	/// The default Color struct is all zeros (black with zero alpha). Coming-soon tiles and
	/// darkened sprites are tinted with it; DarkenSprite puts each sprite's own alpha back
	/// afterwards.
	/// </summary>
	public Color unAvailableColor = new Color();
	public Color lockedColor = new Color(1, 1, 1);


	private MenuCarousel menuCarousel;

	/// <summary>
	/// OnDrag adds up the drag since OnPress(true), and OnClick compares its magnitude against this
	/// value. For example, a drag of (10,13) has magnitude about 16.4, which is more than 16, so
	/// that tap is ignored.
	/// </summary>
	[SerializeField]
	private float accidentalDragMagnitude = 16; //if the pointer has drag more than this since it was pressed, ignore it
	private Vector2 draggedAmountSincePressed = Vector2.zero;

	public UIPanel logoTransformPanel;
	public GameObject logoTransformTweenFrom;
	public GameObject logoTransformTweenTo;
	public bool hideOriginalLogoOnTransition = false;

	private bool clicked = false;
	public bool pushOthersAwayOnClick = false;
	public UnlockLocationDialog unlockLocationDialog;
	public UITweener[] unlockTweens;
	public GameObject unlockedEffect;

	//MC2 Levels
	public UILabel machineLevelLabel;
	public Transform machineLevelRoot;
	public UILabel machineExpLabel;
	public UISlider machineExpSlider;
	public GameObject backEffect;

	public AudioClip levelSelectSound;
	public bool makePixelPerfect;
	private bool initialized = false;
	public UISprite[] tileBorder;
	/// <summary>
	/// Static, so one flag is shared by every tile. OnClick sets it before launching and refuses
	/// further launches while it is set. Every Awake clears it again.
	/// </summary>
	private static bool levelIsLoading = false; //used to block potential "spamming" of tiles when touch points on both the tile and the lock tag

	/// <summary>
	/// Captured in Awake so each shake can start from the rest position. Without that reset,
	/// repeated shakes could leave the lock tag offset.
	/// </summary>
	private Vector3 lockOriginalRootPosition;

	/// <summary>
	/// keep the button in a dimmed state until the unlocking has happened
	/// </summary>
	[Tooltip("keep the button in a dimmed state until the unlocking has happened")]
	public bool stayDarkUntilUnlockTweensPlay = false;

	/// <summary>
	/// Center the draggable panel on this when it is unlocked
	/// </summary>
	[Tooltip("Center the draggable panel on this when it is unlocked")]
	public bool centerOnTargetOnUnlock = false;

	/// <summary>
	/// Hide the jackpot when locked, to avoid overlapping UI
	/// </summary>
	[Tooltip("Hide the jackpot when locked, to avoid overlapping UI")]
	public bool hideJackpotWhenLocked = true;

	/// <summary>
	/// hide decimals in the price label if the price is above this amount
	/// </summary>
	public decimal hideDecimalsInPriceIfAbove = 1;

	/// <summary>
	/// DebugLog caps this at 30 entries by dropping the oldest first.
	/// </summary>
	private List<string> debugLog = new List<string>();

	private ButtonLevelLoaderDebugger buttonLevelLoaderDebugger;

	/// <summary>
	/// Rotates and warps the machine based on position
	/// this is put here to support tilting machines based
	/// on their position in the carousel (editor toggled)
	/// </summary>
	public UICarouselItemTiltAngle MCTiltAngle;
	public UICarouselDraggableItem MCDraggable;
	public UICarouselItemAdditiveFade MCAdditiveFade;

	public SetColorToMachine machineColor;
	public GameObject targetButton;


	/// <summary>
	/// Finds the scene's LevelManager and MenuCarousel, registers for the two notifications this
	/// class handles, stores the lock's rest position, clears the shared loading flag and routes
	/// clicks on targetButton into OnClick.
	/// </summary>
	public void Awake()
	{
		// FindObjectOfType gives one active instance or null. OnClick and LaunchLevel use
		// levelManager without a null check.
		levelManager = FindObjectOfType(typeof(LevelManager)) as LevelManager;
		menuCarousel = FindObjectOfType(typeof(MenuCarousel)) as MenuCarousel;
		// Registered under names that match the OnDataReady and OnHighRollerChange methods below.
		// OnDataReady re-runs InitLock and HandleLock when data arrives.
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnHighRollerChange");

		if (lockRoot)
		{
			lockOriginalRootPosition = lockRoot.transform.localPosition;
		}

		// A newly awakened tile clears the shared flag. Tiles created after an earlier launch
		// therefore accept taps again.
		ButtonLevelLoader.levelIsLoading = false;

		if (targetButton != null)
		{
			// Both the tile's own collider (through NGUI's OnClick message) and targetButton end
			// up in the same OnClick, so the same checks apply to both.
			UIEventListener.Get (targetButton).onClick += TargetButtonClicked;
		}

	}

	/// <summary>
	/// If nothing called Setup but levelDef was assigned, this sets the tile up with index -1. The
	/// lock state is then refreshed, and download-only machines start or finish their download.
	/// </summary>
	private void Start()
	{
		if (!initialized && levelDef != null)
		{
			Setup(levelDef, -1);
		}

		HandleLock();

		if (levelTexture && stayDarkUntilUnlockTweensPlay)
		{
			// HandleLock already applies this dim colour in its final step. Repeating it here
			// keeps the texture dim until UnlockDelayed tweens it to white.
			levelTexture.color = lockedColor;
		}

		if (levelDef != null && levelDef.downloadOnly)
		{
			DownloadMachine();
		}
	}

	/// <summary>
	/// In Unity, OnEnable runs before Start. On the first enable levelDef may still be null, so
	/// Initialize does nothing and the HandleLock call is skipped.
	/// </summary>
	public void OnEnable()
	{
		Initialize();
		if (!initialized)
			return;
		HandleLock();
	}

	/// <summary>
	/// Download-only levels are skipped here. Their state is refreshed by DownloadMachine and
	/// RefreshFromDownload once the asset exists.
	/// </summary>
	public void Initialize()
	{
		if (levelDef != null && !levelDef.downloadOnly)
		{
			InitLock();
			HandleLock();
			RefreshLevel();
		}
	}

	/// <summary>
	/// Refreshes the release date, schedules the level's notification when one is due, then re-runs
	/// Setup with the tile's stored index and re-applies the lock visuals.
	/// </summary>
	public void RefreshFromDownload()
	{
		DebugLog("RefreshFromDownload()", true);
		levelDef.SetupTimeDate();
		if (levelDef.mustSendNotification)
			Invoke("SendNotification", 1.0f);
		Setup(levelDef, GetIndex());
		InitLock();
		HandleLock();
		RefreshLevel();

		if (!String.IsNullOrEmpty(levelDef.releaseDate))
		{
			DebugLog("releaseDate: " + levelDef.releaseDate, true);
		}
	}

	private void SendNotification()
	{
		levelDef.SendNotification();
	}

	/// <summary>
	/// While the asset is not loaded, this requests it by level name and bundle version. HandleLock
	/// then shows coming soon, because IsComingSoon stays true for a download-only level that is
	/// not yet loaded. If the asset is already loaded, the tile refreshes immediately.
	/// </summary>
	private void DownloadMachine()
	{
		DebugLog("DownloadMachine()", true);
		if (!HasDownloaded)
		{
			LoadRemoteAsset.Instance.ExecuteRequest(levelDef.levelName, levelDef.bundleVersion);
			HandleLock();
		}
		else
		{
			RefreshFromDownload();
		}
	}

	/// <summary>
	/// A null definition leaves the tile unchanged. Otherwise levelDef and the index are replaced
	/// on every call, but the visual setup below runs only on the first call, guarded by the
	/// initialized flag.
	/// </summary>
	public void Setup(LevelDefinition levelDefinition, int index)
	{
		if (levelDefinition != null)
			levelDef = levelDefinition;
		else
			return;

		machineLevelIndex = index;
		if (initialized)
			return;
		initialized = true;


		unlockLevel = levelDef.unlockLevel;

		if (levelSprite)
			levelSprite.spriteName = levelDef.levelName;

		if (levelTexture)
			loadTexture(levelTexture, SlotsLiteConstants.getGame().ToString(), levelDef.levelName); //since we are in mc2
		if (levelMesh != null)
			loadMeshTexture(SlotsLiteConstants.getGame().ToString(), levelDef.levelName);

		if (machineScreenSprite)
			machineScreenSprite.spriteName = "machine_" + levelDef.levelName;

		if (levelTitle)
		{
			levelTitle.spriteName = levelDef.levelName + "_title";
			levelTitle.MakePixelPerfect();
		}

		if (reelsBG)
		{
			// MC1 tiles tint the reel background with the level's background colour. Other games
			// use the level's own reelsBG colour.
			if (SlotsLiteConstants.getGame() == SlotsLiteConstants.GameNames.MC1)
			    reelsBG.color = levelDef.background;
			else
                reelsBG.color = levelDef.reelsBG;
		}

		if (priceLabel)
		{
			var a = levelDef.price;
			// Prices below the threshold keep two decimals, and prices at or above it are shown
			// with no decimals and with group separators. With the default threshold of 1, a price
			// of 0.99 shows "0.99", and 2500 shows "2,500" in a culture that uses commas.
			if ((decimal)a < hideDecimalsInPriceIfAbove)
				priceLabel.text = "" + a.ToString("0.00");
			else
				priceLabel.text = "" + a.ToString("n0");
		}

		if (priceBG)
		{
			// Only the RGB channels come from the level's background colour. The sprite keeps its
			// own alpha.
			priceBG.color = new Color(levelDef.background.r, levelDef.background.g, levelDef.background.b, priceBG.color.a); //don't change alpha					
		}

		if (highlightGlow)
		{
			// Unity multiplies all four channels of a Color by a float, alpha included. A channel
			// of 0.6 becomes 0.75, and values above 1 are not clamped here.
			highlightGlow.color = levelDef.background * 1.25f;
		}

        bool showJackPot = levelDef.progressiveJackPot;
   
        if (jackPot != null)
        {
            // This is only the initial visibility. HandleLock sets the jackpot's visibility again
            // from the lock state.
            NGUITools.SetActive(jackPot, levelDef.progressiveJackPot);
        }
		

		//use a single, optimized atlas for creating new tilebordersport (if added to this tile)
		if (tileBorder.Length > 0)
		{
			for (int i = 0; i < tileBorder.Length; i++)
			{
				// Every border sprite uses the same name, made from the level name plus "_tile".
				tileBorder[i].spriteName = GetLevelName() + "_tile";
			}
		}
		InitLock();
		RefreshLevel();
	}

	/// <summary>
	/// Compares the notification's "level" entry with this tile's level name, so only the tile
	/// whose download finished refreshes its lock state.
	/// </summary>
	public void LevelDownloaded(Notification note = null)
	{
		
		if (note.data["level"] == levelDef.levelName)
		{
			DebugLog("Download Complete.");
			HandleLock();
		}
	}

	/// <summary>
	/// Updates the visual state of the lock to unlocked
	/// </summary>
	public void InitLock()
	{
		// Looks up the child named "LockTag" when no lock root is assigned, writes the unlock
		// level onto its label, and fades out and deactivates the total-winnings display. The
		// visual unlock itself happens in HandleLock.
		if (!lockRoot)
			lockRoot = transform.FindChild("LockTag");
		unlockLevelLabel.text = "" + unlockLevel;
		if (totalWinningsRoot)
		{
			HideTotalWinnings();
			NGUITools.SetActive(totalWinningsRoot.gameObject, false);
		}
	}

	public bool HasDownloaded
	{
		// Asks the shared LoadRemoteAsset instance whether the bundle for this level name has been
		// loaded.
		get { return LoadRemoteAsset.Instance.AssetLoaded(levelDef.levelName); }
	}

	/// <summary>
	/// True when the LevelManager reports the machine as unavailable, or when a download-only level
	/// has not been downloaded yet. It is evaluated fresh on every read, and HandleLock reads it
	/// twice.
	/// </summary>
	public bool IsComingSoon
	{
		get
		{
			var available = LevelManager.isMachineAvailable(levelDef);
			if (!available)
				return true;

			if (levelDef.downloadOnly && !HasDownloaded)
			{
				return true;
			}
			return false;
		}
	}


	/// <summary>
	/// Does nothing until Setup has run. It first works out a local locked value, forces it to true
	/// for coming-soon machines, applies either the coming-soon or the available visuals, then the
	/// locked or unlocked visuals, and finally the dimming and jackpot rules. The local variable
	/// hides the field, so the field is written only through this.locked.
	/// </summary>
	public void HandleLock()
	{
		if (!initialized)
			return;
		DebugLog("HandleLock()", true);
		var locked = true;
		// Unlocked when the player's level reaches the definition's unlock level, or when the
		// player stats contain the key "unlocked_" plus the level name. For example, with an
		// unlock level of 10, a level-9 player with no such stat stays locked.
		var hasEnoughLevel = App.Player.level >= levelDef.unlockLevel || App.Player.playerStats.ContainsKey("unlocked_" + levelDef.levelName);

		if (hasEnoughLevel)
		{
			locked = false;
		}

		if (!String.IsNullOrEmpty(levelDef.releaseDate))
		{
			// Any release date marks the level as a timed release. The "new" badge below can only
			// show for timed releases.
			levelDef.isTimedRelease = true;
		}

		if (IsComingSoon)
		{
			DebugLog("Coming Soon...");

			locked = true;
			HideTotalWinnings();
			NGUITools.SetActive(lockRoot.gameObject, true);

			//Set proper IndieSpin state for this level
			if (levelNeededRoot != null)
			{
				NGUITools.SetActive(levelNeededRoot.gameObject, false);
			}

			NGUITools.SetActive(comingSoonRoot.gameObject, true);

			//Fix issue where "new" lingers on comming soon machines
			if (newRoot != null)
			{
				NGUITools.SetActive(newRoot.gameObject, false);
			}

			foreach (var colorize in colorizeSpritesWhenUnavailable)
			{
				colorize.color = unAvailableColor;
			}

			if (levelTexture)
			{
				// Multiplying the colour by 0.5 also halves its alpha, so the alpha is set back to
				// 1 on the next line.
				levelTexture.color = unAvailableColor * 0.5f;
				levelTexture.alpha = 1;
			}

			if (!String.IsNullOrEmpty(levelDef.releaseDate))
			{
				if (comingSoonDateLabel)
				{
					if (!levelDef.IsAvailableRightNow)
					{
						// "d" formats the date with the current culture's short date pattern. The
						// date label is shown only while the release is not yet available.
						comingSoonDateLabel.text = levelDef.releaseDateTime.Date.ToString("d");
						NGUITools.SetActive(comingSoonDateRoot, true);
					}
					else
					{
						NGUITools.SetActive(comingSoonDateRoot, false);
					}
				}
			}
			else
			{
				if (comingSoonDateRoot)
				{
					NGUITools.SetActive(comingSoonDateRoot, false);
				}
			}
		}
		else
		{
			DebugLog("Not Coming Soon");

			available = true;

			NGUITools.SetActive(comingSoonRoot.gameObject, false);

			//Set proper IndieSpin state for this level
			if (levelNeededRoot != null)
			{
				NGUITools.SetActive(levelNeededRoot.gameObject, true);
			}

			// Non-timed releases never show the "new" badge. Timed releases show it only while
			// LevelManager.isMachineNew returns true, and otherwise hide it.
			if (!levelDef.isTimedRelease && newRoot != null)
			{
				NGUITools.SetActive(newRoot.gameObject, false);
			}
			else if (LevelManager.isMachineNew(levelDef) && newRoot != null)
			{
				DebugLog("Machine is [ffff66]new![-]");

				NGUITools.SetActive(newRoot.gameObject, true);
			}
			else if (newRoot != null)
			{
				NGUITools.SetActive(newRoot.gameObject, false);
			}

			if (levelTexture)
			{
				levelTexture.color = Color.white; //no longer in coming soon mode
				levelTexture.alpha = 1;
			}
		}

		if (!hasEnoughLevel)
		{
			DebugLog("hasEnoughLevel:  " + hasEnoughLevel);
		}

		DebugLog("isLocked: " + locked);

		if (locked)
		{
			this.locked = true;

			// Editor-only override: once the tile has been tapped more than 6 times, the field is
			// cleared even though the local lock check still says locked. That is how the tap
			// counter in OnClick unlocks a tile.
			if (lockedTest > 6 && Application.isEditor)
			{
				this.locked = false;
			}
			if (!lockRoot)
				lockRoot = transform.FindChild("LockTag");
			unlockLevelLabel.text = "" + unlockLevel;
			// Coming-soon tiles already showed the lock tag above, so it is only activated here
			// for ordinary locked tiles.
			if (!IsComingSoon)
				NGUITools.SetActive(lockRoot.gameObject, true);
			if (totalWinningsRoot)
			{
				HideTotalWinnings();
				NGUITools.SetActive(totalWinningsRoot.gameObject, false);
			}
			if (levelTexture)
			{
				levelTexture.color = lockedColor;
			}

			DarkenSprite(true);

			// When the editor override has cleared this.locked, the title is left in whatever
			// state it was.
			if (this.locked && levelTitle)
			{
				NGUITools.SetActive(levelTitle.gameObject, false);
			}

		}
		else
		{
			this.locked = false;
			available = true;

			NGUITools.SetActive(lockRoot.gameObject, false);
			ShowTotalWinnings();
			DarkenSprite(false);

			if (levelTitle)
			{
				NGUITools.SetActive(levelTitle.gameObject, true);
			}

			if (jackPot != null)
			{
				// Here this.locked is false, so this always hides the jackpot. The final jackpot
				// step below then sets its visibility again.
				NGUITools.SetActive(jackPot, levelDef.progressiveJackPot && hideJackpotWhenLocked && this.locked);
			}

		}

		// Runs after both branches, so a tile waiting for its unlock tweens stays dim even when it
		// is unlocked.
		if (levelTexture && stayDarkUntilUnlockTweensPlay)
		{
			levelTexture.color = lockedColor;
		}

		
		if (jackPot != null)
		{
			// Final jackpot visibility: shown only for progressive-jackpot levels, and hidden when
			// the tile is locked and hideJackpotWhenLocked is set. A progressive level therefore
			// shows its jackpot once unlocked, or always if hideJackpotWhenLocked is false.
			NGUITools.SetActive(jackPot, levelDef.progressiveJackPot && !(hideJackpotWhenLocked && this.locked));
		}
		
	}

	public void UnlockNow()
	{
		UnlockNow(0f);
	}

	/// <summary>
	/// Unity cannot start a coroutine on an inactive object. Inactive tiles therefore unlock at
	/// once, which hides the lock tag but skips the tweens and the winnings display.
	/// </summary>
	public void UnlockNow(float delay)
	{
		if (gameObject.activeSelf && gameObject.activeInHierarchy)
		{
			StartCoroutine(UnlockDelayed(delay));
		}
		else //This will happen when unlocked from LevelUpPage > UnlockLocationDialog, because the ButtonLevelLoader is inactive
		{
			DebugLog("Inactive, Skipping coroutine...");
			locked = false;
			NGUITools.SetActive(lockRoot.gameObject, false);
		}
	}

	/// <summary>
	/// Unlocks straight away without the tweens. It clears the dim flag so later HandleLock calls
	/// no longer force lockedColor. The lock tag is not hidden here.
	/// </summary>
	public void UnlockNowWithoutAnim()
	{
		stayDarkUntilUnlockTweensPlay = false;

		if (unlockedEffect)
			NGUITools.SetActive(unlockedEffect, true);

		locked = false;
		ShowTotalWinnings();
	}

	/// <summary>
	/// Puts the texture back into its dimmed colour, ready for the reveal in UnlockDelayed to play
	/// again.
	/// </summary>
	public void ResetRevealAnimation()
	{
		if (levelTexture != null)
		{
			levelTexture.color = lockedColor;
		}
	}

	/// <summary>
	/// After the delay, activates and plays each unlock tween. If the texture is being held dim, it
	/// fades to white over 0.6 seconds after a 0.25 second delay, or is set to white at once when
	/// inactive. Finally the tile is marked unlocked and the winnings are shown.
	/// </summary>
	private IEnumerator UnlockDelayed(float delay)
	{
		yield return new WaitForSeconds(delay);

		//playtween
		foreach (var t in unlockTweens)
		{
			if (!t.gameObject.activeSelf)
			{
				NGUITools.SetActive(t.gameObject, true);
			}
			t.Play();
		}

		//show texture if it is dimmed, so we are ready for the effect
		if (levelTexture && stayDarkUntilUnlockTweensPlay)
		{
			DebugLog( "Undarkening");
			if (levelTexture.gameObject.activeInHierarchy)
			{
				var c = TweenColor.Begin(levelTexture.gameObject, 0.6f, Color.white);
				c.delay = 0.25f;
				c.ignoreTimeScale = false;
			}
			else
			{
				levelTexture.color = Color.white;
			}
			// Clearing the flag stops HandleLock from dimming the texture again after the reveal.
			stayDarkUntilUnlockTweensPlay = false;
		}

		if (centerOnTargetOnUnlock)
		{

		}

		locked = false;
		ShowTotalWinnings();
	}

	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			// A new press resets the drag total, so OnClick only measures movement made during the
			// current press.
			draggedAmountSincePressed = Vector2.zero;
		}
	}

	private void TargetButtonClicked(GameObject sender)
	{
		if (targetButton != null)
		{
			OnClick ();
		}
	}
	/// <summary>
	/// Checks run in this order: no player shows an error window, then a level already loading, the
	/// carousel spinning, a drag past the threshold, or a high-roller transition each ignore the
	/// tap. Unlocked tiles then launch; locked tiles give feedback.
	/// </summary>
	private void OnClick()
	{

        if (App.Player == null)
        {
            GameControlUI.Instance.ShowErrorWindow();
            return;
        }

		if (ButtonLevelLoader.levelIsLoading)
		{
			Debug.LogError("A level is already loading, yet another ButtonLevelLoader OnClick has happened (2nd one is + " + gameObject.name + " ( " + levelDef.levelName + ") Last Camera: " + UICamera.currentCamera);
			return;
		}
		if (menuCarousel && menuCarousel.spinning)
		{
			return;
		}

		if (draggedAmountSincePressed.magnitude > accidentalDragMagnitude)
		{
			return;
		}

        if (HighRollerManager.isTransitioning)
        {
            return;
        }

		if (!locked)
		{
			if (collider != null)
			{
				collider.enabled = false;
			}

			if (targetButton != null)
			{
				targetButton.collider.enabled = false;
			}

			// FindObjectsOfType returns only active tiles, this one included. Disabling all their
			// colliders stops any other tile from being tapped during the transition.
			var others = (FindObjectsOfType(typeof(ButtonLevelLoader)) as ButtonLevelLoader[]);
		    foreach (var other in others)
		    {
		        if (other.collider != null)
		        {
		            other.collider.enabled = false;
		        }

				if (other.targetButton != null)
				{
					other.targetButton.collider.enabled = false;
				}
		    }
		    if (levelSelectSound != null)
            {
                SoundManager.PlayCappedSFX(levelSelectSound, "UI");
            }
			if (backEffect)
			{
				backEffect.SetActive(true);
			}
			// Set before LaunchLevel so that a second tap on any tile in the same load is rejected
			// by the check at the top.
			ButtonLevelLoader.levelIsLoading = true;//need to block all other tiles
			LaunchLevel();
		}
		else
		{
			lockRoot.transform.localPosition = lockOriginalRootPosition;
			//play shake animation on lock
			var intensity = new Vector3(2 + 5.00265f * lockedTest, 2 + 5.00265f * lockedTest, 0);
			var config = new GoTweenConfig().shake(intensity, GoShakeType.Position, 1, true);

			//slow feedback version is 5.00265f, fast very is 2f
			var halfFargo = Go.to(lockRoot.transform, 0.5f, config);


			//if it uses "unlock location" then the UAG dialog will popup instead
			if (unlockLocationDialog && !IsComingSoon) //never show "unlock location" if not available right now
			{
				AbstractWindowsManager.Instance.AddToQueue(unlockLocationDialog.gameObject);
				unlockLocationDialog.SetUnlockWindow(levelDef.levelName, levelDef.unlockLevel);
			}

			// MC1 never shows this message. Other games put unlockLevel into the localized format
			// string.
			if (levelManager.lockedMessage && SlotsLiteConstants.getGame() != SlotsLiteConstants.GameNames.MC1)
			{
				levelManager.lockedMessage.ShowMessage(String.Format(Localization.Localize("locked_until_level_6"), unlockLevel));
			}

			// The counter stops rising after 7. In the editor, reaching 7 zeroes the unlock level
			// and re-runs HandleLock, which then clears the lock through the tap override.
			if (lockedTest <= 6)
			{
			    lockedTest++;

				if (lockedTest > 6 && Application.isEditor)
				{
					this.unlockLevel = 0;
				    this.locked = false;
					HandleLock();
				}
			}
		}
	}

	private void OnDrag(Vector2 delta)
	{
		// NGUI reports each drag step as a delta, so adding them gives the total movement since
		// the press.
		draggedAmountSincePressed += delta;
	}

	/// <summary>
	/// Marks this tile as clicked so pushOthersAway skips it, makes the level current, loads its
	/// atlases and starts the transition. It then tweens cloned logos and the glow for
	/// loadLevelDelay seconds and posts OnLevelLoadingSoon. LaunchTournamentSlot calls this
	/// directly, without the checks in OnClick.
	/// </summary>
	void LaunchLevel()
	{
		clicked = true;
		levelManager.SetCurrentLevel(levelDef.levelName);
		LevelAtlasLoader.Instance.LoadAtlases();
		levelManager.StartTransitionToLevel();
		if (pushOthersAwayOnClick)
		{
			pushOthersAway();
		}

		GameObject go;
		Transform t = null;
		Transform p =  null;

		//override the texture regardless of levelSprite's or levelTexture's state
		//clone the levelSprite and shrink it into the center of the mc1 logo
		if (levelSprite)
		{

			// The carousel's logo target and full-screen fade panel take priority. The tile's own
			// target and panel are used only when the carousel has no logo target.
			if (menuCarousel && menuCarousel.logoTweenTo != null)
			{
				t = menuCarousel.logoTweenTo.transform;
				p = menuCarousel.fullScreenFadePanel.transform;
			}
			else if (logoTransformTweenTo && logoTransformPanel)
			{
				t = logoTransformTweenTo.transform;
				p = logoTransformPanel.transform;
			}

			if (t != null)
			{

				// The clone, not the original, is tweened from the sprite's transform to the
				// target, so the tile layout is left alone unless hideOriginalLogoOnTransition
				// hides the original.
				go = NGUITools.AddChild(p.gameObject, levelSprite.gameObject);

				var legoTween = TweenTransform.Begin(go.gameObject,
					levelManager.loadLevelDelay,
					levelSprite.transform,
					t);

				legoTween.method = UITweener.Method.EaseInOut;

				UISprite sprite = (go.gameObject.GetComponent(typeof(UISprite))) as UISprite;

				sprite.depth = 256; //above progressive controllers, under bigwinparticle
				if (hideOriginalLogoOnTransition)
				{
					levelSprite.enabled = false;
				}

			}
		}

		//clone the levelTexture to move and shrink it into the center of the mc1 logo
		if (levelTexture)
		{
			// With a carousel present, the texture clone is started from logoTransformTweenFrom
			// rather than from the texture's own transform, and it only tweens when the carousel
			// has a logo target.
			if (menuCarousel)
			{
				go = NGUITools.AddChild(menuCarousel.fullScreenFadePanel.gameObject, levelTexture.gameObject);
				if (menuCarousel.logoTweenTo != null)
				{
					TweenTransform.Begin(go.gameObject,
						levelManager.loadLevelDelay,
						logoTransformTweenFrom.transform,
						menuCarousel.logoTweenTo.transform).method = UITweener.Method.EaseInOut;
				}
			}
			//mc2
			else if (logoTransformTweenTo && logoTransformPanel)
			{
				t = logoTransformTweenTo.transform;
				p = logoTransformPanel.transform;
				go = NGUITools.AddChild(p.gameObject, levelTexture.gameObject);
				if(go==null)
				{
					Debug.LogError("tweeningLogo is null");
				}
			
				var texTween = TweenTransform.Begin(go.gameObject,
					levelManager.loadLevelDelay,
					levelTexture.transform,
					t);
				
				texTween.method = UITweener.Method.EaseInOut;
				if (hideOriginalLogoOnTransition)
				{
					levelTexture.enabled = false;
				}

			}
		}

		//glow effect
		if (highlightGlow)
		{

			// Grows the glow to 5.4 times its current scale while fading its alpha from 1 to 0
			// over the same duration. For example, a scale of (1,1,1) ends at (5.4,5.4,5.4).
			var s = TweenScale.Begin(highlightGlow.gameObject, levelManager.loadLevelDelay, highlightGlow.transform.localScale*5.4f);
			s.method = UITweener.Method.EaseOut;
			highlightGlow.alpha = 1;
			var tw = TweenAlpha.Begin(highlightGlow.gameObject, levelManager.loadLevelDelay, 0);
			tw.method = UITweener.Method.EaseOut;
		}
			

		// Sent with a null sender so other listeners can react just before the level loads.
		NotificationCenter.DefaultCenter.PostNotification(null, "OnLevelLoadingSoon");

	}

	void RefreshLevel()
	{
	}

	/// <summary>
	/// Besides fading this tile's winnings display to alpha 0 in 0.25 seconds, it calls
	/// MenuCarousel's static HideTotalWinnings. The fade leaves the object active; InitLock and
	/// HandleLock deactivate it themselves afterwards.
	/// </summary>
	public void HideTotalWinnings()
	{
		if (totalWinningsRoot)
		{
			MenuCarousel.HideTotalWinnings();
			var winTween = TweenAlpha.Begin(totalWinningsRoot.gameObject, 0.25f, 0);
			winTween.delay = 0; //don't overwrite this with ShowTotalWinnings

		}

	}

    /// <summary>
    /// Activates the winnings display first, because a fade alone cannot show a deactivated object,
    /// then fades it to full alpha in 0.25 seconds.
    /// </summary>
    public void ShowTotalWinnings()
    {
        if (levelDef == null)
        {
            Debug.LogError(gameObject.name + " has a null levelDef");
            return;
        }
        
        if (totalWinningsRoot)
        {
            NGUITools.SetActive(totalWinningsRoot.gameObject, true);
            var winTween = TweenAlpha.Begin(totalWinningsRoot.gameObject, 0.25f, 1);
            winTween.delay = 0; //don't overwrite this with ShowTotalWinnings
        }
    }

	/// <summary>
	/// Tries three sources in order: a Resources texture at
	/// "atlas/&lt;game&gt;/GameLogos/&lt;machine&gt;", then a texture from the machine's downloaded
	/// bundle, then the game's download placeholder. If all three fail, the current texture is
	/// kept. For game MC1 the first path starts with "atlas/MC1/GameLogos/".
	/// </summary>
	void loadTexture(UITexture gameTexture, String gameName, String machineName)
	{
		var path = "atlas/" + gameName + "/GameLogos/" + machineName;
		Texture newTexture = null;

		newTexture = Resources.Load(path) as Texture;
		if (newTexture != null)
		{
			gameTexture.mainTexture = newTexture;
		}
		else
		{
			//Try for HD Downloaded machine
			newTexture = LevelAtlasLoader.Instance.LoadTextureFromBundle(machineName, machineName, levelDef.downloadOnly);
			if (newTexture)
			{
				gameTexture.mainTexture = newTexture;
			}
			else
			{
				// It is also a "coming soon" machine not in the game
                newTexture = Resources.Load("download/" + SlotsLiteConstants.getGame().ToString() + "/Placeholder") as Texture;
				if (newTexture != null)
				{
					gameTexture.mainTexture = newTexture;
				}
			}

		}
		if (makePixelPerfect)
		{
			gameTexture.MakePixelPerfect();
		}

	}

	/// <summary>
	/// Uses only the Resources path, with no bundle or placeholder fallback. A missing texture is
	/// logged and the material still receives the null result.
	/// </summary>
	void loadMeshTexture(String gameName, String machineName)
	{
		var path = "atlas/" + gameName + "/GameLogos/" + machineName;
		var tex = Resources.Load(path) as Texture;
		if (tex == null)
			Debug.LogError("could not find: " + path);

		levelMesh.material.mainTexture = tex;
	}

	/// <summary>
	/// Freezes the draggable panel that holds this tile and grows the tapped visual by 1.33 over
	/// 0.25 seconds. It then sends every other active, unclicked tile sliding away from this one
	/// while its logo fades, and disables all their colliders.
	/// </summary>
	public void pushOthersAway()
	{

		GameObject tex = null;
		UIDraggablePanel pan = null;
		if (levelTexture)
		{
			if (levelTexture.gameObject == null)
				Debug.LogError("SLH pushOthersAway() bug! levelTexture.gameObject == null");

			if (levelTexture.panel.gameObject == null)
				Debug.LogError("SLH pushOthersAway() bug! levelTexture.panel.gameObject == null");

			tex = levelTexture.gameObject;

			// The draggable panel is looked up on the object of the UIPanel that draws the
			// texture. Disabling it stops the carousel from being dragged during the animation.
			pan = (levelTexture.panel.gameObject.GetComponent(typeof(UIDraggablePanel)) as UIDraggablePanel);
		}
		else if (levelSprite)
		{
			if (levelSprite.gameObject == null)
				Debug.LogError("SLH pushOthersAway() bug! levelSprite.gameObject == null");

			if (levelSprite.panel.gameObject == null)
				Debug.LogError("SLH pushOthersAway() bug! levelSprite.panel.gameObject == null");

			tex = levelSprite.gameObject;


			pan = (levelSprite.panel.gameObject.GetComponent(typeof(UIDraggablePanel)) as UIDraggablePanel);
		}
		else
		{
			Debug.LogError("No levelTexture, No levelSprite found. Escaping. Clicked levelDef name: " + levelDef.levelName);
		}

		if (pan)
		{
			pan.enabled = false;//can't move during animation
		}

		//grow tapped included levelTexture
		if (tex != null)
			TweenScale.Begin(tex, 0.25f, tex.transform.localScale * 1.33f); //big grow because we're starting the transition sooner.. thus tween is shorter

		if (null == gameObject)
			Debug.LogError("SLH pushOthersAway() bug! gameobject == null");

		if (null == gameObject.collider && null == targetButton.collider)
			Debug.LogError("SLH pushOthersAway() bug! gameobject.collider == null and gameobject.targetButton.collider == null (targetButton is used on carousel 2.0)");


		//remove collider and draggable panel from this
		if (collider != null)
		{
			gameObject.collider.enabled = false;
		}

		if (targetButton != null)
		{
			targetButton.collider.enabled = false;
		}

		// Includes this tile, which the clicked flag set in LaunchLevel excludes from the loop.
		ButtonLevelLoader[] others = (FindObjectsOfType(typeof(ButtonLevelLoader)) as ButtonLevelLoader[]);
        if (others.Length > 0)
        {
            for (int i = 0; i < others.Length; i++)
            {
                if (others[i] == null)
                {
                    Debug.LogError("SLH pushOthersAway() bug! others[" + i + "] == null");
                }
                else
                {
                    if (null == others[i].gameObject)
                        Debug.LogError("SLH pushOthersAway() bug! others[" + i + "].gameObject == null");
                    else
                    {
                        //skip the clicked one
                        if (!others[i].clicked)
                        {
                            if (others[i].levelTexture != null)
                            {
                                if (others[i].levelTexture.gameObject == null)
                                {
                                    Debug.LogError("SLH pushOthersAway() bug! others[" + i + "].levelTexture.gameObject == null");
                                    continue; // skip this record only because one of the properties is broken, but to check against others
                                }
                            }
                            else if (others[i].levelSprite != null)
                            {
                                if (others[i].levelSprite.gameObject == null)
                                {
                                    Debug.LogError("SLH pushOthersAway() bug! others[" + i + "].levelSprite.gameObject == null");
                                    continue; // skip this record only because one of the properties is broken, but to check against others
                                }
                            }


							if (others[i].gameObject.collider == null && others[i].targetButton.collider == null)
							{
								Debug.LogError("SLH pushOthersAway() bug! others[" + i + "].gameObject.collider == null and targetButton.collider == null (targetButton is used on Carousel 2.0)");
							}
                            else
                            {

                                //Move away and shrink
                                //move away
                                var diff = (others[i].transform.localPosition - transform.localPosition);
								if (others[i].lockRoot)
								{
									NGUITools.SetActive(others[i].lockRoot.gameObject, false);
								}
                                // For example, if this tile is at (0,0) and another is at (300,0),
                                // the other slides to (600,0) over 0.85 times loadLevelDelay. Its
                                // start is delayed by 300/1000 = 0.3 seconds, so nearer tiles move
                                // first.
                                var slide = TweenPosition.Begin(others[i].gameObject, levelManager.loadLevelDelay * 0.85f, diff + others[i].transform.localPosition); //slide diff, slide end location
                                slide.method = UITweener.Method.EaseOut;

                                (others[i].gameObject.GetComponent(typeof(TweenPosition))as TweenPosition).delay = diff.magnitude / 1000;

                                //Fade out
                                if (others[i].levelTexture)
                                {
                                    // The fade takes 0.7 times loadLevelDelay and uses the same
                                    // distance-based delay as the slide.
                                    TweenAlpha.Begin(others[i].levelTexture.gameObject, levelManager.loadLevelDelay * 0.7f, 0);
                                    if ((others[i].levelTexture.gameObject.GetComponent(typeof(TweenAlpha)) as TweenAlpha) == null)
                                    {
                                        Debug.LogError("SLH pushOthersAway() bug! others[" + i + "].levelTexture.GetComponent(typeof(TweenAlpha) as TweenAlpha) == null");
                                        continue; // skip this record only because one of the properties is broken, but to check against others
                                    }

                                    (others[i].levelTexture.gameObject.GetComponent(typeof(TweenAlpha)) as TweenAlpha).delay = diff.magnitude / 1000;
                                }
                                else if (others[i].levelSprite)
                                {
                                    TweenAlpha.Begin(others[i].levelSprite.gameObject, levelManager.loadLevelDelay * 0.7f, 0);
                                    if ((others[i].levelSprite.gameObject.GetComponent(typeof(TweenAlpha)) as TweenAlpha) == null)
                                    {
                                        Debug.LogError("SLH pushOthersAway() bug! others[" + i + "].levelSprite.GetComponent(typeof(TweenAlpha) as TweenAlpha) == null");
                                        continue; // skip this record only because one of the properties is broken, but to check against others
                                    }
                                    (others[i].levelSprite.gameObject.GetComponent(typeof(TweenAlpha)) as TweenAlpha).delay = diff.magnitude / 1000;
                                }

                                //Disable collisions
                                if (others[i].gameObject.collider != null)
                                {
                                    others[i].gameObject.collider.enabled = false;
                                }

								if (others[i].targetButton != null)
								{
									others[i].targetButton.collider.enabled = false;
								}
                            }
                        }

                    }
                }
            }
        }
	}

	/// <summary>
	/// Called for the OnDataReady notification registered in Awake. It re-applies the label and
	/// lock visuals with the newly arrived data.
	/// </summary>
	public void OnDataReady(Notification notification)
	{
		RefreshLevel();
		InitLock();
		HandleLock();
	}


	/// <summary>
	/// Returns the level name for this button
	/// </summary>
	/// <returns>The levelName</returns>
	public string GetLevelName()
	{
		return levelDef.levelName;
	}

	public void OnHighRollerChange()
	{
	}

	/// <summary>
	/// Gets the index of the button (position in the array)
	/// This is useful for swapping out for the "new" levels
	/// </summary>
	/// <returns>The index.</returns>
	public int GetIndex()
	{
		return machineLevelIndex;
	}

	/// <summary>
	/// Darkens all sprites listed in the template
	/// used to make lock icons brighter and locked machine sprites darker
	/// </summary>
	/// <param name="darken">If set to <c>true</c> darken.</param>
	public void DarkenSprite(bool darken)
	{
		// Darkening keeps each sprite's own alpha. Un-darkening sets plain white, which also sets
		// alpha to 1.
		foreach (var sprite in darkenSpritesOnLock)
		{
			if (darken)
			{
				var alpha = sprite.alpha;
				sprite.color = unAvailableColor;
				sprite.alpha = alpha;

			}
			else
			{
				sprite.color = Color.white;
			}
		}
	}

	/// <summary>
	/// Attaches to debugger.
	/// Called from ButtonLevelLoaderDebugger.cs
	/// </summary>
	/// <param name="b">The debugger to attach to</param>
	public void AttachToButtonDebugger(ButtonLevelLoaderDebugger b)
	{
		// Stores the debugger so that every later DebugLog call refreshes it. It then refreshes
		// the debugger now and re-runs HandleLock to fill the log.
		buttonLevelLoaderDebugger = b;
		buttonLevelLoaderDebugger.refreshLog();
		HandleLock();
	}

	/// <summary>
	/// Gets the debugger's debug log (the last 30 entries of this machine)
	/// </summary>
	/// <returns>The debug log.</returns>
	public string GetDebugLog()
	{
		// Each entry is followed by a newline. An empty log gives an empty string.
		string s = string.Empty;
		for (int i = 0; i < debugLog.Count; i++)
		{
			s += debugLog[i] + "\n";
		}
		return s;
	}

	/// <summary>
	/// Debugs the log.
	/// Clean way to dump debugging info to 
	/// a debug label in the ButtonLevelLoaderDebugger.cs (wrinkled piece of paper beside the machine)
	/// </summary>
	/// <param name="message">The message your sending</param>
	/// <param name="bold">If set to <c>true</c> bold, appears bold in the list</param>
	public void DebugLog(string message, bool bold  = false)
	{
		if (bold)
		{
			// The entry is wrapped in NGUI colour markup, which the debug label renders white and
			// the closing [-] tag ends.
			debugLog.Add("[ffffff]" + message + "[-]");
		}
		else
		{
			debugLog.Add(message);
		}

		// Keeps only the 30 newest entries by removing the oldest one first.
		while (debugLog.Count > 30)
		{
			debugLog.RemoveAt(0);
		}

		if (buttonLevelLoaderDebugger)
		{
			buttonLevelLoaderDebugger.refreshLog();
		}
	}

	/// <summary>
	/// Returns the first active tile whose level name matches, or null when none does. When several
	/// tiles share a name, which one is found depends on FindObjectsOfType's order.
	/// </summary>
	private static ButtonLevelLoader GetTournamentSlot(string levelName)
	{
		var others = (FindObjectsOfType(typeof(ButtonLevelLoader)) as ButtonLevelLoader[]);
		ButtonLevelLoader targetSlot = null;
		if (others != null)
		{
			for (int i = 0; i < others.Length; i++)
			{
				if (others[i].GetLevelName() == levelName)
				{
					targetSlot = others[i];
					break;
				}
			}
		}

		return targetSlot;
	}

	/// <summary>
	/// Does nothing, not even charging, when no active tile has the level. Otherwise it removes the
	/// price from the player's credits and tracks the spend under an event name that includes the
	/// truncated price (12.75 gives "12"). It counts the tournament, switches cameras, turns
	/// tournament mode on and launches the tile without setting the shared loading flag.
	/// </summary>
	public static void LaunchTournamentSlot(string levelName, decimal price, bool isFree)
	{
		var targetSlot = GetTournamentSlot(levelName);

		if (targetSlot == null)
			return;

		PlayerScore.Instance.RemoveCredits(price);
		App.Tracker.track(Events.TOURNAMENT_SPEND + " " + Math.Truncate(price).ToString(), "Amount", price);
		App.Player.Properties.LifetimeTournaments++;
		CameraManager.Instance.EnableCamerasExcept(CameraManager.Instance.CurrentlyActiveCamera, 0.3f, CameraManager.Instance.CurrentlyActiveGameObject);
		SlotsLiteGame.tournamentMode = true;
		// Copies the flag just set, so the "was playing" flag is always true here.
		SlotsLiteGame.wasPlayingTournamentMode = SlotsLiteGame.tournamentMode;
		targetSlot.LaunchLevel();
	}

}
#pragma warning restore 1591
