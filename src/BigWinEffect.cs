/*
 * Plays the big-win celebration each time the object is enabled. It picks a random headline and
 * loops a show, tween and hide cycle on the text group. It also counts the coin label up from zero
 * to the engine's final credit payout over countDuration seconds. After countDuration plus
 * finalResultsDuration it hides the panel and then either cashes out the coin stacks or posts
 * UpdatePlayerStats. Disabling the object stops all coroutines, which ends the text loop and any
 * count still running.
 */
using System.Collections;
using UnityEngine;

#pragma warning disable 0108
public class BigWinEffect : MonoBehaviour
{
	[Tooltip("How many seconds to count up")]
	public float countDuration = 5f;

	[Tooltip("How many seconds to view the final number after it has finished counting up")]
	public float finalResultsDuration = 1.5f;

	public UILabel coinLabel;

	public FireworkColorChanger firework1;

	public FireworkColorChanger firework2;

	public GameObject panel;

	public UILabel textLabel;

	public GameObject textGroup;

	public TweenScale textTween;

	public GeneralCoinStackManager coinStackManager;

	public bool showCoinStack = true;

	private decimal currentValue;

	private WaitForBigWinComplete _waitForBigWinComplete;

	/// <summary>
	/// The setter also refreshes the label; CountUp writes the field directly and updates the label
	/// itself.
	/// </summary>
	public decimal CurrentValue
	{
		get
		{
			return currentValue;
		}
		set
		{
			currentValue = value;
			UpdateCoinLabel(currentValue);
		}
	}

	private WaitForBigWinComplete waitForBigWinComplete
	{
		get
		{
			if (null == _waitForBigWinComplete)
			{
				_waitForBigWinComplete = ConnectionlessPopupManager.GetWindow<WaitForBigWinComplete>();
			}
			return _waitForBigWinComplete;
		}
	}

	private void OnEnable()
	{
		ChangeText();
		LoopText();
		if (coinStackManager == null)
		{
			// Falls back to the object tagged BigWinCoinStack when none is assigned in the
			// inspector.
			coinStackManager = GameObject.FindGameObjectWithTag("BigWinCoinStack").GetComponent<GeneralCoinStackManager>();
			if (coinStackManager == null)
			{
				Debug.LogError("No Coin Stack Manager for BigWinEffect? What's going on here?");
			}
		}
		// Uses the payout the engine holds at the moment of enabling.
		Play(SlotsEngine.Instance.machine.finalCreditPayout);
	}

	private void OnDisable()
	{
		SetActiveTextGroup(false);
		StopAllCoroutines();
	}

	public void ChangeText()
	{
		if (textLabel == null)
		{
			return;
		}
		// The integer Range excludes 5, so the values 0 to 4 each select one of five headlines
		// with equal odds.
		int num = Random.Range(0, 5);
		if (num == 0)
		{
			textLabel.text = "Fantastic!";
			return;
		}
		if (num == 1)
		{
			textLabel.text = "Amazing!";
			return;
		}
		if (num == 2)
		{
			textLabel.text = "Sensational!";
			return;
		}
		if (num == 3)
		{
			textLabel.text = "Unbelievable!";
			return;
		}
		if (num == 4)
		{
			textLabel.text = "Awesome!";
		}
	}

	public void LoopText()
	{
		if (!(textGroup == null))
		{
			StartCoroutine(LoopTextEffects());
		}
	}

	private void SetActiveTextGroup(bool isActive)
	{
		if (!(textGroup == null))
		{
			NGUITools.SetActive(textGroup, isActive);
		}
	}

	/// <summary>
	/// Each cycle shows the group for 2 s, plays textTween in reverse, waits for the tween's
	/// duration plus delay, then hides the group for 0.5 s. It then nests a new cycle, so only
	/// StopAllCoroutines ends the loop.
	/// </summary>
	private IEnumerator LoopTextEffects()
	{
		SetActiveTextGroup(true);
		yield return new WaitForSeconds(2f);
		textTween.Play(false);
		yield return new WaitForSeconds(textTween.duration + textTween.delay);
		SetActiveTextGroup(false);
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine(LoopTextEffects());
	}

	public void Play(decimal targetValue)
	{
		panel.SetActive(true);
		StartCoroutine(DoEffect(targetValue));
	}

	public IEnumerator DoEffect(decimal targetValue)
	{
		// The auto cash-out is cancelled before the payout check, so it is cancelled even when the
		// payout is zero or less.
		coinStackManager.CancelAutoCashOut();
		if (targetValue <= new decimal(0))
		{
			yield break;
		}
		StartCountUp(targetValue);
		if (firework1 != null)
		{
			NGUITools.SetActive(firework1.gameObject, true);
		}
		if (firework2 != null)
		{
			NGUITools.SetActive(firework2.gameObject, true);
		}
		// With the defaults, this waits 5 + 1.5 = 6.5 s however early the count ends.
		yield return new WaitForSeconds(countDuration + finalResultsDuration);
		panel.SetActive(false);
		if (showCoinStack)
		{
			coinStackManager.CashOutStacks();
		}
		else
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		}
	}

	private void UpdateCoinLabel(decimal currentValue)
	{
		coinLabel.text = currentValue.ToString(SlotsLiteGame.numberFormat);
	}

	private void StartCountUp(decimal targetValue)
	{
		currentValue = new decimal(0);
		StartCoroutine(CountUp(targetValue));
	}

	private IEnumerator CountUp(decimal targetValue)
	{
		// This is an amount per second: a target of 1000 over 5 s gives 200, and each frame adds
		// 200 × deltaTime.
		decimal incrementPerFrame = (targetValue - currentValue) / new decimal(countDuration);
		// Stops on the first frame that reaches or passes the target; the value is then snapped to
		// the exact target below.
		while (currentValue < targetValue)
		{
			currentValue += incrementPerFrame * new decimal(Time.deltaTime);
			UpdateCoinLabel(currentValue);
			yield return null;
		}
		GoTweenConfig punchConfiguration = new GoTweenConfig().localPosition(new Vector3(0f, 10f, 0f), false).setEaseType(GoEaseType.Punch);
		Go.to(coinLabel.transform, 0.5f, punchConfiguration);
		currentValue = targetValue;
		UpdateCoinLabel(currentValue);
	}
}
