/*
 * Popup for a credit gift plus its VIP bonus. SetData fills the labels and stores the total, and
 * CollectReward pays that total to the player, saves, refreshes stats and plays the close
 * animation. SetData must run first, or totalAmount stays zero.
 */
using UnityEngine;

public class VIPGiftPopup : ConnectionlessPopupSingleton<VIPGiftPopup>
{
    [SerializeField]
    private UILabel giftAmountLabel ;

    [SerializeField]
    private UILabel vipAmountLabel ;

    [SerializeField]
    private UILabel totalAmountLabel ;

    [SerializeField]
    private UILabel vipDescLabel;

    [SerializeField]
    private PopupCloseAnimation closeAnimator;

    // member vars
    private int totalAmount;
    private StatViewReplicator statViewDisplay;

    private void Awake()
    {
        statViewDisplay = GetComponent<StatViewReplicator>();
    }

    public void SetData( int giftCredit )
    {
        giftAmountLabel.text = giftCredit.ToString( "##,##0" );

        // The returned value is added to the gift as a credit amount, so a gift of 1000 with 200
        // returned gives a total of 1,200.
        int vipAmountPercent = VipHandler.Instance.GetAdditionalAmountByAmount( giftCredit, false );
        vipAmountLabel.text = vipAmountPercent.ToString( "##,##0" );

        totalAmount = giftCredit + vipAmountPercent;
        totalAmountLabel.text = totalAmount.ToString("##,##0");

        // The purchase percent is a fraction scaled by 100 for display, so 0.25 shows as 25.
        vipDescLabel.text = string.Format( Localization.Localize( "vip_bonus_with_variable_upper", "(VIP {0} BONUS +{1}%)" ),
                                          VipHandler.Instance.GetVIPLevel( -1 ).ToString( "##,##0" ), (VipHandler.Instance.GetPurchasePercentWithoutFirst( -1 ) * 100f).ToString( "##,##0" ) );
    }

    private void CollectReward()
    {
        // Shows the stat view before the player is credited, so the stats are visible while they
        // update.
        statViewDisplay.SetStatViewActive( true, true );
        App.Player.AddCredits( totalAmount );

        App.Player.SaveState();
        NotificationCenter.DefaultCenter.PostNotification( this, "UpdatePlayerStats" );

        if ( closeAnimator )
        {
            closeAnimator.DoCloseAnimation( true );
        }

        VipRecognitionFriday.HandleCollected();
    }
}
