/*
 * Shows a credit amount and, on collect, adds it to the player, posts a stats update, zeroes the
 * amount and hides itself.
 */
using UnityEngine;

public class ConsolationAwardPopup : MonoBehaviour
{
	private int creditsToGive;

	[SerializeField]
	private UILabel creditsGrantedLabel;

	public void Show(int creditsAmount)
	{
		creditsToGive = creditsAmount;
		// Groups thousands, e.g. 12500 displays as 12,500 under a comma-grouping culture.
		creditsGrantedLabel.text = creditsAmount.ToString("#,##0");
		OtherWindowsManager.Instance.ShowWindow(gameObject, 150); //	Do not avoid automatic freespins overlapping this

	}

	private void collectButtonPressed()
	{
		App.Player.AddCredits(creditsToGive);
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");

		creditsToGive = 0;
		DisableSelf();
	}

	private void DisableSelf()
	{
		if (null != OOCFlow.Instance)
		{
		}

		NGUITools.SetActive(gameObject, false);
	}
}
