/*
 * Drives the bonus-collect panel. On enable it hooks its buttons and the manager's refreshRatio
 * event once, requests a recount, and hides itself if the bonus cannot be collected yet. Collect
 * marks the bonus as taken, plays a coin effect and awards credits after a delay when there is a
 * bonus, then fades the panel out. Increase hands off to the more-games popup and fades out at
 * once.
 */
using UnityEngine;
using pririto.plugins;

public class UIMoreGamesBonus : MonoBehaviour
{
    #region Inspector

    public UILabel amountLabel;
	public UILabel installedLabel;
	
	public GameObject collectButton;
	public GameObject increaseButton;
	
	public TweenScale tweenScale;
	public TweenAlpha tweenAlpha;
	
	public GameObject coinAnimaion;

    #endregion
    #region Private Values

    private bool clickIncrementBonus = false;
	private bool registeredEvent = false;

    #endregion
    #region Life Cycle

    private void OnEnable()
	{
        // Handlers are added only on the first enable, so re-enabling the panel does not stack
        // them.
        if (!registeredEvent)
        {
            registeredEvent = true;

            UIEventListener.Get(collectButton).onClick += CollectButtonClick;
            UIEventListener.Get(increaseButton).onClick += IncreaseBonusButtonClick;
            MoreGamesBonusManager.refreshRatio += Refresh;
        }
        
        // Runs before the CanCollect check, so refreshRatio updates the labels even when the panel
        // then hides itself.
        MoreGamesBonusManager.Instance.OpportuneRefresh();

        if (!MoreGamesBonusManager.CanCollect)
		{
			NGUITools.SetActive(gameObject, false);
		}
        
        
    }
	
	private void OnDisable()
	{		
        tweenScale.Reset();
		tweenScale.enabled = false;
		
		tweenAlpha.Reset();
		tweenAlpha.enabled = false;
		
		coinAnimaion.SetActive(false);
		
		clickIncrementBonus = false;

	}
    
	void OnDestroy() 
	{
		MoreGamesBonusManager.refreshRatio -= Refresh;
	}

	#endregion

	#region Public Methods

	public void Refresh()
	{
		amountLabel.text = MoreGamesBonusManager.BonusRatioString;
		installedLabel.text = MoreGamesBonusManager.GamesInstalledRatio;
		NGUITools.SetActive(increaseButton, (MoreGamesBonusManager.AllInstalled == false));	
	} 
	
	#endregion
	
	#region Behavior Events
	
	private void PlayCoinEffect()
	{
		NGUITools.SetActive(coinAnimaion, true);
	}
	
	private void ManagerAwardPlayer()
	{
		MoreGamesBonusManager.AwardPlayer();
	}
	
	private void ShutOff()
	{
		NGUITools.SetActive(gameObject, false);
	}
	
	private void CloseObject()
	{
		CancelInvoke();

		tweenScale.Play(true);
		tweenAlpha.Play(true);
		
		// Deactivates once the tweens have had their delay plus duration to finish.
		Invoke("ShutOff", tweenScale.duration + tweenScale.delay);
	}
	
	#endregion
	
	#region Button Event

	public void CollectButtonClick(GameObject sender)
	{
		if (MoreGamesBonusManager.CanCollect)
		{
            // Stamps and saves the collect time before any award, so a second click finds
            // CanCollect false.
            MoreGamesBonusManager.CanCollect = false;
			
			CancelInvoke ();
			
			bool hasCollectedBonus = (MoreGamesBonusManager.GetTotalBonus() > 0);
			
			if(hasCollectedBonus)
			{
				PlayCoinEffect();
			}
			
			if(hasCollectedBonus)
            {
				// Timeline with a bonus: coin effect at 0 s, credits at 2.0 s, fade-out from 2.5
				// s; without one, the fade starts after 0.1 s.
				Invoke("ManagerAwardPlayer", 2.0f);
			}
			
			Invoke("CloseObject",(hasCollectedBonus?2.5f:0.1f));
			
			clickIncrementBonus = false;
		}
	}
	
	public void IncreaseBonusButtonClick(GameObject sender)
	{
		MoreGamesBonusManager.Instance.GoIncreaseBonus(true);
        clickIncrementBonus = true;
		
        CloseObject();
	}
	
	private void TryShowWatchVideos()
	{
		if(AdsWrapper.IsPurchaser() != true && FeatureLocker.IsFeatureUnlocked("WATCH VIDEOS", 3) == true){
			ConnectionlessPopupManager.EnableWindow<WatchVideosPopupStandalone>(128, true);
		}
	}
	#endregion
}
