/*
 * QueueStoreReceipt checks each award id against the claimed list, adds new ids to it, and writes
 * the grown list back before any goods are added. Grant then applies each new reward to the
 * player, and the player's state is saved. The receipt itself runs as a coroutine on the singleton
 * instance. After the delay, ShowReceipt adds up the amounts by kind, shows them with the club
 * points and VIP flag, and posts UpdatePlayerStats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

/// <summary>
/// Turns server awards into goods and a receipt. Each award is granted once: the ids already
/// claimed are kept in PlayerPrefs. The receipt window is queued after the given delay.
/// </summary>
public class StoreReceiptTrigger : MonoSingletonSelfGenerating<StoreReceiptTrigger>
{
	private const string CLAIMED_AWARDS_KEY = "claimed_awards";

	public static void QueueStoreReceipt(IEnumerable<Award> awards, int clubPoints, bool vipApplied, float delay)
	{
		if (awards == null)
		{
			return;
		}

		List<object> claimed = Json.Deserialize(PlayerPrefs.GetString(CLAIMED_AWARDS_KEY, "[]")) as List<object>;
		List<ConsumableAmountPair> rewards = new List<ConsumableAmountPair>();
		foreach (Award award in awards)
		{
			// An id repeated within one call is claimed by its first award, so later copies are
			// skipped.
			if (!claimed.Contains(award.id))
			{
				claimed.Add(award.id);
				rewards.Add(AwardController.GeneratePairFromAward(award));
			}
		}
		if (rewards.Count == 0)
		{
			return;
		}
		PlayerPrefs.SetString(CLAIMED_AWARDS_KEY, Json.Serialize(claimed));
		PlayerPrefs.Save();

		foreach (ConsumableAmountPair reward in rewards)
		{
			Grant(reward);
		}
		App.Player.SaveState();
		Instance.StartCoroutine(Instance.ShowReceipt(rewards, clubPoints, vipApplied, delay));
	}

	private static void Grant(ConsumableAmountPair reward)
	{
		switch (reward.Key)
		{
			case Consumable.credits:
				App.Player.AddCredits(reward.Value);
				break;
			case Consumable.keys:
				App.Player.Properties.keys += (int)reward.Value;
				break;
			case Consumable.eggs:
				// Eggs are added one at a time, so a reward of 3 makes three AddEgg calls.
				for (int i = 0; i < (int)reward.Value; i++)
				{
					App.Player.Properties.AddEgg();
				}
				break;
		}
	}

	private IEnumerator ShowReceipt(List<ConsumableAmountPair> rewards, int clubPoints, bool vipApplied, float delay)
	{
		yield return new WaitForSeconds(delay);

		int[] amounts = new int[4];
		foreach (ConsumableAmountPair reward in rewards)
		{
			// Kinds ordered after powerups are not shown. Each value is capped at int.MaxValue
			// before the cast, so a 5,000,000,000 credit reward counts as 2147483647.
			if (reward.Key <= Consumable.powerups)
			{
				amounts[(int)reward.Key] += (int)System.Math.Min(reward.Value, int.MaxValue);
			}
		}
		ItemsGrantedWithDescription.Show(Localization.Localize("YOU_HAVE_EARNED", "YOU HAVE EARNED"), amounts[(int)Consumable.credits], amounts[(int)Consumable.keys],
		                                 amounts[(int)Consumable.eggs], amounts[(int)Consumable.powerups], clubPoints, vipApplied);
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
}
