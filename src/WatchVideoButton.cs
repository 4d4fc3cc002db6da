/*
 * Starts a rewarded video on click and hides the watch-videos popup. The callback is set before
 * the video starts, so when the video rewards, it applies a bonus on the running Blackjack
 * instance, if there is one.
 */
using UnityEngine;

public class WatchVideoButton : MonoBehaviour
{
	private void OnClick()
	{
		AdsWrapper.RewardedVideosCallback = Set2xReward;
		AdsWrapper.ShowVideoRewards();

		WatchVideosPopupStandalone watchVideosPopup = ConnectionlessPopupManager.GetWindow<WatchVideosPopupStandalone>();
		NGUITools.SetActive(watchVideosPopup.gameObject, false);
	}

	private void Set2xReward()
	{
		if (Blackjack.Instance)
		{
			Blackjack.Instance.ApplyBonus();
		}
	}
}
