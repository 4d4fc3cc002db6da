/// This class displays the bonus collect pop-up.
using UnityEngine;
using System.Collections;

public class BonusCollectPopUp : MonoBehaviour
{
    public GameObject welcomeBanner;
    public ParticleSystem bonusStars;
    public GameObject loginGroup;
    public UILabel loginBonusAmountLabel;
    public GameObject VIPGroup;
    public UILabel VIPBonusAmountLabel;
    public UILabel VIPLevelLabel;
    public GameObject moreGamesGroup;
    public UILabel moreGamesBonusAmountLabel;
    public UILabel moreGamesInstallLabel;
    public GameObject tapBonusGroup;
    public UILabel tapBonusAmountLabel;
    public UILabel totalBonusAmountLabel;
    public DynamicCountdownLabel loginBonusTimerLabel;
    public DynamicCountdownLabel moreGamesBonusTimerLabel;
    [SerializeField]
    private StatViewReplicator statViewReplicator;
    /// <summary>
    /// Sum of every bonus on offer; UpdateLabels rebuilds it from zero and CollectBonus pays
    /// exactly this value, so a refresh must come before collecting.
    /// </summary>
    private decimal total = 0;
    /// <summary>
    /// Tap-earned credits from SetTapForCredits; they stay in the total across refreshes until
    /// CollectBonus sets them back to zero.
    /// </summary>
    private int savedTaps = 0;
    private bool hasCollectedTapWIns = false;
    /// <summary>
    /// Frame counter that lets Update poll the bonus sources only on every 30th frame.
    /// </summary>
    private int timer = 0;
    private bool readyToCollect = false;

    public LoginBonusCloseAnimation loginBonusAnimation;

    private static bool hasShown = false;

    /// <summary>
    /// Recomputes total from the tap credits, the login bonus with its VIP share and the more-games
    /// bonus, showing each group only when its bonus is collectable and its countdown label
    /// otherwise.
    /// </summary>
    public void UpdateLabels()
    {
        total = 0;
        total += savedTaps;
        VIPLevelLabel.text = string.Format(Localization.Localize("level_with_vip_percent_lower", "Level {0} (+{1}%)"), VipHandler.Instance.GetVIPLevel().ToString(), (VipHandler.Instance.GetLoginBonusPercentByLevel() * 100f).ToString());
        if (GeneralBonusCollectWindow.GetCollectState() == true)
        {
            NGUITools.SetActive(loginGroup.gameObject, true);
            NGUITools.SetActive(loginBonusTimerLabel.gameObject, false);
            NGUITools.SetActive(VIPGroup.gameObject, true);

            // The VIP share is the level percent times the base login bonus; with 0.5 and 1000 the
            // labels read 500 and 1000 and total grows by 1500.
            var vipbonus = VipHandler.Instance.GetLoginBonusPercentByLevel() * GeneralBonusCollectWindow.CreditsBonus;
            VIPBonusAmountLabel.text = vipbonus.ToString(Game.intFormat);
            loginBonusAmountLabel.text = GeneralBonusCollectWindow.CreditsBonus.ToString(Game.intFormat);

            total += GeneralBonusCollectWindow.CreditsBonus;
            // The VIP amount reaches the decimal total by being formatted to text and parsed back.
            total += decimal.Parse(vipbonus.ToString());
        }

        else
        {
            NGUITools.SetActive(loginGroup.gameObject, false);
            NGUITools.SetActive(loginBonusTimerLabel.gameObject, true);
            NGUITools.SetActive(VIPGroup.gameObject, false);
        }

        moreGamesInstallLabel.text = Localization.Localize("install_games_upper") + " " + MoreGamesBonusManager.GamesInstalledRatio;

        if (MoreGamesBonusManager.CanCollect == true)
        {
            NGUITools.SetActive(moreGamesBonusTimerLabel.gameObject, false);
            NGUITools.SetActive(moreGamesGroup.gameObject, true);
            moreGamesBonusAmountLabel.text = MoreGamesBonusManager.GetTotalBonus().ToString(Game.intFormat);

            total += MoreGamesBonusManager.GetTotalBonus();
        }

        else
        {
            NGUITools.SetActive(moreGamesBonusTimerLabel.gameObject, true);
            NGUITools.SetActive(moreGamesGroup.gameObject, false);
        }

        // The tap row appears only when there are saved tap credits; SetTapForCredits has already
        // written its amount label.
        if (savedTaps > 0)
        {
            NGUITools.SetActive(tapBonusGroup, true);
        }

        else
        {
            NGUITools.SetActive(tapBonusGroup, false);
        }

        statViewReplicator.SetStatViewActive(total > 0, false);
        totalBonusAmountLabel.text = total.ToString(Game.intFormat);
        readyToCollect = false;
    }

    public void ToggleBonusStars(bool b)
    {
        NGUITools.SetActive(bonusStars.gameObject, b);
    }

    /// <summary>
    /// Stores the tap credits and rebuilds the labels so they join the total at once.
    /// </summary>
    public void SetTapForCredits(int taps)
    {
        tapBonusAmountLabel.text = taps.ToString(Game.intFormat);
        savedTaps = taps;
        UpdateLabels();
    }

    /// <summary>
    /// Each opening refreshes the amounts and posts ShownPopup true; DeactivateWindow posts the
    /// same notification with false.
    /// </summary>
    void OnEnable()
    {
        UpdateLabels();
        MoreGamesBonusManager.Instance.OpportuneRefresh();

        NotificationCenter.DefaultCenter.PostNotification(this, "BonusCollectShownPreviously", new System.Collections.Hashtable { { "ShownPopup", true } });
    }

    void Update()
    {
        // Every 30 frames, while readyToCollect is false, refreshes the labels if the login or
        // more-games bonus has become collectable.
        if (++timer % 30 == 0 && readyToCollect == false)
        {
            if (GeneralBonusCollectWindow.GetCollectState() || MoreGamesBonusManager.CanCollect)
            {
                readyToCollect = true;
                UpdateLabels();
            }
        }
    }

    /// <summary>
    /// Marks each available bonus as taken, pays the precomputed total once, saves the player, then
    /// closes the window.
    /// </summary>
    void CollectBonus()
    {
        if (GeneralBonusCollectWindow.GetCollectState())
        {
            GeneralBonusCollectWindow.BonusCollected();
            GeneralBonusCollectWindow.setDailyGoalFlag();
            if (FeatureLocker.IsFeatureUnlocked("CLUBS", 8))
                ClubManager.contribute(ClubManager.ClubPointsEarned_CollectBonus, ContributionCondition.BONUS_COLLECT, true);
        }
        if (MoreGamesBonusManager.CanCollect)
        {
            MoreGamesBonusManager.CanCollect = false;
        }

        App.Player.AddCredits(total);
        App.Player.SaveState();
        savedTaps = 0;

        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");

        NotificationCenter.DefaultCenter.PostNotification(this, "OnBonusCollected");

        ConnectionlessPopupManager.EnableWindow<LimitedTimePackage>(130, true);

        // Without a close animation the window is deactivated directly; otherwise the animation is
        // told whether any credits were granted.
        if (loginBonusAnimation == null)
        {
            DeactivateWindow();
        }

        else
        {
            loginBonusAnimation.DoCloseAnimation(total > 0);
        }

        NGUITools.SetActive(welcomeBanner, false);
        // The reset comes after the animation call because that call reads total for its argument.
        total = 0;
        hasCollectedTapWIns = true;
        readyToCollect = false;
        ToggleBonusStars(false);
    }

    void DeactivateWindow()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
        NGUITools.SetActive(gameObject, false);

        NotificationCenter.DefaultCenter.PostNotification(this, "BonusCollectShownPreviously", new System.Collections.Hashtable { { "ShownPopup", false } });
    }

    /// <summary>
    /// Invoke finds DeactivateWindow by name, so renaming that method breaks this delayed close.
    /// </summary>
    public void DelayDeactivateWindow(float delay)
    {
        Invoke("DeactivateWindow", delay);
    }
}
