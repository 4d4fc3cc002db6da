using UnityEngine;

public class OOCFlow : MonoBehaviour
{
    public const int priority_OutOfCreditsMessage = 10;
    public const int priority_StoreQueuePlaceHolder = 12;
    public const int priority_SalesTrigger = 11;

    // New OOC Flow
    public const string WhaleFlow = "WhaleFlow";
    public const string PurchaserFlow = "PurchaserFlow";
    public const string NonPurchaserFlow = "NonPurchaserFlow";

    [SerializeField]
    private bool logDebug = false;

    private static OOCFlow instance;

    private bool ShowAd = false;
    private bool showDisplayAd = false;
    public bool ShowDisplayAd { get { return showDisplayAd; } }

    private bool OOCFlowWaitingForStoreClose = false;

    private decimal initialPlayerAmount;

    // IF OOC ANYWHERE IS CURRENTLY HAPPENING, NO ONE ELSE ELSE CAN BEGIN!
    protected bool showing = false;

    public static OOCFlow Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<OOCFlow>();
            }
            return instance;
        }
    }

    public static bool Showing
    {
        get
        {
            if (Instance == null) return false;
            return Instance.showing;
        }
    }

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnStoreClose");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnSalesClosed");
    }

    public static void Show()
    {
        if (null == Instance) return;

        // Bail out if we're already showing OOC!
        if (Instance.showing) return;

        // Set flag that we're showing OOC now!
        Instance.showing = true;

        // Wait until see special offers popup is shown
        // before showing out of credits popup from connection error
        ConnectionlessPopupManager.EnableWindow<OutOfCreditsMessage>(priority_OutOfCreditsMessage, true);

        // If player has a consolation award, and is a purchaser
        if (ConsolationAward.TryShowConsolation())
        {
            Log("CS: Purchaser is Whale with consolation. Aborting.");

            Instance.showing = false;
            return;
        }

        if (null == Instance) return;

        // Keep track of initial amount when OOC occured
        Instance.initialPlayerAmount = App.Player.credits;

        // Figure out which flow to show based on player state
        string show_flow = FlowToShow();

        Log("CS: FLOW TO SHOW= " + show_flow);

        if (show_flow == NonPurchaserFlow)
        {
            Instance.showDisplayAd = true;
        }

        // If no purchase occurs, flag: OOCFlowWaitingForStoreClose = true;
        Instance.OOCFlowWaitingForStoreClose = true;
    }

    // Normally called because Store Close, but may also be called
    // because sales or extra popup has been sent to the queue.
    private void OnStoreClose()
    {
        if (App.Player.credits > this.initialPlayerAmount)
        {
            // Successful purchase! Cancel flow!
            // 1st OOC flow is CANCELED if player made a purchase!
            CancelFlow();
            return;
        }
        
        if (OOCFlowWaitingForStoreClose)
        {
            // IF player does not make purchase (expected result)...
            Log("CS: Showing network bonus prompt");
            if (MoreGamesBonusManager.CanShowMoreGames)
            {
                ConnectionlessPopupManager.EnableWindow<MoreGamesPopup>(0, true);
            }
            OOCFlowWaitingForStoreClose = false;
        }

        showing = false;
    }

    private void OnSalesClosed()
    {
        if (App.Player.credits > this.initialPlayerAmount)
        {
            // Successful purchase! Cancel flow!
            // 1st OOC flow is CANCELED if player made a purchase!
            CancelFlow();
            return;
        }
    }


    public void DisplayAd()
    {
        // DISPLAY AD WHEN SALES CLOSE/POPUP NON-PURCHASER OOC
        Log("CS: ON STORE CLOSE OOC showDisplayAd=" + showDisplayAd + " !IsPurchaser()=" + !AdsWrapper.IsPurchaser());
        if (showDisplayAd == true && !AdsWrapper.IsPurchaser())
        {
            showDisplayAd = false;

            // Non-purchasers only get draw-free ads!
            Log("CS: Showing an ad!");
            AdsWrapper.ShowInterstitial(InterstitialContext.OOCFLOW);
        }
    }

    public void CancelFlow()
    {
        showDisplayAd = false;
        OOCFlowWaitingForStoreClose = false;
        showing = false;
    }

    public static string FlowToShow()
    {
        if (AdsWrapper.IsPurchaser() == false)
        {
            return NonPurchaserFlow;
        }
        else
        {
            return PurchaserFlow;
        }
    }

    private static bool IsFirstTimer()
    {
        return (GetTimesGoneOOC() == 0 && App.Player.TotalPurchase <= 0);
    }

    private static int GetTimesGoneOOC()
    {
        return PlayerPrefs.GetInt("times_ooc", 0);
    }

    private static int IncrementTimesOOC()
    {
        int times_ooc = 0;

        if (PlayerPrefs.HasKey("times_ooc"))
        {
            times_ooc = PlayerPrefs.GetInt("times_ooc");
            times_ooc++;
            PlayerPrefs.SetInt("times_ooc", times_ooc);
        }
        else
        {
            PlayerPrefs.SetInt("times_ooc", 1);
        }

        PlayerPrefs.Save();
        return times_ooc;
    }

    private static void Log(string message)
    {
        if (Instance.logDebug)
        {
            Debug.LogError(message, Instance.gameObject);
        }
    }
}
