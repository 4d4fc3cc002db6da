/*
 * Runs a pick-one bonus screen over the five-star machine's free-spin results. Each time it is
 * enabled, it shows the free-spin payout and re-enables every choice button. Clicking one reveals
 * the machine's freespinTotalMult on the chosen button and rolled decoy values on the others. The
 * chosen result then tweens to resultTweenTo, whose finish calls ShowTotal. ShowTotal counts the
 * total up and later hides this screen, handing the multiplied payout to FreeSpinUI.
 */
using UnityEngine;

public class ChooseABonus : MonoBehaviour 
{
	public ChooseBonusButton[] chooseButtons;
	public UILabel winAmount;

	public Transform resultTweenTo;
	public CountUpLabel resultCountUpTotal;
	
	private FiveStarSlotMachine _fiveStarSlotMachine;	
	
	/// <summary>
	/// Casts the engine's machine to FiveStarSlotMachine on first use and caches it. On a failed
	/// cast it logs an error and returns null, and the next access tries the cast again.
	/// </summary>
	private FiveStarSlotMachine fiveStarSlotMachine
	{
		get
		{
			if (_fiveStarSlotMachine == null)
			{
				_fiveStarSlotMachine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine as FiveStarSlotMachine;
				if (_fiveStarSlotMachine == null)
				{
					Debug.LogError("Unable to cast machine " + MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type.ToString() + " as FiveStarSlotMachine");
				}
			}
			return _fiveStarSlotMachine;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		foreach(ChooseBonusButton chooseButton in chooseButtons)
		{
			// Start runs once per object, so the click handler is attached a single time even
			// though OnEnable runs on every activation.
			UIEventListener.Get(chooseButton.button.gameObject).onClick += onButtonClicked;
			chooseButton.button.isEnabled = true;
		}
	}
	
	void OnEnable()
	{
		// The total counter stays hidden until ShowTotal, and the label shows the payout followed
		// by " x" while it waits for the multiplier.
		NGUITools.SetActive(resultCountUpTotal.gameObject,false);
		winAmount.text = fiveStarSlotMachine.totalFreespinPayout.ToString(Game.numberFormat) + " x";
		
		
		foreach(ChooseBonusButton chooseButton in chooseButtons)
		{
			chooseButton.button.isEnabled = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void onButtonClicked(GameObject sender)
	{
		// Turning off the clicked button's collider stops a second click on it from rerunning this
		// handler.
		sender.collider.enabled = false;
		
		RandomSet chooseRandom = new RandomSet();
		chooseRandom.addIntRange(1,5);
		// The real multiplier is passed to the RandomSet before any decoy is rolled for the other
		// buttons.
		chooseRandom.use(fiveStarSlotMachine.freespinTotalMult);
		
		foreach(ChooseBonusButton chooseButton in chooseButtons)
		{
			if(chooseButton.button.gameObject == sender)
			{
				NGUITools.SetActive(chooseButton.resultLabel.gameObject, true);
				
				TweenTransform tween = TweenTransform.Begin(chooseButton.fallAnimationTween.gameObject, 0.5f, chooseButton.fallTo);
				tween.delay = 0f;
				
				chooseButton.resultLabel.alpha = 1.0f;
				chooseButton.resultLabel.text = fiveStarSlotMachine.freespinTotalMult.ToString() + "";
				
				// The chosen result moves after the 0.5-second fall and calls ShowTotal on this
				// object when it finishes.
				TweenTransform tween2 = TweenTransform.Begin(chooseButton.resultRoot.gameObject, 0.35f, resultTweenTo);
				tween2.delay = 0.5f;
				tween2.callWhenFinished = "ShowTotal";
				tween2.eventReceiver = this.gameObject;
				tween2.method = UITweener.Method.EaseIn;
				
			}
			else
			{
				Debug.Log("not chosen " + chooseButton.name);
				NGUITools.SetActive(chooseButton.resultLabel.gameObject, true);
				chooseButton.resultLabel.alpha = 0.6f;
				chooseButton.resultLabel.text = "" + chooseRandom.roll(false) + "";
				// Each button not chosen shows a dimmed decoy, returns its result to the stored
				// position, and is disabled; its label then fades to zero after 0.3 seconds.
				chooseButton.ResetPosition();
				chooseButton.button.isEnabled = false;
				
				TweenTransform tween = TweenTransform.Begin(chooseButton.fallAnimationTween.gameObject, 0.5f, chooseButton.fallTo);
				tween.delay = 0.3f;
				
				TweenAlpha tween2 = TweenAlpha.Begin(chooseButton.resultLabel.gameObject, 0.3f, 0);
				tween2.delay = 0.3f;
			}
		}		
	}
	
	void ShowTotal()
	{
		NGUITools.SetActive(resultCountUpTotal.gameObject, true);
		if (fiveStarSlotMachine == null)
		{
			Debug.LogError("Not five star!!");
		}
		
		if (resultCountUpTotal == null)
		{
			Debug.LogError("resultCountUpTotal is null. Not five star?");
		}
		
		// Counts from the raw payout up to payout times multiplier; for example, a payout of 200
		// with multiplier 3 counts from 200 to 600.
		resultCountUpTotal.SetText(fiveStarSlotMachine.totalFreespinPayout * (decimal)fiveStarSlotMachine.freespinTotalMult, fiveStarSlotMachine.totalFreespinPayout);
		// Waits for the count-up to finish, plus 0.3 seconds, before closing.
		Invoke("ShowFreeSpinsFinished", resultCountUpTotal.countDuration + 0.3f);
	}
	
	void ShowFreeSpinsFinished()
	{
		NGUITools.SetActive(this.gameObject, false);
		// The same payout-times-multiplier product shown in the count-up is what FreeSpinUI
		// receives.
		MonoSingleton<FreeSpinUI>.Instance.SpinResults(fiveStarSlotMachine.totalFreespinPayout * (decimal)fiveStarSlotMachine.freespinTotalMult);
	}
}
