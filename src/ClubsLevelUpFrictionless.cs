/*
 * Shows the club points just earned: SetUp writes the amount and activates the object. On enable
 * the object hides itself again unless the CLUBS feature is unlocked; otherwise it slides in and
 * counts the label up from zero before a scale bounce. Disabling stops the count.
 */
using UnityEngine;
using System.Collections;

public class ClubsLevelUpFrictionless : MonoBehaviour
{
	public enum SlideDirection
	{
		DOWN,
		UP
	}

	public float countDuration = 2f;

	public UILabel clubPointsLabel;
	public SlideDirection slideDirection;

	public TweenPosition clubTweenPos;
	public TweenScale clubsTweenScale;

	private decimal clubPointsAwarded;


	void OnEnable()
	{
        if (!FeatureLocker.IsFeatureUnlocked("CLUBS", 8))
        {
            NGUITools.SetActive(gameObject, false);
            return;
        }

		PlayCompleteAnimation();
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	public void TurnOn()
	{
		NGUITools.SetActive(gameObject, true);
	}

	public void SetUp(int clubPoints)
	{
		clubPointsAwarded = clubPoints;
		
		clubPointsLabel.text = "+" + clubPointsAwarded.ToString(Game.intFormat);

		TurnOn();
	}

	private void SetClubPtsLabel(string clubPts)
	{
		clubPointsLabel.text = clubPts;
	}

	private void PlayCompleteAnimation()
	{
		SlideOutClubs();
		StartCoroutine(CountUp(clubPointsAwarded));
	}

	private void SlideOutClubs()
	{
		// Flips the sign of the tween target's y so the slide matches slideDirection whatever sign
		// was set up in the editor.
		if (slideDirection == SlideDirection.DOWN)
		{
			if (clubTweenPos.to.y > 0)
			{
				clubTweenPos.to.y *= -1;
			}
		}
		else if (slideDirection == SlideDirection.UP)
		{
			if (clubTweenPos.to.y < 0)
			{
				clubTweenPos.to.y *= -1;
			}
		}

		clubTweenPos.Reset();
		clubTweenPos.Play(true);
	}
	
	private void BounceTweenScale()
	{
		clubsTweenScale.Reset();
		clubsTweenScale.Play(true);
	}

	private void CloseClubs()
	{
		NGUITools.SetActive(gameObject, false);
	}

	private IEnumerator CountUp(decimal targetClubPts)
	{
		// The rate is per second: 500 points over 2 seconds adds 250 per second, scaled by each
		// frame's deltaTime. A target of 0 skips the loop, and the last step may overshoot, so the
		// exact target is written afterwards.
		decimal incrementClubPtsPerFrame = targetClubPts / (decimal)countDuration;
		decimal startClubPts = 0;
		
		while (startClubPts < targetClubPts)
		{
			startClubPts += (incrementClubPtsPerFrame * (decimal)Time.deltaTime);
			SetClubPtsLabel("+" + startClubPts.ToString(Game.intFormat));
			yield return null;
		}
		
		startClubPts = targetClubPts;
		SetClubPtsLabel("+" + targetClubPts.ToString(Game.intFormat));
		OnCountUpComplete();
	}

	private void OnCountUpComplete()
	{
		BounceTweenScale();
	}
}
