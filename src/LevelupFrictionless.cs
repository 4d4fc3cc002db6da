/*
 * Shows the level-up credit reward: on each enable it computes the amount, slides the panel, plays
 * a glow and counts the label up from zero, then bounces its scale. The count-up only animates the
 * label; credits are added by RewardPlayer, which RewardAndClose calls before hiding the object.
 */
using UnityEngine;
using System.Collections;

public class LevelupFrictionless : MonoBehaviour 
{
	public enum SlideDirection
	{
		DOWN,
		UP
	}
	
	public float countDuration = 2f;
	
	public UILabel amountLabel;
	
	public SlideDirection slideDirection;
	public TweenPosition tweenPos;
	public TweenScale tweenScale;
	public TweenColor glow;
	
	private decimal rewardAmount;

	void OnEnable() 
	{
		SetUp();
		PlayCompleteAnimation();
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}

	public void RewardPlayer()
	{
		App.Player.AddCredits(rewardAmount);
		NotificationCenter.DefaultCenter.PostNotification(null, "UpdatePlayerStats");
	}

	public void TurnOn()
	{
		NGUITools.SetActive(gameObject, true);
	}

	private void SetUp()
	{
		// The reward is the level credit bonus, doubled while the double level-up special is
		// active, so a bonus of 1000 becomes 2000.
		int eventMultipler = SpecialsManager.IsActive(SpecialsManager.double_levelup_reward) ? 2 : 1;
		
		rewardAmount = (decimal) (Economy.levelCreditBonus * eventMultipler);
		
		// Credits won label
		amountLabel.text = "+" + rewardAmount.ToString(Game.intFormat);
	}

	private void SetLabelAmount(string amount)
	{
		amountLabel.text = amount;
	}

	private void PlayCompleteAnimation()
	{
		SlideOut();
		Glow();
		StartCoroutine(CountUp(rewardAmount));
	}

	private void SlideOut()
	{
		// Forces the sign of the tween target's y to match slideDirection before replaying the
		// tween.
		if (slideDirection == SlideDirection.DOWN)
		{
			if (tweenPos.to.y > 0)
			{
				tweenPos.to.y *= -1;
			}
		}
		else if (slideDirection == SlideDirection.UP)
		{
			if (tweenPos.to.y < 0)
			{
				tweenPos.to.y *= -1;
			}
		}

		tweenPos.Reset();
		tweenPos.Play(true);
	}

	private void Glow()
	{
		glow.Reset();
		glow.Play(true);
	}

	private void BounceTweenScale()
	{
		tweenScale.Reset();
		tweenScale.Play(true);
	}

	private void RewardAndClose()
	{
		RewardPlayer();

		NGUITools.SetActive(gameObject, false);
	}

	private IEnumerator CountUp(decimal targetValue)
	{
		// A per-second rate times deltaTime; the final lines write the exact target because the
		// last step can overshoot.
		decimal incrementPerFrame = targetValue / (decimal)countDuration;
		decimal startValue = 0;
		
		while (startValue < targetValue)
		{
			startValue += (incrementPerFrame * (decimal)Time.deltaTime);
			SetLabelAmount("+" + startValue.ToString(Game.intFormat));
			yield return null;
		}
		
		startValue = targetValue;
		SetLabelAmount("+" + targetValue.ToString(Game.intFormat));
		OnCountUpComplete();
	}

	private void OnCountUpComplete()
	{
		Debug.Log("LevelUp - awarded player " + rewardAmount);
		BounceTweenScale();
	}
}
