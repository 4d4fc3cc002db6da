/*
 * Shows a limited-time bundle offer with its contents, prices and a countdown. setup picks the
 * bundle that matches the player's last purchase price, CycleLTO steps through all bundles, and a
 * global "buyLimitedTimePackage" event buys whichever bundle is current. The deadline is kept in
 * PlayerPrefs, so the countdown survives restarts and starts a new two-hour window only after the
 * saved one has passed.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.EpixCode.Util.Events;

public class LimitedTimePackage : MonoBehaviour {
	[Tooltip("Credits amount label")]
	public UILabel creditsLabel;
	[Tooltip("Powerups amount label")]
	public UILabel keysLabel;
	[Tooltip("Eggs amount label")]
	public UILabel eggsLabel;
	[Tooltip("Real money $ label")]
	public UILabel priceLabel;
	[Tooltip("Credits amount label")]
	public UILabel falsePriceLabel;
	[Tooltip("Expiration timer")]
	public UILabel expirationTimeLabel;

	/// <summary>
	/// CheckExpiration runs once every 30 Update calls instead of every frame.
	/// </summary>
	private const int frameSkipper = 30;
	private const int expiredTimeHours = 2;
	
	private System.DateTime expirationTime;
	private PurchaseModel purchasePackage;
	private int currentFrame = 1;
	private int currPackage = -1;

	public void Awake() 
	{
		EventExtension.AddGlobalEventListener(this, "buyLimitedTimePackage", new System.Action<IEventObject>(BuyBundle));
	}
	
	void Start()
	{
		setup();
	}

	void Update()
	{
		currentFrame++;
		
		if (currentFrame % frameSkipper == 0)
		{
			CheckExpiration();
			
			currentFrame =0;
		}
	}
	
	public void CheckExpiration()
	{
		// Once the deadline has passed, a new one two hours ahead is taken and saved.
		if(System.DateTime.Compare(System.DateTime.UtcNow, expirationTime) > 0)
		{
			expirationTime = getExpirationTime();
		}
		
		System.TimeSpan remainTime = expirationTime - System.DateTime.UtcNow;
		
		// Only the Hours component is shown, which is enough for a two-hour window.
		expirationTimeLabel.text = remainTime.Hours.ToString("00") 
									+ ":" 
									+ remainTime.Minutes.ToString("00") 
									+ ":" 
									+ remainTime.Seconds.ToString("00");
	}

	public void setup()
	{
		float price = App.Player.LastPurchasePrice;
		
		purchasePackage = StoreController.GetTargetPackageToPrice(Consumable.bundles, price);
		
		if (purchasePackage == null)
		{			
			// With no matching bundle, the labels keep their prefab text and purchasePackage stays
			// null.
			return;
		}
		
		SetLabels(purchasePackage);
	}
	
	public void CycleLTO()
	{
		List<PurchaseModel> packages = StoreController.TranslatePackages(Consumable.bundles);
		if(packages == null)
			return;
		
		// Wraps back to the first bundle after the last one. Starting from -1, the first call
		// picks index 0.
		currPackage = (currPackage >= packages.Count - 1) ? 0 : currPackage + 1;
		purchasePackage = packages[currPackage];
		
		SetLabels(purchasePackage);
	}
	
	private void SetLabels( PurchaseModel purchasePackage )
	{
		creditsLabel.text = purchasePackage.Credits.ToString(Game.intFormat);
		if(keysLabel!=null)
		{
			keysLabel.text = purchasePackage.Keys.ToString(Game.intFormat);
		}
		if(eggsLabel!=null)
		{
			eggsLabel.text = purchasePackage.Eggs.ToString(Game.intFormat);
		}
		falsePriceLabel.text = string.Format("${0} " + Localization.Localize("value_lower"), purchasePackage.FalsePrice.ToString());
		priceLabel.text = string.Format("${0}", purchasePackage.SalePrice.ToString());
		
		// This reads the saved deadline, so switching bundles does not restart a countdown that is
		// still running.
		expirationTime = getExpirationTime(); 
	}

	public System.DateTime getExpirationTime()
	{
		// now plus two hours is the default when nothing has been saved yet.
		System.DateTime now = System.DateTime.UtcNow.AddHours(expiredTimeHours);
		System.DateTime savedTime = System.DateTime.Parse(PlayerPrefs.GetString("limited_offer_time", now.ToString()));
		
		if(System.DateTime.Compare(System.DateTime.UtcNow, savedTime) > 0)
		{
			savedTime = now;
			PlayerPrefs.SetString("limited_offer_time", savedTime.ToString());
			PlayerPrefs.Save();
		}
		
		return savedTime;
	}

    public void BuyBundle(IEventObject obj)
    {
        App.Purchases.Purchase(purchasePackage.Id);
	}

	void OnDestroy()
	{
		EventExtension.RemoveGlobalEventListener(this, "buyLimitedTimePackage", new System.Action<Com.EpixCode.Util.Events.EpixEvents.EventObject>(BuyBundle));
	}
}
