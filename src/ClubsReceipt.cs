/*
 * Receipt stub that logs its contribution amount and condition when enabled, then deactivates
 * itself at once.
 */
using UnityEngine;

public class ClubsReceipt : MonoBehaviour
{
    public int contributionAmount;
    public ContributionCondition contributionCondition;

	private void OnEnable ()
	{
        Debug.LogError("CLUBS RECEIPT - " + contributionAmount + " " + contributionCondition.ToString());
        Debug.LogError("CLUBS RECEIPT DONE");
		NGUITools.SetActive(this.gameObject, false);
	}	
}
