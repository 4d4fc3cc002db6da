/*
 * Plays a set of GeneralCoinStacks as one coin-win animation. It turns a credit amount into a coin
 * count for each stack, starts the stacks falling and times a ground-hit sound and an end sound.
 * It cashes the stacks out after a delay or when an "OnSpinStart" notification arrives. The first
 * coin to arrive from any stack posts "UpdatePlayerStats" once per cash-out cycle. In default mode
 * the stacks keep their own numberOfCoins and nothing schedules a cash-out.
 */
using UnityEngine;
using System.Collections;

[RequireComponent ( typeof ( AudioSource ) )]
public class GeneralCoinStackManager : MonoBehaviour {
	public AudioClip coinEndSound;
	float coinStackGroundHitDelay;
	float coinStackLastCoinDelay;
	public GeneralCoinStack[] coinStacks;
	public int minAmt = 25;
	public int maxAmt = 48;
	public float defaultCoins;
	bool keepDefaultCoins = false;
	public float stackVariance = 5;
	public float particleStrength = 10;
	public ParticleSystem sparkles;
	public GameObject coinGlow;
	public GameObject buttonGlow;
	public UIPanel parentPanel;
	public bool disableParentPanelWhenFinished;
	public GameObject SendCoinReachedEventTo;
	bool firstStackReachedDestination;
	bool initializedCoinPool;

	void Awake () {
		NotificationCenter.DefaultCenter.AddObserver (this, "OnSpinStart");

		if (!initializedCoinPool) {
			InitializeCoinPool ();
		}

	}

	bool isQuitting;
	/// <summary>
	/// The flag is set inside the loop, so with no stacks it stays false and the pool build is
	/// tried again on every play call.
	/// </summary>
	void InitializeCoinPool () {
		for (int i = 0; i < coinStacks.Length; i++) {
			coinStacks [i].CreatePool ();
			initializedCoinPool = true;
		}
	}

	void Start () {
		if (sparkles) {
			sparkles.Stop ();
		}
		// Allow for a default # of stacks to be the entire StackManager default
		if (defaultCoins > 0) {
			PlayDefaultStackAnimation ();
		}
	}

	public void PlayDefaultStackAnimation () {
		if (!initializedCoinPool) {
			InitializeCoinPool ();
		}
		CancelInvoke ();
		keepDefaultCoins = true;
		BuildStacks ( ( decimal ) defaultCoins, 1.7f );
	}

	public void PlayStackAnimation ( decimal amt ) {
		if (!initializedCoinPool) {
			InitializeCoinPool ();
		}
		BuildStacks ( amt, 1f );
		// The automatic cash-out fires after 1.4 s unless CancelAutoCashOut stops it.
		Invoke ( "CashOutStacks",1.4f );
	}

	public void CancelAutoCashOut () {
		StartCoroutine(CancelAutoCashOutDelayed ());		
	}

	/// <summary>
	/// After waiting one frame, CancelInvoke() with no name cancels every pending Invoke on this
	/// component, including the sound and panel timers, not only CashOutStacks.
	/// </summary>
	IEnumerator CancelAutoCashOutDelayed ()
	{
		yield return null;
		CancelInvoke ( );
	}

	void BuildStacks ( decimal creditsAmount,  float glowStrength ) {
		if (sparkles) {
			sparkles.Clear ();
			sparkles.Play ();
		} 
		CancelInvoke ( );

		float toConvert = ( float ) creditsAmount;
		float c = .04f;
		toConvert *= c;
		// The amount is scaled twice by 0.04, with minAmt as a floor in between. 1000 credits
		// gives 40, which becomes 1.6. 100 credits gives 4, raised to 25, which becomes 1.0.
		toConvert = Mathf.Max(toConvert, minAmt)*c;
		coinStackGroundHitDelay = 320; //wayyy over 300, missing coins along the way wont effect coinStackGroundHitDelay
		coinStackLastCoinDelay = 0;
		for ( int i = 0; i < coinStacks.Length; i++ ) {
			if ( !keepDefaultCoins ) {
				// Earlier stacks get more coins. With 3 stacks and 1.6 from above, mu is 1, 2/3
				// and 1/3, so stackVariance 5 gives 8, 5 and 2 coins.
				float mu = ( coinStacks.Length - i ) / ( 0f + coinStacks.Length );
				int coinCount = ( int ) Mathf.Clamp ( toConvert * ( mu * stackVariance ), 0f, 2000000000f );
				
				//don't want these coins
				if ( coinCount > maxAmt ) {
					// Counts above maxAmt become maxAmt minus a random 1 to 5, since the int Range
					// excludes 6; with 48 that is 43 to 47.
					coinCount = Mathf.Clamp(coinCount, 1, ( maxAmt - UnityEngine.Random.Range(1, 6) ) );
				}
				coinStacks [ i ].numberOfCoins = coinCount;
			}

			// The ground-hit delay ends up as the smallest cashOutDelay + fallTime over all
			// stacks.
			if (coinStackGroundHitDelay > coinStacks [ i ].cashOutDelay + coinStacks[i].fallTime) {
				coinStackGroundHitDelay = coinStacks[i].cashOutDelay + coinStacks[i].fallTime;
			}
			if (coinStackLastCoinDelay < coinStacks [ i ].cashOutDelay + coinStacks [ i ].fallTime) {
				// The stored value adds 0.02 s per coin and subtracts 0.2 s, so delay 0, fall 1
				// and 20 coins gives 1.2 s.
				coinStackLastCoinDelay = coinStacks [ i ].cashOutDelay + coinStacks [ i ].fallTime + 0.02f * coinStacks[ i ].numberOfCoins - 0.2f;
			}
			coinStacks [ i ].Init ( );
		}
		SetCoinGlow (glowStrength);
		if (buttonGlow) {
			buttonGlow.SendMessage("GlowOn",SendMessageOptions.DontRequireReceiver);
		}
		// Both sound timers are restarted on each build, so a rebuild during an animation doesn't
		// play a stale end sound.
		if (audio) {
			CancelInvoke ( "PlayGroundHitSound" );
			CancelInvoke ( "StopSound" );
			audio.Stop ( );
			Invoke ( "PlayGroundHitSound", coinStackGroundHitDelay );
			Invoke ( "StopSound", coinStackLastCoinDelay );
		}
	}

	public void BuildStacks1 () {
		// Each preset passes a tenth of its figure as credits, so this one builds from 400.
		BuildStacks ( 4000 * .1m, 0.5f);
	}

	public void BuildStacks2 () {
		BuildStacks ( 7000 * .1m, 1 );
	}

	public void BuildStacks3 () {
		BuildStacks ( 10000 * .1m, 1.5f );
	}

	public void BuildStacks4 () {
		BuildStacks ( 15000 * .1m, 1.7f );
	}

	public void BuildStacks5 () {
		BuildStacks ( 22000 * .1m, 1.9f );
	}

	public void BuildStacks6 () {
		BuildStacks ( 35000 * .1m, 2.4f );
	}

	/// <summary>
	/// The method is called by name, so num must be 1 to 6 to match a preset.
	/// </summary>
	public void BuildStacksPreset ( int num ) {
		Invoke ( "BuildStacks" + num, 0f );
	}

	public void CashOutStacks () {
		if (sparkles) {
			sparkles.Stop ();
		}
		float time = 0;
		for ( int i = 0; i < coinStacks.Length; i++ ) {
			// The panel delay is based on flyTime + 0.25; with flyTime 0.8 the panel is disabled
			// 2.05 s after cash-out.
			if (coinStacks [ i ].flyTime > time) {
				time = coinStacks [ i ].flyTime + 0.25f;
			}
			coinStacks [ i ].CashOut ();
		}
		if ( disableParentPanelWhenFinished ) {
			Invoke ( "DisableParentPanel", time + 1f );
		}
		if ( coinGlow ) {
			SetCoinGlow ( 0.001f );
		}
		if (sparkles) {
			sparkles.Stop ();
		}
		// Resetting this lets the next cash-out post "UpdatePlayerStats" again.
		firstStackReachedDestination = false;
	}

	void OnSpinStart () {
		CashOutStacks ();
	}

	public void ClearStacks () {
		for ( int i = 0; i < coinStacks.Length; i++ ) {
			coinStacks [ i ].Clear ();
		}

		if ( coinGlow ) {
			SetCoinGlow ( 0.001f );
		}
		if ( sparkles ) {
			sparkles.Stop ();
			sparkles.Clear ();
		}
	}

	public void FirstCoinInAStackReachedDestination ()
	{
		if (!firstStackReachedDestination) {
			firstStackReachedDestination = true;
			NotificationCenter.DefaultCenter.PostNotification (this, "UpdatePlayerStats");
		}
	}

	/// <summary>
	/// Reads coinStacks[2] and coinStacks[0], so at least three stacks are needed. The glow grows
	/// from near zero to strength over 0.8 s after 0.45 s. It then slides down; with offsets of 400
	/// and strength 1 it goes from 432 to 47.
	/// </summary>
	void SetCoinGlow ( float strength ) {
		if (coinGlow) {
			coinGlow.transform.localScale = new Vector3(0.001f, 0.001f, 1);
			TweenScale.Begin(coinGlow, 0.8f, new Vector3(strength,strength,1)).delay = 0.45f;
			Vector3 glowPosition = coinGlow.transform.localPosition;
			glowPosition.y = coinStacks[2].fallStartOffset.y + 32;
			coinGlow.transform.localPosition = glowPosition;
			TweenPosition.Begin ( coinGlow, coinStacks[2].fallTime + 0.3f, new Vector3 ( 0,coinGlow.transform.localPosition.y - coinStacks[0].fallStartOffset.y + (strength*15), 0 ) ).method = UITweener.Method.EaseIn;			
		}
		if (!keepDefaultCoins && sparkles != null) {
			// Sparkle emission scales with strength, so 1.7 × 10 gives 17. It is left unchanged in
			// default mode.
			sparkles.emissionRate = strength * particleStrength;
		}
	}

	void DisableParentPanel () {
		if ( parentPanel ) {
			NGUITools.SetActive ( parentPanel.gameObject, false );
		} else {
			// Without a parentPanel, this object's parent is hidden instead.
			NGUITools.SetActive ( transform.parent.gameObject, false );
		}
	}

	void PlayGroundHitSound () {
		// Guarded so that no sound starts after OnApplicationQuit.
		if (isQuitting)
			return;
		audio.Play ( );
	}

	void StopSound () {
		if ( audio.isPlaying ) {
			audio.Stop ( );
		}
		if (!isQuitting) {
			AudioSource.PlayClipAtPoint ( coinEndSound, transform.position );
		}
	}

	public void ChangeCashOutTarget ( Transform target , bool delayOneFrame = false) {
		if (!delayOneFrame) {
			foreach (GeneralCoinStack tempStack in coinStacks) {
				tempStack.ChangeCashOutTarget (target);
			}
		} else {
			// The one-frame delay lets the new target finish its own setup before the stacks aim
			// at it.
			StartCoroutine(ChangeCashOutTargetDelayed(target));
		}
	}

	IEnumerator ChangeCashOutTargetDelayed (Transform target)
	{
		yield return null;
		foreach (GeneralCoinStack tempStack in coinStacks) {
			tempStack.ChangeCashOutTarget (target);
		}

	}

	public void ResetToDefaultPosition ()
	{
		foreach (GeneralCoinStack tempStack in coinStacks) {
			tempStack.ResetToDefaultPosition ();
		}
	}

	void OnApplicationQuit ()
	{
		isQuitting = true;
		CancelInvoke ();
	}

};
