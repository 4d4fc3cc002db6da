/*
 * Receipt panel that writes three already formatted strings, the credits granted and the bonus
 * before and after, into its labels.
 */
using UnityEngine;

public class BothBonusRewardReceipt : MonoBehaviour 
{
	[SerializeField] private UILabel creditsAmount;
	[SerializeField] private UILabel initialBonusAmount;
	[SerializeField] private UILabel bonusAmountNow;

	public void SetInfo(string creditAmount, string initialBonus, string newBonus)
	{
		creditsAmount.text = creditAmount;
		initialBonusAmount.text = initialBonus;
		bonusAmountNow.text = newBonus;
	} 
}
