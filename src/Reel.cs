/*
 * Drives one slot reel through its spin, stop and tumble cycles, and lays out its symbols, its
 * motion-blur ring and its effects. Two symbol strips act as a double buffer: new results are
 * written into the back strip while the front one is on screen, and a swap makes the fresh strip
 * the front one when the reel stops or tumbles. A spin runs Spin, then a wind-up tween that calls
 * WindUpComplete, then a delayed SpinStopped (which Stop or SpinLonger can move), then a punch
 * tween ending in OnReelHasSettled. Tumble instead drops symbols and ends in OnTumbleHasSettled.
 * Both settle paths return the reel to idle, tell ReelsManager and launch the flying-symbol
 * effects. Init needs the engine reference that Awake caches and reads symbols for column
 * reelNumber, so it must run after Awake and after reelNumber is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Contains all the logic to make a reel spin, stop and layout its UI.
/// </summary>
public class Reel : MonoBehaviour
{
    /// <summary>
    /// Lifecycle of the reel. Update rotates the blur ring in both spinning and stopping. Only the
    /// two settle callbacks set idle again. Stop, SpinLonger and ShowNearHitEffect act only while
    /// the state is spinning.
    /// </summary>
    public enum ReelState
    {
        idle = 0,
        spinning = 1,
        stopping = 2
    }

    /// <summary>
    /// Starts as idle, because the field's default is the enum's zero value.
    /// </summary>
    private ReelState currentReelState;
    [HideInInspector]
    public int reelNumber;
    ReelDisplayConfig reelDisplayConfig;

    public Transform rotateRoot;

    public Transform reel2DSymbolRoot;

    //UI motion blur
    public UIPanel motionBlurRoot;
    private UISprite[] motionBlurSymbolSprites;
    private UISprite[] motionBlurBGSprites;
    private TweenAlpha motionBlurRootTweener;

    //Animation
    [HideInInspector]
    public ReelAnimationConfiguration animConfig;
    /// <summary>
    /// Degrees between neighbouring blur sprites on the ring, set to 360 / motionBlurSymbolsCount
    /// in CreateMotionBlurSymbols.
    /// </summary>
    private float stopAngleIncrement;
    /// <summary>
    /// Sign of the rotation. A positive value selects cached tween index 0, anything else selects
    /// index 1.
    /// </summary>
    private int spinDirection = 1;
    /// <summary>
    /// Added to animConfig.spinSpeed when rotationStep is built. Spin replaces it with a new random
    /// value, but rotationStep only picks it up when SetSpinDirection(int) is called again.
    /// </summary>
    private float spinSpeedRandomize = 0.2f;
    private float angle;
    private float nextStopAngle;
    /// <summary>
    /// Euler step applied to rotateRoot on every rendered frame while the reel turns. It is built
    /// only by SetSpinDirection(int).
    /// </summary>
    private Vector3 rotationStep;
    public bool fixedSpin = false;

    //Win box
    private GameObject[] winBoxHighlighters;
    private float winBoxRowHeight = 196f;

    public Reel2DSymbolsStrip reel2DSymbolsStripPrefab;
    [HideInInspector]
    public List<Reel2DSymbolsStrip> reel2DSymbolStrips;
    /// <summary>
    /// Index of the hidden strip that receives the next results. With two strips it only ever
    /// alternates between 0 and 1.
    /// </summary>
    private int currentBackBufferIndex;
    /// <summary>
    /// The strip after the back one, wrapping around. With two strips, back 0 gives front 1 and
    /// back 1 gives front 0, so swapping is just copying this value into the back index.
    /// </summary>
    private int currentForeBufferIndex { get { return (currentBackBufferIndex + 1) % reel2DSymbolStrips.Count; } }

    public GameObject starRacerEffect;

    public GameObject scatterButtonPrefab;

    public ParticleSystem tumblerParticleBurstPrefab;
    [HideInInspector]
    public ParticleSystem[] tumblerParticleBurst;

    public Vector3 foregroundOffset = new Vector3(0f, 0f, 0f);
    public Vector3 backgroundOffset = new Vector3(0f, 0f, 10f);

    private bool alternateSpinDirection = true;
    /// <summary>
    /// Appended to symbol names to pick blur sprites. CreateMotionBlurSymbol clears it for good
    /// when reel 0's config turns motion blur off.
    /// </summary>
    private string blurSuffix = " BLUR";

    private SymbolColorSet symbolColorSet;

    //motion blur
    [HideInInspector]
    public float originalRadius;

    /// <summary>
    /// Wind-up tweens, one per spin direction, built once in Init and selected by
    /// GetCachedGoKitIndexForSpinDirection.
    /// </summary>
    private GoTweenConfig[] moveToConfig;
    /// <summary>
    /// Stop-bounce punch tweens, one per spin direction, built once in Init. Their completion
    /// settles the reel.
    /// </summary>
    private GoTweenConfig[] punchPositionConfig;

    SlotsEngine slotsEngine;


    #region Unity functions

    /// <summary>
    /// Caches the engine and the shared display config before Init needs them. It also spawns the
    /// near-hit border effect as a child and switches it off until ShowNearHitEffect turns it on.
    /// </summary>
    void Awake()
    {
        slotsEngine = SlotsEngine.Instance;
        reelDisplayConfig = ReelsManager.Instance.reelDisplayConfig;

        // Cache the radius of the original motion blur prefab
        originalRadius = reelDisplayConfig.motionBlurRadius;

        // May find nothing. Later uses of symbolColorSet check it before coloring blur
        // backgrounds.
        symbolColorSet = FindObjectOfType(typeof(SymbolColorSet)) as SymbolColorSet;

        // Add a star racer (nearHitEffect) from the manager
        starRacerEffect = NGUITools.AddChild(gameObject, ReelsManager.Instance.borderTracerEffect.gameObject);
        NGUITools.SetActive(starRacerEffect, false);

    }

    /// <summary>
    /// Called by the manager, auto creates the reel 2d symbols strips.
    /// </summary>
    public void Init()
    {
        // Each reel works on its own clone of the manager's animation config. The tumble code
        // still reads the shared ReelsManager.Instance.AnimConfig directly.
        animConfig = Instantiate(ReelsManager.Instance.AnimConfig) as ReelAnimationConfiguration;

        // prepare the position strip object if we're in a 2d slots game
        SymbolPositions2D.PositionStrip positionStrip = null;

        if (SymbolPositions2D.Instance != null)
        {
            // Only the second strip created below is registered with this position strip.
            positionStrip = SymbolPositions2D.Instance.CreateStrip();
        }

        // prepare the symbol strings for the Strips
        string[] symbolsForStrip = new string[slotsEngine.machine.numberOfRows + 2];
        for (var i = 0; i < symbolsForStrip.Length; i++)
        {
            symbolsForStrip[i] = slotsEngine.machine.GetSymbol(reelNumber, i - 1);
        }

        // init a Strip as the current one
        CreateSymbolStrip(null);

        // init a new Strip for next symbols
        CreateSymbolStrip(positionStrip);

        // Strip 0 becomes the back buffer and strip 1, the position-registered one, becomes the
        // visible front buffer.
        ShowSymbolStrip(true, true);
        // This bool overload only stores alternateSpinDirection. It neither changes spinDirection
        // nor builds rotationStep.
        SetSpinDirection(true);

        moveToConfig = new GoTweenConfig[2];
        punchPositionConfig = new GoTweenConfig[2];

        // Pass 0 bakes the positive-direction tweens and pass 1 the negative ones. Both strips are
        // children of reel2DSymbolRoot, so every strip's parent here is that same root.
        for (var i = 0; i < 2; i++)
        {
            var direction = i == 0 ? 1 : -1;
            // The target y is (root y + windUpAmt) times the direction, taken at Init time. For
            // example, root y 0 and windUpAmt 40 give 40 for index 0 and -40 for index 1. Later
            // moves of the root do not update these targets.
            moveToConfig[i] = new GoTweenConfig()
                .localPosition(new Vector3(0f, (reel2DSymbolStrips[currentForeBufferIndex].transform.parent.localPosition.y + animConfig.windUpAmt) * direction, reel2DSymbolStrips[currentForeBufferIndex].transform.parent.localPosition.z))
                .setEaseType(animConfig.windUpEaseType)
                .onComplete(spinComplete =>
                {
                    WindUpComplete();
                });// used like: Go.to(..., .7f, moveToConfig[GetCachedGoKitIndexForSpinDirection]);

            // Bounce offset is a sixteenth of stopBounceAmt, against the direction. For example,
            // stopBounceAmt 32 gives y -2 for index 0 and +2 for index 1, played with a punch
            // ease.
            punchPositionConfig[i] = new GoTweenConfig()
                .localPosition(new Vector3(0f, -animConfig.stopBounceAmt / 16f * direction, reel2DSymbolStrips[currentBackBufferIndex].gameObject.transform.parent.localPosition.z))
                .setEaseType(GoEaseType.Punch)
                .onComplete(punchFinished =>
                {
                    OnReelHasSettled();
                });// used like: Go.to(..., animConfig.stopBounceTime, punchPositionConfig[GetCachedGoKitIndexForSpinDirection]);
        }

        CreateMotionBlurSymbols();
        motionBlurRootTweener = motionBlurRoot.gameObject.GetComponent(typeof(TweenAlpha)) as TweenAlpha;
        ShowMotionBlur(false);

        // Create the burst graphics if this is a tumbling slot
        if (ReelsManager.Instance.isTumbler)
        {
            SetPeripherierySymbolsVisible(false);

            // One particle system per visible row, placed on the matching back-strip symbol. Strip
            // index row+1 is used because strip index 0 holds the extra symbol above the window.
            tumblerParticleBurst = new ParticleSystem[slotsEngine.machine.numberOfRows];
            for (int i = 0; i < slotsEngine.machine.numberOfRows; i++)
            {
                GameObject tempGameObject = NGUITools.AddChild(gameObject, tumblerParticleBurstPrefab.gameObject);
                tumblerParticleBurst[i] = tempGameObject.GetComponent<ParticleSystem>();
                tumblerParticleBurst[i].transform.position = GetSymbolPosition(i);
            }
        }
    }

    /// <summary>
    /// Rotation is applied once per rendered frame and multiplied only by Time.timeScale, so the
    /// step is in degrees per frame.
    /// </summary>
    public void Update()
    {
        if (currentReelState == ReelState.spinning || currentReelState == ReelState.stopping)
        {
            rotateRoot.Rotate(rotationStep * Time.timeScale);
        }
    }

    /// <summary>
    /// Only this overload rebuilds rotationStep. It reads animConfig, so Init must have run first.
    /// </summary>
    public void SetSpinDirection(int direction)
    {
        spinDirection = direction;
        // The step is negative on X for positive directions. For example, spinSpeed 10 plus a
        // randomize of 0.2 gives (-10.2, 0, 0) per frame when the direction is 1.
        rotationStep = new Vector3(-(animConfig.spinSpeed + spinSpeedRandomize) * spinDirection, 0f, 0f);
    }

    #endregion

    #region Control functions

    public void Spin()
    {
        currentReelState = ReelState.spinning;
        ReelsManager.Instance.ReelChangedSpinningState(true);
        // Cancels every pending Invoke on this reel, including a scheduled SpinStopped or
        // OnTumbleHasSettled from the last round.
        CancelInvoke();

        // Wind up
        float windUpTime = animConfig.windUpTime;
        if (slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN)
            windUpTime = 0.6f; // Quick spin up

        // Staggered timing recomputes the value from animConfig.windUpTime, so it replaces the
        // free-spin 0.6. For example, windUpTime 1, staggerTime 0.1 and 5 reels give 0.5 s for
        // reel 0 and 0.9 s for reel 4.
        if (ReelsManager.Instance.spinStyle == ReelsManager.SpinStyle.Staggered)
            windUpTime = animConfig.windUpTime + reelNumber * animConfig.staggerTime - animConfig.staggerTime * slotsEngine.machine.numberOfReels;

        // Spin speed randomize
        spinSpeedRandomize = Random.Range(0f, animConfig.spinSpeedRandomize);

        // Reset symbols to the top if this is a tumbling slots game
        if (ReelsManager.Instance.isTumbler == true)
        {
            // Puts the visible symbols of the back strip back in place, hides that strip and shows
            // the edge symbols before new results are written.
            for (int i = 0; i < slotsEngine.machine.numberOfRows; i++)
            {
                reel2DSymbolStrips[currentBackBufferIndex].GetSymbolByIndex(i + 1).ResetPosition();
            }

            ShowSymbolStrip(false, false);

            SetPeripherierySymbolsVisible(true);
        }

        // Writes the new results into the back strip while the front strip is still on screen.
        UpdateNextSymbolStripSprites();

        if (slotsEngine.machine.type == SlotMachine.MachineType.MysteryStacks)
        {
            RefreshMotionBlurSymbols();
        }

        // Stops any wind-up or bounce still running, so the new wind-up tween does not fight an
        // old one on the same root.
        Go.killAllTweensWithTarget(rotateRoot);
        Go.killAllTweensWithTarget(reel2DSymbolStrips[currentBackBufferIndex].gameObject.transform.parent);

        // The target is reel2DSymbolRoot whichever index is used. When the wind-up finishes, its
        // tween config calls WindUpComplete.
        Go.to(reel2DSymbolStrips[currentForeBufferIndex].gameObject.transform.parent, windUpTime, moveToConfig[GetCachedGoKitIndexForSpinDirection()]);
    }

    /// <summary>
    /// Hides the front strip behind the motion-blur ring and schedules the stop. For example,
    /// spinTime 1 and spinTimeIncrement 0.25 stop reel 2 after 1.5 s.
    /// </summary>
    public void WindUpComplete()
    {
        ShowSymbolStrip(true, false);
        Invoke("SpinStopped", animConfig.spinTime + animConfig.spinTimeIncrement * reelNumber);
        ShowMotionBlur(true);

        ReelsManager.Instance.OnReelsFinishedWindUp();
    }

    /// <summary>
    /// Tumble round: the fresh results go into the back strip, the old symbols fall away on a
    /// normal spin or burst on a respin, and the new ones drop in. The buffers are then swapped, so
    /// the dropped strip becomes the visible front one.
    /// </summary>
    public void Tumble()
    {
        currentReelState = ReelState.spinning;
        ReelsManager.Instance.ReelChangedSpinningState(true);

        UpdateNextSymbolStripSprites();

        if (slotsEngine.machine.spinType == SlotMachine.SpinType.NORMAL)
        {
            TumbleFallAway();
        }
        else if (slotsEngine.machine.spinType == SlotMachine.SpinType.RESPIN)
        {
            TumbleBurst();
        }

        // Runs before the swap, so it animates the back strip that just received the new symbols.
        TumbleAnimate();

        SwapSymbolStripBuffers();

        ShowSymbolStrip(true, true);
        SetPeripherierySymbolsVisible(false);
    }

    /// <summary>
    /// Drops each visible symbol of the back strip and schedules OnTumbleHasSettled once the last
    /// one lands. It expects the machine to be a TumblerSlotMachine.
    /// </summary>
    public void TumbleAnimate()
    {
        TumblerSlotMachine tumblerMachine = slotsEngine.machine as TumblerSlotMachine;

        float tumbleTimeLength = 0f;
        float tumbleDelay = Random.Range(0f, 0.1f);

        // Walks from the bottom row up, so lower symbols start first. The delay only grows for
        // rows that actually drop.
        for (int i = slotsEngine.machine.numberOfRows - 1; i >= 0; i--)
        {
            int dropAmount = tumblerMachine.symbolDropAmount[reelNumber, i];
            if (dropAmount > 0)
            {
                float windUpTime = tumbleDelay;
                if (slotsEngine.machine.spinType == SlotMachine.SpinType.NORMAL)
                {
                    windUpTime += ReelsManager.Instance.AnimConfig.tumbleInDelay;
                }

                // Keeps the largest start delay. For example, a random start of 0.05, an increment
                // of 0.1 and a tumbleInDelay of 0.3 give rows 2, 1 and 0 delays of 0.35, 0.45 and
                // 0.55, so 0.55 is kept.
                if (windUpTime > tumbleTimeLength)
                    tumbleTimeLength = windUpTime;

                reel2DSymbolStrips[currentBackBufferIndex].GetSymbolByIndex(i + 1).FallFrom(dropAmount, windUpTime);

                tumbleDelay += ReelsManager.Instance.AnimConfig.tumbleBetweenIncrement;
            }
            else
            {
                // Rows with no drop snap back to their resting place.
                reel2DSymbolStrips[currentBackBufferIndex].GetSymbolByIndex(i + 1).ResetPosition();
            }
        }

        CancelInvoke();
        // Waits for the latest start plus the fall time plus a 0.2 s margin. CancelInvoke first
        // drops any earlier settle call.
        Invoke("OnTumbleHasSettled", tumbleTimeLength + ReelsManager.Instance.AnimConfig.tumbleInTime + 0.2f);
    }

    /// <summary>
    /// Old front-strip symbols fall away with a delay that shrinks as the row index grows. For
    /// example, 3 rows, tumbleOutDelay 0.2 and an increment 0.1 give rows 0, 1 and 2 delays of 0.5,
    /// 0.4 and 0.3, plus one shared random offset.
    /// </summary>
    private void TumbleFallAway()
    {
        float tumbleDelay = Random.Range(0f, 0.1f);

        for (var i = 0; i < slotsEngine.machine.numberOfRows; i++)
        {
            float windUpTime = ReelsManager.Instance.AnimConfig.tumbleOutDelay + ReelsManager.Instance.AnimConfig.tumbleBetweenIncrement * (slotsEngine.machine.numberOfRows - i) + tumbleDelay;

            reel2DSymbolStrips[currentForeBufferIndex].GetSymbolByIndex(i + 1).FallAway(windUpTime);
        }
    }

    /// <summary>
    /// Hides the front strip and plays a particle burst, with a random start delay of up to 0.12 s,
    /// on each row the machine marks as bursting. It needs the bursts that Init creates for
    /// tumbling slots.
    /// </summary>
    private void TumbleBurst()
    {
        ShowSymbolStrip(true, false);

        TumblerSlotMachine tumblerMachine = slotsEngine.machine as TumblerSlotMachine;

        for (var i = 0; i < slotsEngine.machine.numberOfRows; i++)
        {
            if (tumblerMachine.burstingSymbols[reelNumber, i])
            {
                tumblerParticleBurst[i].startDelay = Random.Range(0f, 0.12f);

                tumblerParticleBurst[i].Play();
            }
        }
    }

    /// <summary>
    /// Only reel 0 reports the stopping phase, so the manager hears it once per tumble rather than
    /// once per reel.
    /// </summary>
    private void OnTumbleHasSettled()
    {
        if (reelNumber == 0)
            ReelsManager.Instance.OnReelsStopping();

        currentReelState = ReelState.idle;
        ReelsManager.Instance.ReelChangedSpinningState(false);

        ShowFlyingSymbolEffects();
    }

    /// <summary>
    /// When foregroundBuffer is true it acts on the front strip, otherwise on the back strip.
    /// </summary>
    private void ShowSymbolStrip(bool foregroundBuffer, bool show)
    {
        NGUITools.SetActive(reel2DSymbolStrips[foregroundBuffer ? currentForeBufferIndex : currentBackBufferIndex].gameObject, show);
    }

    /// <summary>
    /// With two strips this toggles the back index between 0 and 1, which also flips the front
    /// index.
    /// </summary>
    private void SwapSymbolStripBuffers()
    {
        currentBackBufferIndex = currentForeBufferIndex;
    }

    /// <summary>
    /// Creates a Strip Prefab and puts a Layout on it.
    /// </summary>
    /// <param name="positionStrip">
    /// A <see cref="SymbolPositions2D.PositionStrip"/>
    /// </param>
    public void CreateSymbolStrip(SymbolPositions2D.PositionStrip positionStrip)
    {
        if (reel2DSymbolRoot == null)
            Debug.LogError("reel2DSymbolRoot.gameObject is null as fuck");

        if (reel2DSymbolsStripPrefab == null)
            Debug.LogError("reel2DSymbolsStripPrefab.gameObject is null as fuck");

        GameObject tmp = NGUITools.AddChild(reel2DSymbolRoot.gameObject, reel2DSymbolsStripPrefab.gameObject);
        Reel2DSymbolsStrip symbolsStrip = tmp.GetComponent(typeof(Reel2DSymbolsStrip)) as Reel2DSymbolsStrip;

        symbolsStrip.Init(this);

        // Writes rows -1 to numberOfRows, one hidden symbol above and one below the window. For
        // example, 3 rows give 5 symbols at strip indices 0 to 4.
        for (var i = 0; i < slotsEngine.machine.numberOfRows + 2; i++)
        {
            var rowId = i - 1;
            symbolsStrip.SetSymbol(slotsEngine.machine.GetSymbol(reelNumber, rowId), rowId);
        }

        reel2DSymbolStrips.Add(symbolsStrip);

        // Named by its position in the list, so the first strip gets suffix 1 and the second
        // suffix 2.
        symbolsStrip.name = reel2DSymbolsStripPrefab.name + " " + reel2DSymbolStrips.Count;

        if (positionStrip != null)
        {
            for (var i = 0; i < slotsEngine.machine.numberOfRows + 2; i++)
            {
                // Every symbol, including the two outside the window, is registered with the reels
                // camera for 2D positioning.
                positionStrip.Add(symbolsStrip.GetSymbolByIndex(i).transform, ReelsManager.Instance.reelsCamera);
            }
        }

        NGUITools.SetActive(tmp, false);
    }

    /// <summary>
    /// Updates the sprite texture of the next <see cref="Reel2DSymbolsStrip.Strip"/> with the correct <see cref="ReelSymbol"/>
    /// </summary>
    /// <param name='setOnBackBuffer'>
    /// specifies if we should update the symbol on the background buffer.
    /// </param>
    public void UpdateNextSymbolStripSprites(bool setOnBackBuffer = true)
    {
        for (var ii = -1; ii <= slotsEngine.machine.numberOfRows; ii++)
        {
            SetSymbol(slotsEngine.machine.GetSymbol(reelNumber, ii), ii, setOnBackBuffer);
        }
    }

    private void SetSymbol(string symbol, int position, bool setOnBackBuffer = true)
    {
        Reel2DSymbolsStrip current = reel2DSymbolStrips[currentBackBufferIndex];
        if (!setOnBackBuffer) current = reel2DSymbolStrips[currentForeBufferIndex];

        current.SetSymbol(symbol, position);
    }

    /// <summary>
    /// Returns the current active <see cref="Reel2DSymbolsStrip.Strip"/>
    /// </summary>
    /// <returns>
    /// A <see cref="Reel2DSymbolsStrip.Strip"/>
    /// </returns>
    public Reel2DSymbolsStrip GetSymbolStrip(bool current = true)
    {
        return current ? reel2DSymbolStrips[currentForeBufferIndex] : reel2DSymbolStrips[currentBackBufferIndex];
    }

    /// <summary>
    /// Scheduled by WindUpComplete, Stop or SpinLonger. It swaps so the strip filled in Spin
    /// becomes the front strip, snaps the ring to nextStopAngle, and plays the bounce, whose
    /// completion calls OnReelHasSettled.
    /// </summary>
    public void SpinStopped()
    {
        if (ReelsManager.Instance.debugLog)
            Debug.LogError("SpinStopped() " + reelNumber + "(" + gameObject.name + ")  (spinning: " + ReelsManager.Instance.GetReelsSpinning() + ")");

        ReelsManager.Instance.OnReelsStopping();

        currentReelState = ReelState.stopping;

        SwapSymbolStripBuffers();

        ShowSymbolStrip(true, true);

        // Turning the blur off waits one frame, through SetMotionBlurNextFrame.
        ShowMotionBlur(false);

        if (starRacerEffect && starRacerEffect.activeSelf)
        {
            starRacerEffect.SendMessage("StopEffect");
        }

        Go.killAllTweensWithTarget(rotateRoot);
        // After the swap, the back index names the old front strip. Its parent is
        // reel2DSymbolRoot, the same object the wind-up tween moved.
        Go.killAllTweensWithTarget(reel2DSymbolStrips[currentBackBufferIndex].gameObject.transform.parent);

        rotateRoot.localRotation = Quaternion.Euler(nextStopAngle, 0f, 0f);
        // Resets the root to x and y zero before the punch, keeping its z, so the bounce always
        // starts from rest.
        Vector3 pos = new Vector3(0f, 0f, reel2DSymbolStrips[currentBackBufferIndex].gameObject.transform.parent.localPosition.z);
        reel2DSymbolStrips[currentBackBufferIndex].gameObject.transform.parent.localPosition = pos;
        Go.to(reel2DSymbolStrips[currentBackBufferIndex].gameObject.transform.parent, animConfig.stopBounceTime, punchPositionConfig[GetCachedGoKitIndexForSpinDirection()]);

        if (slotsEngine.machine.type == SlotMachine.MachineType.FiveStar)
        {
            FreeSpinUI.Instance.fiveStarsFillBar.SpinFinished(reelNumber);
        }

        // The loop starts at this reel. Its state is already stopping, so its own SpinLonger and
        // ShowNearHitEffect do nothing, while the later, still-spinning reels are extended and
        // lit. The sound plays once per iteration.
        if (slotsEngine.machine.nearHitAfterReel == reelNumber)
        {
            for (int i = slotsEngine.machine.nearHitAfterReel; i < slotsEngine.machine.numberOfReels; i++)
            {
                ReelsManager.Instance.reels[i].SpinLonger(reelDisplayConfig.spinLongerTime);
                ReelsManager.Instance.reels[i].ShowNearHitEffect();
                SlotsSounds.Instance.PlaySound(SlotsSounds.Instance.reels.spinLongerAnticipation, "UI");
            }
        }

        if (!ReelsManager.Instance.isTumbler)
        {
            SlotsSounds.Instance.reels.stop.PlayNext("UI");
        }
    }

    /// <summary>
    /// This function will make the reel stop after <see cref="ReelDisplayConfig.stopDelay"/>
    /// This function gives the possibility to stop the reels with stoptime in relation with their position.
    /// </summary>
    public void Stop()
    {
        if (currentReelState == ReelState.spinning)
        {
            ReelsManager.Instance.OnReelsStopping();
            currentReelState = ReelState.stopping;
            CancelInvoke("SpinStopped");
            Invoke("SpinStopped", reelDisplayConfig.stopDelay * reelNumber);
        }
    }

    /// <summary>
    /// End of the stop bounce. Back to idle, the manager is told, and the per-symbol effects start.
    /// </summary>
    private void OnReelHasSettled()
    {
        currentReelState = ReelState.idle;
        ReelsManager.Instance.ReelChangedSpinningState(false);

        ShowFlyingSymbolEffects();
    }

    /// <summary>
    /// Looks only at the visible rows 0 to numberOfRows-1 of this column. It launches flying
    /// effects for free-spin, power, bible and XP symbols, and turns casino streak symbols wild.
    /// </summary>
    private void ShowFlyingSymbolEffects()
    {
        int numFree        = 0;

        if (slotsEngine.machine.numFreespinSymbols > 0)
        {
            for (var i = 0; i < slotsEngine.machine.numberOfRows; i++)
            {
                if (slotsEngine.machine.GetSymbol(reelNumber, i) == SlotMachine.SYMBOL_FREESPIN)
                {
                    if (slotsEngine.machine.type == SlotMachine.MachineType.FiveStar)
                    {
                        if (!FreeSpinUI.Instance.fiveStarsFillBar.IsFilled(reelNumber))
                        {
                            // Delay grows with the row and with how many free-spin symbols this
                            // reel has found so far. For example, the first one found, at row 1,
                            // waits 0.5 + 0.333 + 0.15, about 0.98 s.
                            float winBoxCreateDelay = 0.5f + (float)i / 3f + (float)(++numFree) * 0.15f;
                            WinBoxes.Instance.CreateFlyingStarEffect(reelNumber, i, FreeSpinUI.Instance.fiveStarsFillBar.filledStars[reelNumber].flyToPoint, string.Empty, FreeSpinUI.Instance.fiveStarsFillBar.gameObject, winBoxCreateDelay, false, GoEaseType.ElasticInOut);

                            // On five-star machines a free-spin symbol becomes wild whether or not
                            // the star still has to fly.
                            ReelsManager.Instance.SwapSymbol(reelNumber, i, SlotMachine.SYMBOL_WILD, true);
                        }
                        else
                        {
                            ReelsManager.Instance.SwapSymbol(reelNumber, i, SlotMachine.SYMBOL_WILD, true);
                        }
                    }
                    else if (slotsEngine.machine.type == SlotMachine.MachineType.Stacked)
                    {
                        if (slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN)
                        {
                            if (slotsEngine.machine.freespinsGained > 0)
                            {
                                float winBoxCreateDelay = 0.5f + (float)i / 3f + (float)(++numFree) * 0.15f;
                                WinBoxes.Instance.CreateFlyingStarEffect(reelNumber, i, FreeSpinUI.Instance.freeSpinStatusBar.spinsRemainingLabel.transform, "+" + slotsEngine.machine.freespinsGained.ToString(), null, winBoxCreateDelay, true, GoEaseType.QuadInOut);
                            }
                        }
                    }
                    else if (slotsEngine.machine.type == SlotMachine.MachineType.ReelsOne || ReelsManager.Instance.isTumbler)
                    {
                        if (slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN)
                        {
                            // This branch has no row term: the first free-spin symbol waits 0.65 s
                            // and the second 0.8 s.
                            float winBoxCreateDelay = 0.5f + (float)(++numFree) * 0.15f;
                            WinBoxes.Instance.CreateFlyingStarEffect(reelNumber, i, FreeSpinUI.Instance.bonusStarsBar.GetNextBonusStar(), string.Empty, FreeSpinUI.Instance.bonusStarsBar.gameObject, winBoxCreateDelay, true, GoEaseType.QuadInOut);
                        }
                    }
                }
            }
        }
        if (slotsEngine.power_up_charge_hit)
        {
            for (var i = 0; i < slotsEngine.machine.numberOfRows; i++)
            {
                if (slotsEngine.machine.GetSymbol(reelNumber, i) == SlotMachine.SYMBOL_POWER)
                {
                    WinBoxes.Instance.AddWinBoxLightning(reelNumber, i);
                    GameObject target = GameObject.FindGameObjectWithTag("PowerUpParticleDestination");
                    if (target != null)
                    {
                        WinBoxes.Instance.CreateFlyingPowerUpEffect(reelNumber, i, target.transform, null);
                    }
                    else
                    {
                        Debug.LogError("Did not find object with tag PowerUpParticleDestination to fly to");
                    }
                }
            }
        }

        if (slotsEngine.biblesAwarded > 0)
        {
            for (var i = 0; i < slotsEngine.machine.numberOfRows; i++)
            {
                if (slotsEngine.machine.GetSymbol(reelNumber, i) == SlotMachine.SYMBOL_BIBLE)
                {
                    WinBoxes.Instance.AddWinBoxLightning(reelNumber, i);
                    GameObject target = GameObject.FindGameObjectWithTag("PowerUpParticleDestination");
                    if (target != null)
                    {
                        WinBoxes.Instance.CreateFlyingBibleEffect(reelNumber, i, target.transform, null);
                    }
                    else
                    {
                        Debug.LogError("Did not find object with tag PowerUpParticleDestination to fly to");
                    }
                }
            }
        }

        // Every XP symbol in view gets a win box, whatever other bonus flags are set.
        for (var i = 0; i < slotsEngine.machine.numberOfRows; i++)
        {
            if (slotsEngine.machine.GetSymbol(reelNumber, i) == SlotMachine.SYMBOL_XP)
            {
                WinBoxes.Instance.AddWinBox(reelNumber, i, 0, true);
                GameObject target = GameObject.FindGameObjectWithTag("RubyExpBar");
                Debug.LogError("Did not find object with tag PowerUpParticleDestination to fly to");
            }
        }

        if (slotsEngine.machine.type == SlotMachine.MachineType.Casino)
        {
            CasinoSlotMachine casinoMachine = slotsEngine.machine as CasinoSlotMachine;

            if (casinoMachine.winningStreak > 1)
            {
                // The streak covers the last reels. For example, 5 reels and a streak of 2 give
                // reel 3. Only the reel whose number matches turns all its visible rows wild.
                int firstReelToSwapID = slotsEngine.machine.numberOfReels - casinoMachine.winningStreak;

                if (firstReelToSwapID == reelNumber)
                {
                    for (int i = 0; i < slotsEngine.machine.numberOfRows; i++)
                    {
                        ReelsManager.Instance.SwapSymbol(reelNumber, i, SlotMachine.SYMBOL_WILD, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Showing is immediate, but hiding waits one frame. A pending hide still sets alpha to 0 on
    /// the next frame even if a show arrives in between.
    /// </summary>
    public void ShowMotionBlur(bool state)
    {
        if (state)
        {
            motionBlurRoot.alpha = 1f;
        }
        else
        {
            StartCoroutine(SetMotionBlurNextFrame(state));
        }
    }

    private IEnumerator SetMotionBlurNextFrame(bool state)
    {
        yield return null;
        if (state)
        {
            motionBlurRoot.alpha = 1f;
        }
        else
        {
            motionBlurRoot.alpha = 0f;
        }
    }

    /// <summary>
    /// Only stores the flag. Despite the name it does not change spinDirection or rotationStep.
    /// </summary>
    public void SetSpinDirection(bool state)
    {
        alternateSpinDirection = state;
    }

    /// <summary>
    /// CancelInvoke drops every pending call, then SpinStopped is rescheduled extraTime from now
    /// rather than added to the time left.
    /// </summary>
    public void SpinLonger(float extraTime)
    {
        if (currentReelState == ReelState.spinning)
        {
            CancelInvoke();
            Invoke("SpinStopped", extraTime);
        }
    }

    public void ShowNearHitEffect()
    {
        if (starRacerEffect && (currentReelState == ReelState.spinning))
        {
            NGUITools.SetActive(starRacerEffect, true);
            starRacerEffect.SendMessage("StartEffectBonus");
        }
    }

    public bool isStagger()
    {
        return ReelsManager.Instance.spinStyle == ReelsManager.SpinStyle.Staggered;
    }

    /// <summary>
    /// Sizes the blur arrays and the angle between sprites, then builds one sprite per slot. For
    /// example, 12 slots put sprites 30 degrees apart. The background array exists only when a
    /// background tile prefab is set.
    /// </summary>
    public void CreateMotionBlurSymbols()
    {
        motionBlurSymbolSprites = new UISprite[reelDisplayConfig.motionBlurSymbolsCount];
        if (ReelsManager.Instance.backgroundTilePrefab != null)
        {
            motionBlurBGSprites = new UISprite[reelDisplayConfig.motionBlurSymbolsCount];
        }
        stopAngleIncrement = 360f / reelDisplayConfig.motionBlurSymbolsCount;

        for (int i = 0; i < reelDisplayConfig.motionBlurSymbolsCount; i++)
        {
            CreateMotionBlurSymbol(i, slotsEngine.machine.GetSymbol(reelNumber, i));
        }
    }

    /// <summary>
    /// Re-skins the existing ring from the current results without rebuilding it. The background
    /// colors change only when both a tile prefab and a color set exist.
    /// </summary>
    public void RefreshMotionBlurSymbols()
    {
        for (int i = 0; i < motionBlurSymbolSprites.Length; i++)
        {
            string symbol = slotsEngine.machine.GetSymbol(reelNumber, i);
            motionBlurSymbolSprites[i].spriteName = symbol + blurSuffix;

            if (ReelsManager.Instance.backgroundTilePrefab && symbolColorSet)
            {
                motionBlurBGSprites[i].color = symbolColorSet.GetColor(symbol);
            }
        }
    }

    public void DestroyMotionBlurSymbols()
    {
        if (motionBlurSymbolSprites != null)
        {
            foreach (UISprite sprite in motionBlurSymbolSprites)
            {
                NGUITools.Destroy(sprite);
            }
        }

        if (motionBlurBGSprites != null)
        {
            foreach (UISprite bg in motionBlurBGSprites)
            {
                NGUITools.Destroy(bg);
            }
        }
    }

    /// <summary>
    /// Puts one blur sprite on the ring at slot stopNumber. The slot is rotated by -(increment ×
    /// index) around X, then pushed out by motionBlurRadius along its own Z, so the sprites form a
    /// cylinder. For example, slot 3 of 12 sits at -90 degrees.
    /// </summary>
    public void CreateMotionBlurSymbol(int stopNumber, string newSymbol)
    {
        int i = stopNumber;

        if (motionBlurSymbolSprites[i])
        { //Destroy old symbol
            NGUITools.Destroy(motionBlurSymbolSprites[i]);
        }

        GameObject tempGameObject = NGUITools.AddChild(motionBlurRoot.gameObject, ReelsManager.Instance.motionBlurSymbolPrefab.gameObject);
        tempGameObject.transform.localRotation = Quaternion.Euler(-(stopAngleIncrement * i), 0, 0);
        tempGameObject.transform.Translate(0, 0f, -reelDisplayConfig.motionBlurRadius);

        tempGameObject.name = "s" + i;

        motionBlurSymbolSprites[i] = tempGameObject.GetComponent<UISprite>();

        if (motionBlurSymbolSprites[i] == false)
        {
            Debug.LogError("Error - could not get UI sprite on motion blur " + tempGameObject.name + ". Reel: " + this.gameObject.name);
        }
        else
        {
            // Reads reel 0's config. An empty suffix makes the ring use the plain symbol sprites.
            if (ReelsManager.Instance.reels[0].reelDisplayConfig.useMotionBlur == false)
            {
                blurSuffix = string.Empty;
            }

            motionBlurSymbolSprites[i].spriteName = newSymbol + blurSuffix;
            motionBlurSymbolSprites[i].MakePixelPerfect();
            // Depth follows the slot index, which orders overlapping sprites on the ring.
            motionBlurSymbolSprites[i].depth = stopNumber;

            if (reelDisplayConfig.useMotionBlur)
            {
                // Width is scaled by 0.77 × motionBlurScale and capped at motionBlurMaxWidth,
                // while height is stretched. For example, a pixel-perfect width of 200, scale 1
                // and a cap of 140 give min(154, 140) = 140.
                motionBlurSymbolSprites[i].transform.localScale = new Vector3(Mathf.Min(motionBlurSymbolSprites[i].transform.localScale.x * 0.77f * reelDisplayConfig.motionBlurScale, reelDisplayConfig.motionBlurMaxWidth),
                                                                              motionBlurSymbolSprites[i].transform.localScale.y * reelDisplayConfig.motionBlurStretch * reelDisplayConfig.motionBlurScale,
                                                                              motionBlurSymbolSprites[i].transform.localScale.z * 0.77f * reelDisplayConfig.motionBlurScale);
            }
        }

        if (ReelsManager.Instance.backgroundTilePrefab)
        {
            GameObject temp2GameObject = NGUITools.AddChild(motionBlurRoot.gameObject, ReelsManager.Instance.motionBlurSymbolPrefab.gameObject);
            temp2GameObject.transform.localRotation = Quaternion.Euler(-(stopAngleIncrement * i), 0f, 0f);
            temp2GameObject.transform.Translate(0, 0f, -reelDisplayConfig.motionBlurRadius);

            temp2GameObject.name = "sB" + i;

            motionBlurBGSprites[i] = temp2GameObject.GetComponent<UISprite>();

            if (motionBlurBGSprites[i] == false)
            {
                Debug.Log("Warning - cound not get UI sprite background on motion blur " + temp2GameObject.name + ". Reel " + this.gameObject.name);
            }
            else
            {
                motionBlurBGSprites[i].spriteName = "Background_Tile BLUR";
                motionBlurBGSprites[i].MakePixelPerfect();
                // Two depth units below the symbol in the same slot, so the tile draws behind it.
                motionBlurBGSprites[i].depth = stopNumber - 2;
                motionBlurBGSprites[i].transform.localScale = new Vector3(Mathf.Min(motionBlurBGSprites[i].transform.localScale.x * 0.77f * reelDisplayConfig.motionBlurScale, reelDisplayConfig.motionBlurMaxWidth), motionBlurBGSprites[i].transform.localScale.y * 0.77f * reelDisplayConfig.motionBlurScale, motionBlurBGSprites[i].transform.localScale.z * 0.77f * reelDisplayConfig.motionBlurScale);

                if (symbolColorSet)
                {
                    motionBlurBGSprites[i].color = symbolColorSet.GetColor(newSymbol);
                }
            }
        }
    }

    /// <summary>
    /// Applies to both strips, so the hidden buffer matches when it is swapped in.
    /// </summary>
    public void SetPeripherierySymbolsVisible(bool state = true)
    {
        foreach (Reel2DSymbolsStrip symbolStrip in reel2DSymbolStrips)
        {
            symbolStrip.SetPeripherierySymbolsVisible(state);
        }
    }

    /// <summary>
    /// Reads the back strip, offset by one for the hidden row above. Init uses it to place the
    /// tumble bursts.
    /// </summary>
    public Vector3 GetSymbolPosition(int row)
    {
        return reel2DSymbolStrips[currentBackBufferIndex].GetSymbolByIndex(row + 1).transform.position;
    }

    /// <summary>
    /// Unlike GetSymbolPosition, this reads the front strip, the one visible after a stop or
    /// tumble.
    /// </summary>
    public ReelSymbol GetSymbolObject(int row)
    {
        return GetSymbolStrip().GetSymbolByIndex(row + 1);
    }

    /// <summary>
    /// Maps positive spinDirection to index 0 and anything else to index 1 of the cached tween
    /// arrays.
    /// </summary>
    private int GetCachedGoKitIndexForSpinDirection()
    {
        return spinDirection > 0 ? 0 : 1;
    }
    #endregion

   /// <summary>
   /// Makes the symbol at this row clickable in both strips. A click sends the named message to the
   /// GameControlUI instance.
   /// </summary>
   public void createAtlantisBonusButton(int row) {
    Debug.Log("CREATE SCATTER BUTTON AT: " + row);
    foreach (Reel2DSymbolsStrip reelSymbolStrip in this.reel2DSymbolStrips) {
                // hacky... but it works
                int layer = reelSymbolStrip.gameObject.layer;
                // Copies the strip's layer onto its panel, the symbol and the hitbox, so the whole
                // chain shares one layer.
                reelSymbolStrip.FGPanel.gameObject.layer = layer; // make sure the UI panel is also in the correct layer
                reelSymbolStrip.getSymbols()[row+1].gameObject.layer = layer;
                reelSymbolStrip.getSymbols()[row+1].hitboxSprite.gameObject.layer = layer;
                reelSymbolStrip.getSymbols()[row+1].activateHitbox(true);
                reelSymbolStrip.getSymbols()[row+1].setupHitBoxButtonMessage(MonoSingleton<GameControlUI>.Instance.gameObject, "ShowAtlantisAdventureMode");
    }
    }

    /// <summary>
    /// Turns off the hitbox of every symbol in both strips, including the two outside the window.
    /// </summary>
    public void disableHitboxes()
    {
        foreach (Reel2DSymbolsStrip reelSymbolStrip in this.reel2DSymbolStrips) {
            foreach (ReelSymbol symbol in reelSymbolStrip.getSymbols()) {
                    symbol.activateHitbox(false);
            }
        }
}

    /// <summary>
    /// Debug overlay, drawn only when debugReelDisplay is on. It shows the state, a bar whose
    /// length grows from idle to stopping, the rotation step and the back-buffer index in a box at
    /// the reel's screen position.
    /// </summary>
    void OnGUI()
    {
        GUI.skin = ReelsManager.Instance.debugUI;

        if (ReelsManager.Instance.debugReelDisplay)
        {
            var boxSize = new Vector2(100, 140);

            Vector3 realPos = ReelsManager.Instance.reelsCamera.WorldToScreenPoint(transform.position);
            string indicator = "";

            switch (currentReelState)
            {
                case ReelState.idle:
                    GUI.color = new Color(0.85f, 0.85f, 1f);
                    indicator = "██\n";
                    break;

                case ReelState.spinning:
                    GUI.color = new Color(0.15f, 1f, 0.15f);
                    indicator = "████\n";
                    break;

                case ReelState.stopping:
                    GUI.color = new Color(1f, 0.15f, 0.15f);
                    indicator = "████████\n";
                    break;
            }

            GUI.Box(new Rect(realPos.x - boxSize.x / 2, realPos.y - boxSize.y / 3, boxSize.x, boxSize.y),
                "-" + currentReelState + "-\n"
                + indicator
                + "\n:" + rotationStep + ":\nreelStrip\nbuffIndex : " + currentBackBufferIndex);
        }
    }
}
