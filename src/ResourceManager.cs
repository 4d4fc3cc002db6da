/*
 * Scene-wide singleton that drives the in-game HUD: the experience bar and level label, the bet
 * and side-bet labels, the side-bet and insurance panels with their win effects, the chip count-up
 * tween, the top-up prompt and the chip score popup. Awake subscribes to three notification names
 * that match private methods here, and the data-ready one seeds the level label and bar.
 * Experience changes flow from SetExpBar into DoProgressTweens, whose iTween callbacks re-enter
 * UpdateProgressBar, UpdateProgressLabel and PlayFrictionlessLevelUp by name. A level-up runs as
 * two tween phases linked through hasLeveled and the three slider fields.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class ResourceManager : MonoBehaviour
{
	/// <summary>
	/// Cached by the Instance getter. It is filled on first access by searching the scene, so the
	/// getter returns null if no ResourceManager exists yet.
	/// </summary>
	private static ResourceManager m_instance;

	/// <summary>
	/// Level captured when OnDataReady runs.
	/// </summary>
	public static int firstLevelOnLoad = 0;

	public static int levelOnServerLoad = 0;

	public UISlider expBar;

	public UILabel expLevel;

	public UILabel expProgress;

	public RankUpEffect rankUpEffect;

	public UILabel betMainLabel;

	public GameObject doubleBetButton;

	public UILabel doubleBetLabel;

	public BetAllInfo betAllInfo;

	public float progressMaxDelta = 1f;

	private bool hasLeveled;

	public UILabel rankNextWin;

	public UILabel sideBetLabel;

	public GameObject sideBetPanel;

	public GameObject insurancePanel;

	public GameObject sideBetEffectPanel;

	public UILabel sideBetEffectLabel;

	public GameObject insuranceWinEffectPanel;

	public UILabel insuranceWinEffectLabel;

	public GameObject chipScoreEffect;

	public UILabel chipScoreLabel;
	public SpriteChange chipScoreSprite;

	public PersonalBestManager personalBestManager;

	public GameObject topUpChipsSlideDown;

	public LevelupFrictionless levelUpEffect;
	public ClubsLevelUpFrictionless clubFrctionless;

	/// <summary>
	/// Experience value the second phase of a level-up tween ends at, held until
	/// UpdateProgressLabel starts that phase.
	/// </summary>
	private float sliderCurrentExp;

	/// <summary>
	/// Experience needed for the level just finished, used as the divisor for the label during the
	/// first level-up phase.
	/// </summary>
	private float sliderOldTarget;

	private float sliderNewTarget;

	private int currentLevel = 1;

	/// <summary>
	/// Side-bet panel tweens found lazily by PlaySwitch; ShowSideBetPanel relies on PlaySwitch
	/// having filled this array first.
	/// </summary>
	public BetInfo[] betInfos = new BetInfo[7];

	public BetInfo[] sideBetInfos = new BetInfo[7];

	private int[] bets;

	private decimal previousAmount;

	private UITweener[] sideBetTweens;

	[SerializeField]
	private ScoreValueChipColorPair[] chipColorThreshold;

	[SerializeField]
	private InviteGroupPopup InviteGroupPopup;

	public static ResourceManager Instance
	{
		get
		{
			if (ResourceManager.m_instance == null)
			{
				ResourceManager.m_instance = (ResourceManager)FindObjectOfType(typeof(ResourceManager));
			}
			return ResourceManager.m_instance;
		}
	}

	private static bool ShouldShowUpdateProfilePrompt
	{
		get
		{
			return _ShouldShowUpdateProfilePrompt;
		}
		set
		{
			_ShouldShowUpdateProfilePrompt = value;
		}
	}

	[SerializeField]
	private GameObject[] disableWhilePlaying;

	/// <summary>
	/// A disabled object that has a FeatureCreeper whose feature is still locked stays hidden
	/// whatever the hand state. Every other object is hidden while a hand is in progress and shown
	/// otherwise.
	/// </summary>
	public void HandleHand(bool isHandStart)
	{
		foreach(GameObject go in disableWhilePlaying)
		{
			FeatureCreeper creeper = go.GetComponent<FeatureCreeper>();
			if(null != creeper && !FeatureLocker.IsFeatureUnlocked(creeper.featureName, creeper.GetUnlockLevel()))
			{ 
				NGUITools.SetActive(go, false);
				continue;
			}
			NGUITools.SetActive(go, !isHandStart);
		}
	}

	private void Awake()
	{
		// Each subscribed name matches a private method below: OnDataReady, UpdatePlayerStats and
		// UpdateExpBar.
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		NotificationCenter.DefaultCenter.AddObserver(this, "UpdatePlayerStats");
		NotificationCenter.DefaultCenter.AddObserver(this, "UpdateExpBar");
	}

	private void UpdatePlayerStats()
	{
		SetExpLevel(App.Player.level);
	}

	private void UpdateExpBar()
	{
		Blackjack.Instance.updateExpBar();
	}

	private void OnDataReady()
	{
		Debug.LogWarning("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~ Getting Initial Player Level...");

        firstLevelOnLoad = App.Player.level;

        // The level is recorded even when App.Storage is null, but the label and bar are refreshed
        // only once storage exists.
        if (App.Storage != null)
		{
			UpdatePlayerStats();
			UpdateExpBar();
		}
	}

	public void FirstCoinHasReachedDestination()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}

	/// <summary>
	/// Queues the tip window, then waits for the tip's fade. It requires the object's first child
	/// to carry a TweenAlpha, and waits its duration plus delay.
	/// </summary>
	private IEnumerator DoTip(GameObject go)
	{
		AbstractWindowsManager.Instance.AddToQueue(go);
		TweenAlpha TA = go.transform.GetChild(0).GetComponent<TweenAlpha>();
		yield return new WaitForSeconds(TA.duration + TA.delay);
	}

	private static bool _ShouldShowUpdateProfilePrompt = true;

	/// <summary>
	/// All three arguments are ignored. Once the "UPDATE PROFILE" feature is unlocked, it only
	/// opens the profile prompt while the profile name is still "Player". The static flag limits
	/// the prompt to once per run.
	/// </summary>
	public void ShowLevelUp(int oldLvl, int newLvl, int reward)
	{
		if (FeatureLocker.IsFeatureUnlocked("UPDATE PROFILE", 9))
		{
			if ((App.Player.Properties.profile_name == "Player") && ShouldShowUpdateProfilePrompt)
			{
				ConnectionlessPopupManager.EnableWindow<UpdateProfilePopup>(130, true);
				ShouldShowUpdateProfilePrompt = false;
			}
		}
	}

	public void ShowInviteGroupPopup()
	{
		InviteGroupPopup.Activate();
	}

	private void UpdateProgressBar(float mSliderValue)
	{
		expBar.sliderValue = mSliderValue;
	}

	private void UpdateProgressLabel(float valueFrom)
	{
		if (this.hasLeveled)
		{
			// Percentage is floored to two decimals. For example, 37 of 80 gives 0.4625 × 10000 =
			// 4625, divided by 100 is 46.25%. A zero target yields infinity or NaN rather than an
			// exception.
			expProgress.text = (System.Math.Floor((double)(valueFrom / this.sliderOldTarget * 10000f)) / 100d).ToString("0.00") + "%"; 
		}
		else
		{
			expProgress.text = (System.Math.Floor((double)(valueFrom / this.sliderNewTarget * 10000f)) / 100d).ToString("0.00") + "%"; 
		}

		// Reaching the old target ends the first level-up phase. The bar drops to near empty and a
		// non-level-up tween runs from 0 to the stored new experience against the new target.
		if (valueFrom >= this.sliderOldTarget && this.hasLeveled)
		{
			this.hasLeveled = false;
			this.expBar.sliderValue = 0.01f;
			//Reset
			//Tween to new values
			this.SetExpBar(0, this.sliderNewTarget, this.sliderCurrentExp, this.sliderNewTarget, false);
			return;
		}
	}

	/// <summary>
	/// Runs as the bar tween's oncomplete callback and acts only if hasLeveled is still set at that
	/// moment. It then shows the level-up effect, refreshes the level label and, when clubs are
	/// unlocked, credits level-up club points.
	/// </summary>
	private void PlayFrictionlessLevelUp()
	{
		if(this.hasLeveled)
		{
			NGUITools.SetActive(levelUpEffect.gameObject, true);
			this.SetExpLevel(App.Player.level); 
		   
		    if(FeatureLocker.IsFeatureUnlocked("CLUBS", 8)){
                ClubScoreNotificationManager.ClubContribution(ClubManager.ClubPointsEarned_LevelUp, ContributionCondition.LEVEL_UP, false);
                ClubManager.contribute(ClubManager.ClubPointsEarned_LevelUp, ContributionCondition.LEVEL_UP);
            }
		}
	}

	/// <summary>
	/// Starts two parallel iTween value tweens on this object with the same duration. The first
	/// moves the bar fraction and the second moves the raw experience value shown by the label.
	/// </summary>
	private void DoProgressTweens(float valueFrom1, float valueTo1, float valueFrom2, float valueTo2)
	{
		Hashtable table1 = new Hashtable();
		table1.Add("name", "ProgressTween1");
		table1.Add("from", valueFrom1);
		table1.Add("to", valueTo1);
		table1.Add("time", this.progressMaxDelta);
		table1.Add("onupdate", "UpdateProgressBar");
		table1.Add("onupdateparams", valueFrom1);
		table1.Add("oncomplete", "PlayFrictionlessLevelUp");
		Hashtable table2 = new Hashtable();
		table2.Add("name", "ProgressTween2");
		table2.Add("from", valueFrom2);
		table2.Add("to", valueTo2);
		table2.Add("time", this.progressMaxDelta);
		table2.Add("onupdate", "UpdateProgressLabel");
		table2.Add("onupdateparams", valueTo2);

		iTween.ValueTo(base.gameObject, table1);
		iTween.ValueTo(base.gameObject, table2);
	}

	/// <summary>
	/// Level-up example: old 60/80 and new 20/100. The first phase runs the bar 0.75→1 and the
	/// label 60→80 (75%→100% of 80). UpdateProgressLabel then starts the second phase, bar 0→0.2
	/// and label 0→20 of 100. Without a level-up, 30/80 to 50/80 simply runs the bar 0.375→0.625.
	/// </summary>
	public void SetExpBar(float oldExp, float oldTargetExp, float newExp, float newTargetExp, bool levelUp)
	{
		hasLeveled = levelUp;
		float exp1 = 0;
		float exp2 = 0;

		float displayExp1 = 0;
		float displayExp2 = 0;

		sliderNewTarget = newTargetExp;

		if(levelUp)
		{
			sliderOldTarget = oldTargetExp;
			sliderCurrentExp = newExp;
			
			exp1 = oldExp/oldTargetExp;
			exp2 = 1f;
			
			displayExp1 = oldExp;
			displayExp2 = oldTargetExp;
		}
		else
		{
			sliderCurrentExp = oldExp;
			
			exp1 = (oldExp / oldTargetExp);
			exp2 = (newExp / newTargetExp);
			displayExp1 = oldExp;
			displayExp2 = newExp;			
		}
		
		DoProgressTweens(exp1, exp2, displayExp1, displayExp2);
	}

	public void SetExpLevel(int lvl)
	{
		currentLevel = lvl;
		expLevel.text = lvl.ToString();
	}

	/// <summary>
	/// Showing is immediate. Hiding with a delay first cancels any pending close and, if the prompt
	/// is already hidden, does nothing more; otherwise it schedules CloseTopUpChipsPrompt. Hiding
	/// with no delay is immediate.
	/// </summary>
	public void ShowTopUpChipsPrompt(bool isActive = true, float delay = 0f)
	{

		if (!isActive)
		{
			if (delay > 0f)
			{
				CancelInvoke("CloseTopUpChipsPrompt");
				if (!topUpChipsSlideDown.activeSelf)
					return;
				Invoke("CloseTopUpChipsPrompt", delay);
			}
			else
			{
				NGUITools.SetActive(topUpChipsSlideDown, false);
			}
		}
		else
		{
			NGUITools.SetActive(topUpChipsSlideDown, true);
		}
	}

	private void CloseTopUpChipsPrompt()
	{
    	NGUITools.SetActive(topUpChipsSlideDown, false);
	}

	public void SetChipAmount(decimal amount)
	{
		previousAmount = amount;
	}

    public void SetCountUpChipAmount(float amount)
    {
    }

	/// <summary>
	/// Tweens from the last stored amount to the new one, with both cast to float. Each update
	/// calls SetCountUpChipAmount, whose body is empty. On completion, FixChipAmount runs.
	/// </summary>
	public void CountUp(decimal currentAmount)
	{
        float count = 0f;
		Hashtable tween1 = new Hashtable();
		tween1.Add("name", "CountUp");
        tween1.Add("from", (float)previousAmount);
        tween1.Add("to", (float)currentAmount);
		tween1.Add("time", this.progressMaxDelta);
        tween1.Add("eastype", iTween.EaseType.linear);
        tween1.Add("ignoretimescale", true);
		tween1.Add("onupdate", "SetCountUpChipAmount");
        tween1.Add("onupdateparams", count);
        tween1.Add("oncomplete", "FixChipAmount");
        tween1.Add("oncompleteparams", (float)currentAmount);

		iTween.ValueTo(base.gameObject, tween1);
	}

    /// <summary>
    /// The amount argument is ignored. The baseline for the next count-up is recomputed as player
    /// credits minus the pending deductibles.
    /// </summary>
    public void FixChipAmount(float amount)
    {
		SetChipAmount(App.Player.credits - PlayerStatsUIDeductibles.credits);
    }


	public void SetRankUpReward(decimal amount)
	{
		rankUpEffect.SetAndUpdateLabel(amount);
	}

	public void OpenRankUpPopUp()
	{
		if (Blackjack.Instance.IsTournamentMode)
		{
			return;
		}
		rankUpEffect.OpenPopup();
	}

	public void SetRankDisplayInfo (decimal nextWin)
	{
		rankNextWin.text = nextWin.ToString("#,##0");
	}	
	
	public void UpdateHighScores(int score)
	{
		personalBestManager.HandleNewScore(score);
	}

	public void HideRankUpPopUp()
	{
		NGUITools.SetActive(rankUpEffect.gameObject, false);
	}

	public void SetBetMainLabel(int amount)
	{
		betMainLabel.text = amount.ToString("#,##0");
	}

	/// <summary>
	/// Passing true shows the button and dims the label to 0.3 alpha. Passing false hides the
	/// button and restores full alpha.
	/// </summary>
	public void SetDoubleBetGreyOut(bool isActive)
	{
        doubleBetButton.SetActive(isActive);
        doubleBetLabel.alpha = isActive ? 0.3f : 1f;
    }

    public void SetSideBetMainLabel(int amount) 
	{
		// Zero or negative amounts show the localized "none" text instead of a number.
		sideBetLabel.text = amount > 0 ? amount.ToString("#,##0") : Localization.Localize("none");
	}

	public void ShowInsurancePanel(bool val)
	{
		insurancePanel.SetActive(val);
	}

	/// <summary>
	/// PlaySwitch must run first because it fills sideBetTweens and sets their durations. When
	/// hiding, the panel deactivates after tween 0's 0.3 s plus 0.2 s, so 0.5 s. When showing, it
	/// activates after a zero wait.
	/// </summary>
	public void ShowSideBetPanel(bool isActive)
	{
		PlaySwitch(isActive); 
		if(!isActive){ 
			StartCoroutine(SideBetActive(sideBetTweens[0].duration + 0.2f, false)); 
		} else { 
			StartCoroutine(SideBetActive(0f, true)); 
		}
	}

	private void PlaySwitch(bool trueFalse) 
	{
		// Requires at least two UITweener components on sideBetPanel. Opening uses 0.5 s and 0.3
		// s, closing swaps them, and Play(false) runs every tween in reverse.
		if (sideBetTweens == null) sideBetTweens = sideBetPanel.GetComponents<UITweener>();
		sideBetTweens[0].duration = trueFalse ? 0.5f : 0.3f;
		sideBetTweens[1].duration = trueFalse ? 0.3f : 0.5f;
		for (int i = 0; i < sideBetTweens.Length; i++ ) { sideBetTweens[i].Play(trueFalse); }
	}

	public void showSideBetEffect(int amount)
	{
		// Amounts of zero or less leave the effect panel untouched.
		if (amount > 0)
		{
			sideBetEffectPanel.SetActive(true);
			sideBetEffectLabel.text = amount.ToString("#,##0");
		}
	}

	public void closeSideBetEffect()
	{
		// The panel is left at near-zero scale, so its next activation starts from that size.
		sideBetEffectPanel.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		sideBetEffectPanel.SetActive(false);
	}

	public void showInsuranceWinEffect(int amount)
	{
		insuranceWinEffectPanel.SetActive(true);
		insuranceWinEffectLabel.text = amount.ToString("#,##0");
	}

	public void closeInsuranceWinEffect()
	{
		insuranceWinEffectPanel.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		insuranceWinEffectPanel.SetActive(false);
	}

	private IEnumerator SideBetActive(float delay, bool isActive)
	{ 
		yield return new WaitForSeconds(delay); 
		sideBetPanel.SetActive(isActive);
	}

    /// <summary>
    /// Scores above 99,999,999 are clamped first. With example keys 1000 and 10000, a score of 2500
    /// picks the 10000 entry. If no entry qualifies, FirstOrDefault yields the element type's
    /// default.
    /// </summary>
    private ChipLayout.E_CHIP_COLOR getColorFromThreshold(decimal amt)
    {

        int max = 99999999;
        if(amt > max)
        {
            amt = max;
        }

        var color = chipColorThreshold.Where(p => p.Key >= amt).FirstOrDefault();
        return color.Value;
    }

	public void ShowChipScore(decimal totalScore)
	{
        StartCoroutine(yieldShowChipScore(totalScore, 2.0f));
	}
	
	/// <summary>
	/// Removing before re-adding restarts the popup if it is already queued. It shows "+" and the
	/// grouped score, for example "+1,250", with a chip sprite chosen by threshold, then dequeues
	/// after the delay. If either reference is missing, it only yields one frame.
	/// </summary>
	private IEnumerator yieldShowChipScore(decimal totalScore, float delay)
	{
		if (chipScoreEffect != null && chipScoreLabel != null)
		{
			AbstractWindowsManager.Instance.RemoveFromQueue(chipScoreEffect);
			AbstractWindowsManager.Instance.AddToQueue(chipScoreEffect);
			chipScoreLabel.text = "+" + totalScore.ToString("#,##0");
            chipScoreSprite.SetSprite(ChipLayout.getChipSpriteName(getColorFromThreshold(totalScore)));
			yield return new WaitForSeconds(delay);
			AbstractWindowsManager.Instance.RemoveFromQueue(chipScoreEffect);
		}
		else
		{
			yield return 0;
		}
	}

}
