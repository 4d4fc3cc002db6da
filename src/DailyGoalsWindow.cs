/*
 * Shows the daily goals screen: a countdown taken from DailyGoalsManager.remainTime, the total
 * reward and a collect button whose state comes from the manager. Opening the screen refreshes the
 * goals and picks one of three button states. Collecting pays out through the manager, saves,
 * animates the reward counting down with coin particles and then closes the window.
 */
using UnityEngine;
using System;
using System.Collections;

public class DailyGoalsWindow : MonoBehaviour
{
    #region members
    public UILabel collectButtonLabel ;
    public UILabel collectButtonLabelAmount ;
    public UILabel timerLabel ;
    public UIButton collectButton ;
    public GameObject waitingGroup;
    public TweenPosition statViewTweenPos ;

    private CurrencyStatView currencyStatView ;
    private DailyGoalsManager DGManager ;
    private bool collected = false;
    public ParticleSystem coinSystem;

	[SerializeField] StatViewReplicator statView;
    public int creditAnimValue
    {
        get;
        set;
    }
    #endregion

    
    void OnEnable()
    {
        DGManager = DailyGoalsManager.Instance ;

		// Get the latest from the server
		DGManager.RefreshDailyGoals();

		// Without an initialized manager the window hides itself at once, before any label is
		// filled.
		if(!DGManager.isInitialized){
		    NGUITools.SetActive(gameObject, false);
		    return ;
		}
        //collect is available only one day if is not collected before
        collected = DGManager.RewardCollected ;
        collectButtonLabelAmount.text = DGManager.TotalReward.ToString();
        collectButtonCheck();
    }
    void Update ()
    {
        TimeSpan timer = DGManager.remainTime();
        // Hours is unpadded and excludes whole days, e.g. 1 h 5 min 9 s shows as 1:05:09.
        timerLabel.text =    timer.Hours.ToString()+":"+timer.Minutes.ToString("00")+":"+timer.Seconds.ToString("00");
    }

	bool collectButtonCheck()
    {
        int goalCompleteCount = DGManager.completedGoals;
        bool collectEnabled = goalCompleteCount == 3;
        // Once collected, the button is disabled, the amount reads zero and the stat view hides
        // 2.3 seconds later. Otherwise the button stays enabled, reading collect when exactly
        // three goals are done, or continue with the stat view hidden.
        if(collected)
        {
            collectButtonLabel.text = Localization.Localize("collected", string.Empty);
            collectButton.isEnabled = false ;
            collectButtonLabelAmount.text = "0";   
			Invoke("DisableStatsView", 2.3f);         
        }
        else if(!collected && collectEnabled)
        {
            collectButtonLabel.text = Localization.Localize("collect_lower", string.Empty);
            collectButton.isEnabled = true;
			statView.SetStatViewActive(true);
        }
        else if (!collected && !collectEnabled)
        {
            collectButtonLabel.text = Localization.Localize("continue_lower", string.Empty);
            collectButton.isEnabled = true ;
			DisableStatsView();
        }
        return collectEnabled;
    }

	void DisableStatsView() {
		statView.SetStatViewActive(false, false);
	}
    
	void collectReward()
    {
        // When collecting is not possible, the same button just closes the window. collected is
        // set before the second check so that the label switches to the collected state.
        if(!collected && collectButtonCheck())
        {
            DGManager.collectReward();
            App.Player.SaveState();
            collected = true ;
            collectButtonCheck();
            CollectEffect();
            NotificationCenter.DefaultCenter.PostNotification(null, "UpdatePlayerStats");
        }
        else
            NGUITools.SetActive(gameObject, false);
    }
    private IEnumerator waitForTimeout(float seconds)
    {
        // Waits one extra second before the given delay, so the call from OnCompleteCollectEffect
        // closes the window two seconds after the tween ends.
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(seconds);
        NGUITools.SetActive(gameObject, false);
    }

    #region collect effects
    private void CollectEffect()
    {
        creditAnimValue = DGManager.TotalReward;

		// The tween reaches creditAnimValue by its name, so the property must stay public under
		// that name. It falls from TotalReward to 0 over one second, emitting a coin and updating
		// the label on every step.
		GoTweenConfig config = new GoTweenConfig()
              .intProp("creditAnimValue", 0)
              .setDelay(0f)
              .onUpdate((animUpdate) => { EmitCoin(creditAnimValue); })
              .onComplete((animComplete) => { OnCompleteCollectEffect(); });
		// create the tween. since it starts with a config no need to call .play()
		Go.to(this, 1, config);
    }
    private void EmitCoin(int val)
    {
        coinSystem.Emit(1);
        collectButtonLabelAmount.text = val.ToString();
    }

    private void OnCompleteCollectEffect()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
        StartCoroutine(waitForTimeout(1f));   
    }    
    #endregion

}
