/*
 * Shows a dialog for buying access to a location and handles its unlock button. SetUnlockWindow
 * must run first: it stores the location name and level and fixes the price at 2500 credits. When
 * the button is pressed and the player has enough credits, the price is paid and the
 * unlocked_<location> stat is set and saved. The matching level button is then unlocked and
 * centred. Otherwise the out-of-credits popup opens. Either way the dialog closes.
 */
using System;
using UnityEngine;

public class UnlockLocationDialog : MonoBehaviour
{
	public UISprite gameLogoSprite;
	public UILabel priceLabel;
	public UILabel unlockLevelLabel;
	public UICenterOnTarget centerOnTarget;
	
	private OutOfCreditsMessage outOfCreditsMessage
	{
		get
		{
			return ConnectionlessPopupManager.GetWindow<OutOfCreditsMessage>();
		}
	}	
	
	private string location = String.Empty;
    
	private int price;
	private int unlockLevel;
	
	private LevelManager levelManager;

	public void SetUnlockWindow(string locationName, int level)
	{
		levelManager = FindObjectOfType(typeof(LevelManager)) as LevelManager;
		location = locationName;
		price = 2500;
		unlockLevel = level;
		
		Debug.Log("price for " + locationName + " unlock is " + price + " at level " + unlockLevel);
		
		// The location name doubles as the sprite name for the logo.
		gameLogoSprite.spriteName = locationName;
		priceLabel.text = price.ToString(SlotsLiteGame.numberFormat);
		unlockLevelLabel.text = unlockLevel.ToString();
	}
		
	public void OnUnlockButtonPress()
	{
		if(App.Player.credits >= price)
		{
			Debug.Log("Purchasing location unlock " + location + " for " + price + " credits");
			App.Player.AddCredits(-price);
			App.Player.playerStats["unlocked_" + location] = 1;
			App.Player.SaveState();
			NotificationCenter.DefaultCenter.PostNotification(null, "UpdatePlayerStats");
			
			ButtonLevelLoader button = null;
			// The button is matched by comparing its level name with the stored location string.
			ButtonLevelLoader[] buttons = FindObjectsOfType(typeof(ButtonLevelLoader)) as ButtonLevelLoader[];
			foreach(ButtonLevelLoader b in buttons)
			{
				if(b.GetLevelName() == location)
				{
					button = b;
					break;
				}
			}
	
			// Both the button and centerOnTarget are needed for the visual unlock; the purchase
			// itself is already saved above.
			if(button != null && centerOnTarget != null)
			{
				button.UnlockNow(1f);
				centerOnTarget.RecenterOnGameObject(button.gameObject);
			}
				
			NGUITools.SetActive(this.gameObject, false);
		}
		else
		{
			Debug.Log("Not enough credits to unlock location " + location + " for " + price + " credits");
			
			//show out of credits popup
			NGUITools.SetActive(outOfCreditsMessage.gameObject, true);			
			NGUITools.SetActive(this.gameObject, false);
		}
	}
}
