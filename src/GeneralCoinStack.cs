/*
 * Runs a pool of FlyingCoin children that drop in as a stack and later fly to a cash-out target. A
 * parent GeneralCoinStackManager sizes the pool through maxAmt, sets numberOfCoins and calls Init
 * and then CashOut. Coins report back through PlayEffect, which forwards to that manager. A
 * CashOut that arrives before Init has set ready is held in cashOutASAP and retried from Update.
 * The target is a hidden clone of the tagged "CoinDestinationParticle" object, or of the assigned
 * target, moved to this stack's depth.
 */
using System;
using UnityEngine;

public class GeneralCoinStack : MonoBehaviour
{
	public int numberOfCoins = 15;
	public int baseDepth = 16;	
	public float coinSpacing = 8;

	[NonSerialized]
	GoEaseType fallInTweenType;
	public float cashOutDelay;
	public float CashOutSpeed = 5;
	
	public float flyTime = 0.8f;
	public float fallTime = 1f;
	public float fallInterval = 0.05f;

	public FlyingCoin[] coins;
	public GameObject coinPrefab;
	
	public Vector3 fallStartOffset = new Vector3(0,400,0);
	public Transform cashOutTarget;
	public int randomX = 3;
	
	public ParticleSystem coinCollectedParticle;
	public bool chipColorChange;
	int coinStackIndex = 1;
	int chipColorIndex = 0;
	float fallIntervalTime;
	bool ready = false;
	bool cashOutASAP = false;
	bool firstCoinReachedDestination = false;

	/// <summary>
	/// If no prefab is assigned, the currency theme's stack prefab is fetched once and stored in
	/// coinPrefab, so later reads reuse it.
	/// </summary>
	private GameObject mCoinPrefab 
	{
		get
		{
			if (coinPrefab == null)
			{
				coinPrefab = App.StoreConfig.CurrencyTheme.GetCurrencyStackPrefab().gameObject;
			}
			return coinPrefab;
		}
	}

	GeneralCoinStackManager GCSM;

	GameObject myCashOutTarget; //Cashout target specific to this stack
	Transform originalCashOutTargetPosition; //Used for CoinSkins to reset CashOutTarget with ResetToDefaultPosition()

	private bool initialized;

	void Awake ()
	{
		if (!initialized) {
			CreatePool ();
		}
	}

	void Start ()
	{
		CheckCashOutTarget ();
	}

	void OnEnable ()
	{
		CheckCashOutTarget ();
	}

	/// <summary>
	/// Runs from both Start and OnEnable, but the clone is made only once, because after the first
	/// pass cashOutTarget points at the clone and myCashOutTarget is set.
	/// </summary>
	void CheckCashOutTarget ()
	{
		if (cashOutTarget == null) {
			GameObject coinDest = GameObject.FindGameObjectWithTag ("CoinDestinationParticle");
			if (coinDest) {
				cashOutTarget = coinDest.transform;

				myCashOutTarget = NGUITools.AddChild (cashOutTarget.parent.gameObject);

				myCashOutTarget.transform.localPosition = cashOutTarget.transform.localPosition;
				// The clone keeps the target's x and its own y, but takes this stack's z, so the
				// coins fly in this stack's depth.
				myCashOutTarget.transform.position = new Vector3 (cashOutTarget.transform.position.x, myCashOutTarget.transform.position.y, transform.position.z);

				myCashOutTarget.name = cashOutTarget.name + " clone";
				NGUITools.SetActive (myCashOutTarget, false);
				cashOutTarget = myCashOutTarget.transform;
				// This holds the clone's Transform itself, so ResetToDefaultPosition goes back to
				// the clone after ChangeCashOutTarget has swapped in another target.
				originalCashOutTargetPosition = myCashOutTarget.transform;
			}
		} else if (myCashOutTarget == null) {
			myCashOutTarget = NGUITools.AddChild (cashOutTarget.parent.gameObject);
			myCashOutTarget.transform.localPosition = cashOutTarget.transform.localPosition;
			myCashOutTarget.transform.position = new Vector3 (cashOutTarget.transform.position.x, myCashOutTarget.transform.position.y, transform.position.z);
			myCashOutTarget.name = cashOutTarget.name + " clone";
			NGUITools.SetActive (myCashOutTarget, false);
			cashOutTarget = myCashOutTarget.transform;
			originalCashOutTargetPosition = myCashOutTarget.transform;
		}
		// The target is scaled to 70% of the coin prefab's scale.
		cashOutTarget.localScale = mCoinPrefab.transform.localScale * .7f;
	}

	/// <summary>
	/// Existing child coins are adopted into the coins array, which must already hold at least
	/// childCount slots. Otherwise maxAmt coins are created from the prefab. GCSM is looked up only
	/// in the second branch.
	/// </summary>
	public void CreatePool ()
	{
		if (gameObject.transform.childCount > 0) {
			for (int i = 0; i < gameObject.transform.childCount; i++) {
				coins [i] = gameObject.transform.GetChild (i).GetComponent<FlyingCoin> ();
				coins [i].Init (this);
			}
		} else {
			GCSM = NGUITools.FindInParents<GeneralCoinStackManager> (gameObject);

			if (coinCollectedParticle == null && MonoSingleton<GameControlUI>.Instance) {
				coinCollectedParticle = MonoSingleton<GameControlUI>.Instance.scoreParticle;
			}

			coins = new FlyingCoin[GCSM.maxAmt];
			for (int i = 0; i < coins.Length; i++) {
				GameObject coinObj = NGUITools.AddChild (gameObject, mCoinPrefab);
				coins [i] = coinObj.GetComponent<FlyingCoin> ();
				coins [i].Init (this);
			}
			initialized = true;
		}
	}

	public void Init ()
	{
		cashOutASAP = false;
		if (!initialized) {
			CreatePool ();
		}
		// Precondition: numberOfCoins must not exceed coins.Length. The drop interval is split per
		// coin, so fallInterval 0.05 with 20 coins gives 0.0025 s.
		for (int i = 0; i < numberOfCoins; i++) {
			fallIntervalTime = fallInterval / numberOfCoins;
			NGUITools.SetActive (coins [i].gameObject, true);
			coins [i].transform.localScale = mCoinPrefab.transform.localScale;
			coins [i].SetupEnter (UITweener.Method.Linear, fallIntervalTime, chipColorChange, i);
		}
		// Pooled coins past numberOfCoins are hidden, so a smaller stack doesn't show coins left
		// from a larger one.
		for (int i = numberOfCoins; i < coins.Length; i++) {
			NGUITools.SetActive (coins [i].gameObject, false);
		}
		ready = true;
	}

	void Update ()
	{
		if (cashOutASAP && ready) { //Tried to cashout before it was 'ready' last frame
			cashOutASAP = false;
			CashOut ();
		}
	}

	/// <summary>
	/// ready is cleared after the exit starts, so a second CashOut is deferred until the next Init.
	/// </summary>
	public void CashOut ()
	{ //Stack needs to check if its 'ready'
		if (!ready) {
			cashOutASAP = true;
			return;
		}

		firstCoinReachedDestination = false;

		for (int i = 0; i < numberOfCoins; i++) {
			if (coins[i] == null) {
				Debug.LogError ("GeneralCoinStack has flying coins missing in the coin array. Repairing Coin Pool -- QX");
				// The pool is rebuilt here and the loop goes on with the same index.
				CreatePool();
			}
			coins [i].SetupExit (UITweener.Method.EaseIn, i);
		}
		ready = false;
		if (GCSM != null && GCSM.sparkles) {
			GCSM.sparkles.Stop ();
		}
	}

	/// <summary>
	/// Hides every pooled coin but leaves ready unchanged.
	/// </summary>
	public void Clear ()
	{
		for (int i = 0; i < coins.Length; i++)
			NGUITools.SetActive (coins [i].gameObject, false);
	}

	public void PlayEffect ()
	{
		if (coinCollectedParticle) {
			coinCollectedParticle.Play ();
		}

		// The manager forwards only the first such call in each cash-out cycle.
		GCSM.FirstCoinInAStackReachedDestination ();
	}

	public void ChangeCashOutTarget (Transform newTarget)
	{
		cashOutTarget = newTarget;
	}

	public void ResetToDefaultPosition ()
	{
		cashOutTarget = originalCashOutTargetPosition;
	}

	public void OnCollectBonusReady ()
	{
		if (GCSM.sparkles) {
			GCSM.sparkles.Play ();
		}
		// Rebuilds the stack with whatever numberOfCoins it currently holds.
		Init ();
	}

};
