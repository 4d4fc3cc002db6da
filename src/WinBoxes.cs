/*
 * Keeps one highlight box for each reel and row. CreateWinBoxes builds them at each symbol's
 * position and hides them, and every method that indexes reelWinBoxes needs that call first. A
 * highlight request runs a coroutine that staggers by reel, tints the box and links it to its
 * payline, raises its top symbol and darkens the reels. The shared darkened flag stops the darken
 * tween from replaying until Undarken or HideAll clears it. The flying effects spawn prefabs at a
 * box's fly-from point, send them along a mid-point or jittered lightning path, and schedule
 * UpdateFreeSpinsText, which shows the text stored by the latest star or generic effect call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class WinBoxes : MonoSingleton<WinBoxes> 
{

	#region public
	[Tooltip("The actual 'box highlight' effect prefab. One is instantiated on each symbol on start and displayed when it is a winning symbol")]
	[SerializeField] WinBoxHighlighter winBoxPrefab = null;
	[Tooltip("The parent transform where all WinBoxes are created under, should be an NGUI panel or be under an NGUI panel")]
	public Transform winBoxesRoot = null;
	[Tooltip("The 'top symbol' prefab, this is the top-most symbol drawn over the winbox when it;s highlighted, it is the animated 'pop out' symbol effect you see on a win and when showing winning lines")]
	public ReelSymbol topSymbolPrefab = null;
	[Tooltip("The 'top symbol' prefab, this is the top-most symbol drawn over the winbox when it;s highlighted, it is the animated 'pop out' symbol effect you see on a win and when showing winning lines")]
	public Transform topSymbolRoot = null;
	[Tooltip("The symbol win highlight speed, from left to right. The larger the number the slower the effect will be.")]
	[SerializeField] float highlightDelay = 0.05f;
	[Tooltip("Scale of winboxes")]
	[SerializeField] Vector3 winBoxScale = new Vector3(182f, 182f, 182f);
	[Tooltip("The darken effect for reels, makes the all the unhighlighted symbols get darker (a dark plane in front of the symbols, behind the highlighters and top symbols)")]
	[SerializeField] public UITweener darkenBG = null;

	//private	
	private WinBoxHighlighter[,] reelWinBoxes;
	/// <summary>
	/// Tracks whether darkenBG was last played forward, so repeated darken or undarken requests
	/// don't restart the tween.
	/// </summary>
	private bool darkened = false;
	
	
	[SerializeField] GameObject flyingStarPrefab = null;
	[SerializeField] Transform flyingStarParent = null;
	[SerializeField] [Tooltip("The middle point which flying effects will swoop through, on their way to the destination, usually placed in the middle of the screen")]
	Transform flyingStarMidPoint = null;
	/// <summary>
	/// Falls back to the FreeSpinUI singleton's flying star parent when none is assigned, and
	/// caches it in the field so the lookup happens only once.
	/// </summary>
	GameObject FlyingStarParentObject
	{
		get 
		{
			if(flyingStarParent == null && MonoSingleton<FreeSpinUI>.Instance != null)
			{
				flyingStarParent = MonoSingleton<FreeSpinUI>.Instance.flyingStarParent.transform;
			}
			return flyingStarParent.gameObject;
		}

	}
	/// <summary>
	/// Same lazy fallback as the parent above, caching the FreeSpinUI mid point in the field.
	/// </summary>
	Transform FlyingStarMidPoint
	{
		get
		{
			if(flyingStarMidPoint == null && MonoSingleton<FreeSpinUI>.Instance != null)
			{
				flyingStarMidPoint = MonoSingleton<FreeSpinUI>.Instance.flyingStarParent.flyingStarMidPoint.transform;
			}
			return flyingStarMidPoint;
		}
	}
	/// <summary>
	/// Flight time range in seconds for each power-up particle; equal x and y give a fixed time,
	/// otherwise each particle draws its own time, so they arrive staggered.
	/// </summary>
	[SerializeField] Vector2 flyTime = new Vector2(0.03f, 0.16f);
	[SerializeField] GameObject flyingPowerUpPrefab = null;

	//add a window box for powerups if it is defined
	GameObject powerUpWinBox = null;
	/// <summary>
	/// This flag and flyDelay and easeType below are copied onto each power-up and bible particle's
	/// FlyToTarget; the star and generic effects take their timing and ease from parameters
	/// instead.
	/// </summary>
	[SerializeField] bool ignoreTimeScale = false;

	[SerializeField] float flyDelay = 0;
	[SerializeField] GoEaseType easeType = GoEaseType.Linear;


	//Powerup effect settings
	[SerializeField] int powerUpEffectCount = 3;
	/// <summary>
	/// Bounds for the number of jitter points inside each lightning path, passed to
	/// CreateLightningPath.
	/// </summary>
	[SerializeField] int lightningPointsMin = 4;
	[SerializeField] int lightningPointsMax = 9;

	/// <summary>
	/// Message text from the latest star or generic effect; UpdateFreeSpinsText shows it only when
	/// it isn't empty, and it stays set until the next such call replaces it.
	/// </summary>
	[SerializeField] string specialShowAmmount = String.Empty;

	public bool hideBackgroundSymbolWhenHighlighting = false;


	#endregion

	#region MonoBehaviour

	public void Awake()
	{
		// An optional tagged box that frames a power-up cell; it starts hidden and
		// AddWinBoxLightning moves and shows it. When no object has the tag, the reference stays
		// null and that step is skipped.
		powerUpWinBox = GameObject.FindGameObjectWithTag("PowerUpWinBox");
		if(powerUpWinBox)
		{
			NGUITools.SetActive(powerUpWinBox.gameObject, false);
		}
	}

	public void Start () 
	{
	}
	#endregion
	#region public interface
	/// <summary>
	/// Indices must fall inside the grid built by CreateWinBoxes.
	/// </summary>
	public WinBoxHighlighter GetWinBoxHighlighter(int reel, int num)
	{
		return reelWinBoxes[reel,num];
	}

	/// <summary>
	/// Returns at once; the highlight happens in a coroutine on this component, so it stops if this
	/// object is deactivated before it finishes.
	/// </summary>
	public void AddWinBox(int reel, int pos, int lineNumber, bool playFullEffect)
	{
		StartCoroutine(AddWinBoxDelayed(reel,  pos,  lineNumber, playFullEffect));
	}

	IEnumerator AddWinBoxDelayed(int reel, int pos, int lineNumber, bool playFullEffect)
	{
		// The symbol is read before the wait, so the highlight uses the symbol present when the
		// request was made.
		string symbol = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.GetSymbol(reel, pos);

		// Only payline wins (lineNumber above zero) are staggered: with the default 0.05, reel 3
		// waits 0.15 s, so the boxes light from left to right.
		if (lineNumber > 0 && highlightDelay > 0)
			yield return new WaitForSeconds(reel * highlightDelay);

		if (MonoSingleton<LinesManager>.Instance != null)
		{
			// The box is tinted with the payline's color whenever a LinesManager exists, except on
			// the BlazingSevens machine type, where no tint tween starts.
			Color c = LinesManager.Instance.GetLineColor(lineNumber);
			if (LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.BlazingSevens)
				TweenColor.Begin(reelWinBoxes[reel,pos].gameObject, 0.05f, c);
		}
		// Any non-zero line number, negatives included, links the box to that line; zero means no
		// line link.
		if (lineNumber != 0)
		{
			reelWinBoxes[reel,pos].ConnectLineToWinBox(lineNumber);
		}
		
		
		
		
		// For the minigame symbol, the stairway start effect is moved onto the symbol and its
		// local z is forced to a fixed depth before it plays.
		if (symbol == SlotMachine.SYMBOL_MINIGAME)
		{
			if (MonoSingleton<GameControlUI>.Instance.stairwayStartPos)
			{
				MonoSingleton<GameControlUI>.Instance.stairwayStartPos.gameObject.transform.position = MonoSingleton<ReelsManager>.Instance.GetSymbolPosition(reel,pos,2);
				MonoSingleton<GameControlUI>.Instance.stairwayStartPos.gameObject.transform.localPosition = new Vector3(MonoSingleton<GameControlUI>.Instance.stairwayStartPos.gameObject.transform.localPosition.x,MonoSingleton<GameControlUI>.Instance.stairwayStartPos.gameObject.transform.localPosition.y,-193);
				MonoSingleton<GameControlUI>.Instance.stairwayStartPos.Play();
			}
		}
		
		reelWinBoxes[reel,pos].ActivateTopSymbol(symbol, true, reel, pos, playFullEffect);
		
		DarkenReels();
	}
	
	/// <summary>
	/// Unlike AddWinBox, this runs at once with no line tint or stagger and never plays the full
	/// effect.
	/// </summary>
	public void AddWinBoxLightning(int reel, int pos)
	{
		string symbol = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.GetSymbol(reel, pos);
		
		if(powerUpWinBox)
		{
			powerUpWinBox.transform.position = reelWinBoxes[reel,pos].transform.position;
			NGUITools.SetActive(powerUpWinBox.gameObject, true);
			
		}
		
		reelWinBoxes[reel,pos].ActivateTopSymbol(symbol, true, reel, pos, false);
		DarkenReels();
	}
	//LOCKING//
	public void LockSymbol(int reel, int row, bool lockSymbol)
	{
		// A request that doesn't change the lock state returns early, so a repeated lock doesn't
		// raise the top symbol again. Unlocking only clears the flag and leaves the top symbol as
		// it is; HideAll then disables it.
		if (reelWinBoxes[reel,row].locked == lockSymbol)
			return;
		
		reelWinBoxes[reel,row].locked = lockSymbol;
		if (reelWinBoxes[reel,row].locked)
		{
			
			string symbol = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.GetSymbol(reel, row);
			reelWinBoxes[reel,row].ActivateTopSymbol(symbol, true, reel, row, false);
		}
	}
	
	
	/// <summary>
	/// Plays darkenBG forward only on the first call since the last Undarken.
	/// </summary>
	public void DarkenReels()
	{
		if (!darkened)
		{
			darkened = true;
			darkenBG.Play(false);
		}
	}
	/// <summary>
	/// Any pending Undarken is cancelled first, so a new call restarts the timer: 2 s, then another
	/// 2 s call one second later, keeps the reels dark until 3 s after the first call.
	/// </summary>
	public void DarkenReelsTimed(float time)
	{
		CancelInvoke("Undarken");
		if (!darkened)
		{
			darkened = true;
			darkenBG.Play(false);
		}
		Invoke("Undarken",time);
	}
	/// <summary>
	/// Plays darkenBG in reverse; skipping when not darkened keeps the tween from reversing twice.
	/// </summary>
	public void Undarken()
	{
		if (darkened)
		{
			darkened = false;
			darkenBG.Play(true);
		}
	}

	public void ActivateTopSymbolPreview (int reel, int pos, string item) {
		reelWinBoxes [reel, pos].ActivateTopSymbol (item, true, reel, pos, false);

	}
	
	/// <summary>
	/// Locked boxes keep their top symbol, but every box is hidden, and the darkening is removed
	/// afterwards.
	/// </summary>
	public void HideAll () {
		if (reelWinBoxes == null) {
			Debug.LogError ("reelWinBoxes is null");
		}
		for (int i = 0; i < reelWinBoxes.GetLength (0); i++) {
			for (int j = 0; j < reelWinBoxes.GetLength (1); j++) {
				if (!reelWinBoxes [i, j].locked)
					reelWinBoxes [i, j].DisableTopSymbol ();
				reelWinBoxes [i, j].Hide ();
			}
		}
		Undarken ();

	}
	
	/// <summary>
	/// Each missing reference is only logged with this object as context; the build carries on
	/// afterwards.
	/// </summary>
	public void CreateWinBoxes()
	{
		if (winBoxPrefab == null)
		{
			Debug.LogError("no winbox prefab set in WinBoxes manager", gameObject);
		}
		if (winBoxesRoot == null)
		{
			Debug.LogError("winBoxesRoot not set. Hint: this should be set to the GameObject named 'WinBoxes' or 'Highlighters' under Panel_Highlighters", gameObject);
		}
		if (topSymbolPrefab == null)
		{
			Debug.LogError("no topSymbolPrefab set in WinBoxes manager", gameObject);
		}
		if (topSymbolRoot == null)
		{
			Debug.LogError("topSymbolRoot not set, this should be set to the GameObject named TopSymbols under Panel_Highlighters", gameObject);
		}

		//--- dynamic size winboxes to aspect ratio (aka adjust for V2 symbols) ---
		float dynWinBoxSize = winBoxScale.y;
		// The height becomes aspect ratio times the current y plus 8: with the default 182 and a
		// ratio of 1.5, y becomes 281. Each call starts from the current winBoxScale.y, which an
		// earlier call has already replaced.
		dynWinBoxSize = MonoSingleton<ReelsManager>.Instance.reelDisplayConfig.symbolAspectRatio * dynWinBoxSize + 8;
		winBoxScale = new Vector3 (winBoxScale.x, dynWinBoxSize, winBoxScale.z);

		// The grid is sized from the engine's current reel and row counts, replacing any earlier
		// array.
		reelWinBoxes = new WinBoxHighlighter[MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels, MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfRows];
		
		for (int reel = 0; reel < MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels; reel ++)
		{
			for (int row = 0; row < MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfRows; row ++)
			{
				//create winbox
				GameObject winbox = NGUITools.AddChild(winBoxesRoot.gameObject, winBoxPrefab.gameObject);
				//place symbol
				reelWinBoxes[reel,row] = winbox.GetComponent<WinBoxHighlighter>();

				float spacing = MonoSingleton<ReelsManager>.Instance.reelDisplayConfig.symbolSpacing;
				Vector3 pos = MonoSingleton<ReelsManager>.Instance.GetSymbolPosition(reel, row, 2);
				// World x and y come from the symbol position, but z is taken from the root, so
				// every box sits at the root's depth.
				winbox.transform.position = new Vector3(pos.x,pos.y,winbox.transform.parent.position.z);
				winbox.transform.localScale = winBoxScale;

				reelWinBoxes[reel,row].CreateTopSymbol(reel, row);
			}
		}
		// The boxes start hidden, and HideAll also clears any darkening.
		HideAll();
	}


	#endregion


	#region FlyingEffect



	/// <summary>
	/// Here flyTime and easeType are the parameters, not the fields of the same names; flyTime sets
	/// the flight time and delays UpdateFreeSpinsText by the same amount.
	/// </summary>
	public void CreateFlyingStarEffect(int reel, int pos, Transform flyToPos, string showAmmount = "", GameObject sendReachedEventTo = null, float flyTime = 0.5f, bool useMidPoint = true, GoEaseType easeType = GoEaseType.QuadInOut)
	{
		GameObject go = NGUITools.AddChild(FlyingStarParentObject, flyingStarPrefab, true);
		// Flights start from the box's flyFromPos when it is set, otherwise from the box itself;
		// every flying effect uses this rule.
		Transform spawnPos = (reelWinBoxes [reel, pos].flyFromPos == null)? reelWinBoxes [reel, pos].gameObject.transform : reelWinBoxes [reel, pos].flyFromPos;
		go.transform.position = spawnPos.position;
		Vector3[] path;
		// With the mid point the path is start, shared mid point, target; without it, a straight
		// two-point path.
		if (useMidPoint)
		{
			path = new Vector3[3];
			path[0] = spawnPos.position;
			path[1] = FlyingStarMidPoint.position;
			path[2] = new Vector3(flyToPos.position.x, flyToPos.position.y, flyToPos.position.z);
		}
		else
		{
			path = new Vector3[2];
			path[0] = spawnPos.position;
			path[1] = new Vector3(flyToPos.position.x, flyToPos.position.y, flyToPos.position.z);
		}
		FlyToTarget floater = go.GetComponent(typeof(FlyToTarget)) as FlyToTarget;
		floater.time = flyTime;
		floater.Fly(path, sendReachedEventTo);
		Invoke("UpdateFreeSpinsText", flyTime);
		// Stored after UpdateFreeSpinsText is scheduled but before it fires, so the pending update
		// shows this call's text unless a later call replaces it first.
		specialShowAmmount = showAmmount;
		SlotsSounds.Instance.PlaySound(SlotsSounds.Instance.rewards.getStar, "UI");

	}

	public void CreateFlyingPowerUpEffect(int reel, int pos, Transform flyTo, GameObject sendReachedEventTo = null)
	{
		// Spawns powerUpEffectCount particles from the same box, each with its own random
		// lightning path and time, and each schedules its own UpdateFreeSpinsText.
		for(int i = 0; i< powerUpEffectCount; ++i)
		{

			// With the default 0.03 to 0.16 range, each particle takes a random time between those
			// two values.
			float effecttime = (flyTime.x == flyTime.y)? flyTime.x: UnityEngine.Random.Range(flyTime.x, flyTime.y);
			GameObject go = NGUITools.AddChild(FlyingStarParentObject, flyingPowerUpPrefab, true);
			Transform spawnPos = (reelWinBoxes [reel, pos].flyFromPos == null)? reelWinBoxes [reel, pos].gameObject.transform : reelWinBoxes [reel, pos].flyFromPos;
			go.transform.position = spawnPos.position;
			Vector3[] path = CreateLightningPath(spawnPos.position, flyTo.position, lightningPointsMin, lightningPointsMax);
			
			FlyToTarget floater = go.GetComponent(typeof(FlyToTarget)) as FlyToTarget;
			floater.ignoreTimeScale = ignoreTimeScale;
			floater.flyDelay = flyDelay;
			floater.flyEaseType = easeType;
			floater.time = effecttime;
			floater.Fly(path, sendReachedEventTo);
			Invoke("UpdateFreeSpinsText", effecttime);
		}
	}
	/// <summary>
	/// Same as the power-up effect, except that every particle flies for a fixed 0.4 s.
	/// </summary>
	public void CreateFlyingBibleEffect(int reel, int pos, Transform flyTo, GameObject sendReachedEventTo = null) 
	{
		for(int i = 0; i< powerUpEffectCount; ++i)
		{		
			
			float effecttime = 0.4f;
			GameObject go = NGUITools.AddChild(FlyingStarParentObject, flyingPowerUpPrefab, true);
			Transform spawnPos = (reelWinBoxes [reel, pos].flyFromPos == null)? reelWinBoxes [reel, pos].gameObject.transform : reelWinBoxes [reel, pos].flyFromPos;
			go.transform.position = spawnPos.position;
			Vector3[] path = CreateLightningPath(spawnPos.position, flyTo.position, lightningPointsMin, lightningPointsMax);
			
			FlyToTarget floater = go.GetComponent(typeof(FlyToTarget)) as FlyToTarget;
			floater.ignoreTimeScale = ignoreTimeScale;
			floater.flyDelay = flyDelay;
			floater.flyEaseType = easeType;
			floater.time = effecttime;
			floater.Fly(path, sendReachedEventTo);
			Invoke("UpdateFreeSpinsText", effecttime);
		}
	}

	/// <summary>
	/// Unlike the star effect, the flight starts in WaitAndFly after a pop, and UpdateFreeSpinsText
	/// is scheduled there only during free spins; if the prefab has no FlyToTarget, nothing flies
	/// but the sound still plays.
	/// </summary>
	public void CreateFlyingGenericEffect(GameObject flyingPrefab, int reel, int pos, Transform flyToPos, string showAmmount = "", GameObject sendReachedEventTo = null, float flyTime = 0.5f, bool useMidPoint = true, GoEaseType easeType = GoEaseType.QuadInOut)
	{
		GameObject go = NGUITools.AddChild(FlyingStarParentObject, flyingPrefab.gameObject, true);
		Transform spawnPos = (reelWinBoxes [reel, pos].flyFromPos == null)? reelWinBoxes [reel, pos].gameObject.transform : reelWinBoxes [reel, pos].flyFromPos;
		go.transform.position = spawnPos.position;
		Vector3[] path;


		if (useMidPoint)
		{
			Debug.Log("Flying 3+ points");
			path = new Vector3[3];
			path[0] = spawnPos.position;
			path[1] = FlyingStarMidPoint.position;
			path[2] = new Vector3(flyToPos.position.x, flyToPos.position.y, flyToPos.position.z);
		}
		else
		{
			Debug.Log("Flying A to B");
			path = new Vector3[2];
			path[0] = spawnPos.position;
			path[1] = new Vector3(flyToPos.position.x, flyToPos.position.y, flyToPos.position.z);
		}

		specialShowAmmount = showAmmount;

		FlyToTarget floater = go.GetComponent(typeof(FlyToTarget)) as FlyToTarget;


		if(floater)
		{
			floater.time = flyTime;
			floater.flyEaseType = easeType;
			float popAndWaitDelay = 0.75f;
			this.StartCoroutine(WaitAndFly(floater, path, sendReachedEventTo,  popAndWaitDelay));
		}

		SlotsSounds.Instance.PlaySound(SlotsSounds.Instance.rewards.getStar, "UI");
	}

	IEnumerator WaitAndFly(FlyToTarget flyToTarget, Vector3[] path, GameObject sendReachedEventTo, float popAndWaitTime)
	{
		// The pop scales the flying object toward 1.5 times this manager's own local scale with a
		// punch ease, over the same time as the wait, so the flight starts as the pop ends.
		GoTweenConfig popConfig = new GoTweenConfig();
		popConfig.scale(this.transform.localScale * 1.5f);
		popConfig.setEaseType(GoEaseType.Punch);
		
		//Do the popup
		Go.to(flyToTarget.transform, popAndWaitTime, popConfig);
		
		//Wait
		yield return new WaitForSeconds(popAndWaitTime);

		//Fly
		flyToTarget.Fly(path, sendReachedEventTo);
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.spinType == SlotMachine.SpinType.FREESPIN)
		{
			// Scheduled for the flight time plus the FlyToTarget's start delay.
			Invoke("UpdateFreeSpinsText", flyToTarget.time +flyToTarget.flyDelay);
		}


		yield break;
	}
	/// <summary>
	/// Wraps path between start and end: a 3-point path gives 5 points (start, the three, then
	/// end), and an empty path gives just start and end.
	/// </summary>
	Vector3[] StartAndEndPath(Vector3 start, Vector3 end, Vector3[] path)
	{
		Vector3[] result = new Vector3[path.Length + 2];
		for (int i = 0; i < result.Length; i++)
		{
			if (i == 0)
			{
				result[0] = start;
			}
			else if (i == result.Length - 1)
			{
				result[result.Length-1] = end;
			}
			else
			{
				result[i] = path[i-1];
			}
		}
		return result;
	}
	/// <summary>
	/// Builds a path with a random count of interior points spaced evenly along the straight line,
	/// each pushed sideways by a random amount that is largest mid-path and shrinks toward the
	/// ends.
	/// </summary>
	Vector3[] CreateLightningPath(Vector3 start, Vector3 end, int minPoints, int maxPoints)
	{
		int intPoints = RandomSet.singleInRange(minPoints, maxPoints);
		Vector3[] lightningPath = new Vector3[intPoints+2];
		
		//Start
		
		lightningPath[0] = start;
		lightningPath[intPoints+1] = end;
		
		for (int j = 1; j <= intPoints; j++)
		{
			// With 4 interior points, j = 2 gives j_f = 2/5 = 0.4, a point 40% of the way along
			// the line.
			float j_f = ((float)j)/((float)(intPoints+1));
			Vector3 pathpoint = ((end-start) * j_f) + start;
			float maxmove = Vector3.Distance(start, end)*0.1f;	//10% of the whole length off the path, absolutely maxed in the middle
			float currentmovemax = maxmove * (1.0f - Mathf.Abs((j_f-0.5f)*2.0f));	//The max we will move, between 0 and the maximum, based on where we are in the path
			// For j_f = 0.4 the limit is 0.8 of maxmove, so on a 100-unit path the point moves up
			// to 8 units in x and 0.8 in y; z isn't jittered.
			lightningPath[j] = pathpoint + new Vector3(UnityEngine.Random.Range(-1.0f, 1.0f)*currentmovemax, UnityEngine.Random.Range(-0.1f, 0.1f)*currentmovemax, 0);
		}
		return lightningPath;
	}

	/// <summary>
	/// Invoked by name after each flight; refreshes the free-spin counter and shows the stored
	/// message text, if any.
	/// </summary>
	public void UpdateFreeSpinsText()
	{
		MonoSingleton<FreeSpinUI>.Instance.UpdateFreeSpinsText();
		if (specialShowAmmount != string.Empty)
		{
			MonoSingleton<FreeSpinUI>.Instance.additionalSpinsMessage.ShowMessage(specialShowAmmount);
		}
	}
	#endregion


}
