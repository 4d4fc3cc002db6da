/*
 * Bet button view. Refresh applies the lock state, formats the bet amount with thousands
 * separators, and shows a bonus experience badge when bonusExpPercent is positive.
 */
using UnityEngine;

public class BetInfo : MonoBehaviour
{
	public int betAmount;
	public UILabel betLabel;
	
	public GameObject levelLock;
	public GameObject lockBg;
	
	public bool isLocked;
	
	public float bonusExpPercent;
	
	public GameObject experienceGroup;
	public UILabel experienceLabel;

	public void Refresh()
	{
		SetLock(isLocked);
		betLabel.text = betAmount.ToString("#,##0");
		DisplayBonusExp();
	}

	/// <summary>
	/// Returns without changing anything if any of the three required references is missing; the
	/// experience label is optional.
	/// </summary>
	public void SetLock(bool trueFalse)
	{
		if (levelLock == null || lockBg == null || betLabel == null)
		{
			return;
		}
		
		levelLock.SetActive(trueFalse);
		lockBg.SetActive(trueFalse);
		betLabel.alpha = (trueFalse == true) ? 0.3F : 1.0F;
		if (experienceLabel != null)
		{
			experienceLabel.alpha = (trueFalse == true) ? 0.3F : 1.0F;
		}
	}
	
	/// <summary>
	/// Dims to 0.5 alpha instead of the lock's 0.3 and always hides the lock icon. It expects
	/// lockBg and betLabel to be assigned.
	/// </summary>
	public void GreyOut(bool trueFalse)
	{
		if (levelLock != null)
		{
			levelLock.SetActive(false);
		}
		lockBg.SetActive(trueFalse);
		betLabel.alpha = (trueFalse == true) ? 0.5F : 1.0F;
		if (experienceLabel != null)
		{
			experienceLabel.alpha = (trueFalse == true) ? 0.5F : 1.0F;
		}
	}

	private void DisplayBonusExp()
	{
		if (experienceLabel == null)
		{
			return;
		}
		
		// The label text changes only for a positive bonus; otherwise the whole experience group
		// is hidden below.
		if (bonusExpPercent > 0.0f)
		{
			// bonusExpPercent is a fraction, so 0.25 displays as +25%.
			experienceLabel.text = "+" + (bonusExpPercent * 100.0f).ToString() + "%";
		}
		NGUITools.SetActive(experienceGroup, bonusExpPercent > 0.0f);
	}
}
