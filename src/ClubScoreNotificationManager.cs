/// <summary>
/// Tells the player about club points earned: inside the store with the store's clubs receipt, on
/// a level-up with the frictionless club points display, otherwise with a queued clubs receipt.
/// </summary>
public static class ClubScoreNotificationManager
{
	public static void ClubContribution(int points, ContributionCondition condition, bool inStore)
	{
		if (inStore)
		{
			StoreClubReceiptDisplay storeReceipt = ConnectionlessPopupManager.GetWindow<StoreClubReceiptDisplay>();
			if (storeReceipt != null)
			{
				storeReceipt.ShowPointsGained(points);
				return;
			}
		}

		if (condition == ContributionCondition.LEVEL_UP && ResourceManager.Instance != null && ResourceManager.Instance.clubFrctionless != null)
		{
			ResourceManager.Instance.clubFrctionless.SetUp(points);
			return;
		}

		ClubsReceipt receipt = ConnectionlessPopupManager.GetWindow<ClubsReceipt>();
		if (receipt != null)
		{
			receipt.contributionAmount = points;
			receipt.contributionCondition = condition;
			AbstractWindowsManager.Instance.AddToQueue(receipt.gameObject);
		}
	}
}
