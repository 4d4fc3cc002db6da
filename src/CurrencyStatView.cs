/*
 * Shows one of the player's currency balances as a ticking label inside a sized trough, with an
 * optional more button. Awake sizes the trough, applies the currency sprite, subscribes to the
 * UpdatePlayerStats and OnServerDataReceived notifications in play mode, shows the value
 * instantly, then lays out the button and the label width. Later notifications tick the label up
 * unless holdDisplayValue is set, and releasing the hold through HoldDisplayValue(false) forces a
 * refresh. The view hides itself when its currency is not among the store's available purchases.
 * In edit mode it shows placeholder text instead.
 */
using UnityEngine;
using System.Linq;

[ExecuteInEditMode]
public class CurrencyStatView : MonoBehaviour {	
	[System.Serializable]
	public class UISetup {
		public ButtonOpenStore moreButton;
		public UISprite trough;
		public TickUpLabel tickLabel;
		public UILabel label;
		public VariableGameBasedSprite currencySprite;
	}
	
	public VariableGameBasedSprite.VariableSpriteType currency;
	/// <summary>
	/// Holds the currency that was last applied, so Update can detect a change made in the
	/// inspector or by a script and apply the sprite again.
	/// </summary>
	private VariableGameBasedSprite.VariableSpriteType lastCurrency;
	
	/// <summary>
	/// While this is true, notifications and OnEnable leave the label untouched, so other code
	/// decides when the new value appears.
	/// </summary>
	private bool holdDisplayValue;
	
	[SerializeField] private bool moreIsPlus;
	
	[SerializeField] private UISetup UI;
	[SerializeField] private float width = 100;
	[SerializeField] private float height = 49;
	public bool showMoreButton = true;

	/// <summary>
	/// Horizontal space reserved for the more button: 45 for a plus-style button, 108 otherwise.
	/// </summary>
	float MORE_BUTTON_WIDTH {
		get {
			return moreIsPlus ? 45 : 108;
		}
	}
	
	public float GetTickTimeLeft()
	{
		return UI.tickLabel.GetCountUpTimeLeft();
	}

	void Awake()
	{
		// set trough size
		UI.trough.transform.localScale = new Vector3(width, height, 1);
		
		// update to set sprite
		UpdateCurrency();
		
		// observe player updates
		if (Application.isPlaying)
		{
			// Subscribes only in play mode, because ExecuteInEditMode also runs Awake in the
			// editor.
			NotificationCenter.DefaultCenter.AddObserver(this, "UpdatePlayerStats");
			NotificationCenter.DefaultCenter.AddObserver(this, "OnServerDataReceived");
		}
		
		// initial update to player values
		RefreshLabel(TickUpLabel.TickOptions.Instant);
		
		UpdateMoreButton();
		UpdateTrough();
	}

	void OnEnable()
	{
		if (!holdDisplayValue)
		{
			// refresh
			RefreshLabel(TickUpLabel.TickOptions.Instant);
		}
	}

	/// <summary>
	/// Also runs in edit mode, so changing currency in the inspector updates the sprite and the
	/// preview text right away.
	/// </summary>
	void Update()
	{
		// handle dynamic currency changing
		if (currency != lastCurrency)
		{
			UpdateCurrency ();
		}
	}
	
	private void UpdateCurrency()
	{
		// set sprite
		UI.currencySprite.ChangeSprite(currency, 1);
		lastCurrency = currency;
		
		UI.tickLabel.useMetricDisplay = false;
		
		// edit-mode dummy values
		if (Application.isEditor && !Application.isPlaying)
		{
			UpdateLabelPreview();
		}
	}
	
	/// <summary>
	/// Sets the hold without refreshing. HoldDisplayValue refreshes when the hold is released.
	/// </summary>
	public void SetHoldDisplayValue(bool held)
	{
		holdDisplayValue = held;
	}
	
	public void HoldDisplayValue(bool held)
	{
		holdDisplayValue = held;
		if (!held)
		{
			// Passing null is harmless because UpdatePlayerStats ignores its argument.
			UpdatePlayerStats(null);
		}
	}

	private void OnServerDataReceived(Notification notification)
	{
		UpdatePlayerStats(notification);
	}
	
	private void UpdatePlayerStats(Notification notification)
	{
		if (!holdDisplayValue)
		{
			// refresh
			RefreshLabel(TickUpLabel.TickOptions.TickUpOnly);
		}
	}
	
	/// <summary>
	/// Does nothing outside play mode. Awake and OnEnable pass Instant to show the value at once;
	/// notifications pass TickUpOnly.
	/// </summary>
	private void RefreshLabel(TickUpLabel.TickOptions tickOptions)
	{
		if (!Application.isPlaying)
			return;
		
		// disable display if currency is not availiable
		bool active = false;
		// The view stays active only if some available purchase converts to this view's sprite
		// type. An empty purchase list hides it.
		foreach (Consumable type in App.StoreConfig.availablePurchases)
			if (currency == VariableGameBasedSprite.ConvertConsumableToSpriteType(type))
		    	active = true;
		NGUITools.SetActive(gameObject, active);
		
		// refresh with proper values
		Player player = App.Player;
		switch(currency)
		{
		case VariableGameBasedSprite.VariableSpriteType.credits:
			UI.tickLabel.TickTo(player.credits, Game.intFormat, tickOptions);
			break;
		case VariableGameBasedSprite.VariableSpriteType.eggs:
			UI.tickLabel.TickTo(player.Properties.Eggs.Count, "n0", tickOptions);
			break;
		case VariableGameBasedSprite.VariableSpriteType.keys:
			UI.tickLabel.TickTo(player.Properties.keys, "n0", tickOptions);
			break;
		case VariableGameBasedSprite.VariableSpriteType.powerups:
			// Powerups always display 0.
			UI.tickLabel.TickTo(0, "n0", tickOptions);
			break;
		default:
			Debug.LogError("currency not implmented for display: " + currency.ToString());
			break;
		}
	}
	
	private void UpdateTrough()
	{
		// resize trough
		UI.trough.transform.localScale = new Vector3(width, height, 1);
		
		// recalculate labels
		if (UI.trough.transform.hasChanged)
		{
			// The label width is the trough width minus a tenth of width and the reserved button
			// space, scaled by the inverse of this object's x scale. For example, with width 100,
			// scale x 1 and a plus button, (100 - 10 - 45) * 1 gives a line width of 45.
			UI.label.lineWidth = (int)((UI.trough.transform.localScale.x - (width / 10) * (1f / transform.localScale.x) - (showMoreButton ? MORE_BUTTON_WIDTH :  0)) * (1f / transform.localScale.x));
		}
	}
	
	private void UpdateMoreButton()
	{
		// Skips layout only when there is no button and none is wanted.
		if (UI.moreButton == null && !showMoreButton)
			return;
		
		// from the center
		float moreButtonPadding = 8;
		
		if (UI.moreButton == null)
		{
			Debug.LogError("UI.moreButton is null");
		}
		
		if (UI.moreButton.button == null)
		{
			Debug.LogError("UI.moreButton.button is null");
		}

		// set size
		UI.moreButton.button.tweenTarget.transform.localScale = new Vector3(UI.moreButton.button.tweenTarget.transform.localScale.x, height, 1);    
		    
		// set position
		if (!showMoreButton && UI.moreButton.gameObject.activeSelf)
		{
			// Both branches reset the label position in the same way and differ only in the
			// button's active state. Nothing changes when the button already matches
			// showMoreButton.
			NGUITools.SetActive(UI.moreButton.gameObject, false);
			UI.label.transform.localPosition = new Vector3(-moreButtonPadding, UI.label.transform.localPosition.y, 1);
			UI.label.panel.Refresh();
		}
		else if (showMoreButton && !UI.moreButton.gameObject.activeSelf) 
		{
			NGUITools.SetActive(UI.moreButton.gameObject, true);
			UI.label.transform.localPosition = new Vector3(-moreButtonPadding, UI.label.transform.localPosition.y, 1);
			UI.label.panel.Refresh();
		}
	}

	/// <summary>
	/// Edit-mode placeholder text that suggests the width of a typical value. An unlisted currency
	/// shows 0.
	/// </summary>
	private void UpdateLabelPreview()
	{
		string previewString = "0";
		
		switch(currency)
		{
		case VariableGameBasedSprite.VariableSpriteType.credits:
		  previewString = "0,000,000.00";
		  break;
		case VariableGameBasedSprite.VariableSpriteType.keys:
		  previewString = "00";
		  break;
		case VariableGameBasedSprite.VariableSpriteType.eggs:
		  previewString = "00";
		  break;
		case VariableGameBasedSprite.VariableSpriteType.powerups:
		  previewString = "00";
		  break;
		}
		
		UI.label.text = previewString;
	}
}
