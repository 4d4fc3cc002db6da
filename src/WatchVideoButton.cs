using UnityEngine;

public class WatchVideoButton : MonoBehaviour
{
	private void OnClick()
	{
		AdsWrapper.ShowVideoRewards();
		Set2xReward();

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
