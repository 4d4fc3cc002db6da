/*
 * Button widget that takes its colors from the game's color theme based on its chosen style, keeps
 * its collider matched to its size, and creates a background sprite to act as the UIButton's tween
 * target when none is assigned. Setting a color by hand through SetColor switches the style to
 * None, and the hover and disabled tints are then derived from that color.
 */
using UnityEngine;
[RequireComponent(typeof(UIButton))]
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(UIButtonScale))]
[ExecuteInEditMode]
public class NiceButton: NiceWidget
{

	public enum ButtonStyle 
	{
		[EnumLabel("None (Manual)")]
		None,
		[EnumLabel("Default")]
		Default,
		[EnumLabel("Secondary")]
		Secondary,
		[EnumLabel("Important ($)")]
		Important,
		[EnumLabel("Subtle (Window Color)")]
		Subtle
	}

	[SerializeField]
	[HeaderTitle("NICE","BUTTON")]
	string header;

	UISprite _background;
	/// <summary>
	/// Resolved once through GetBackground and cached, so later reads return the same sprite.
	/// </summary>
	public override UISprite background {
		get {
			if( _background == null )
			{
				_background = GetBackground();
			}
			return _background;
		}
	}
	UIButton _button;
	public UIButton button 
	{
		get 
		{
			if( !_button )
			{
				_button = GetComponent<UIButton>();
			}
			return _button;
		}
	}
	/**
	Button-specific: the set of settings to apply (Default, Important, etc)
	**/
	[EnumLabel("Button Style")]
	public ButtonStyle buttonStyle = ButtonStyle.Default;

	protected void Start()
	{
		base.Start();
		ToggleLabel(useLabel);
	}
	
	/// <summary>
	/// A None style leaves the setting at GameColorThemeSettings.None, and Subtle uses the window
	/// color rather than a button color.
	/// </summary>
	public override void UpdateColorTheme ()
	{
		GameColorTheme.GameColorThemeSettings colorThemeSetting = GameColorTheme.GameColorThemeSettings.None;
		switch( buttonStyle )
		{
			case ButtonStyle.Default:
				colorThemeSetting = GameColorTheme.GameColorThemeSettings.ButtonDefault;
				break;
			case ButtonStyle.Important:
				colorThemeSetting = GameColorTheme.GameColorThemeSettings.ButtonImportant;
				break;
			case ButtonStyle.Secondary:
				colorThemeSetting = GameColorTheme.GameColorThemeSettings.ButtonSecondary;
				break;
			case ButtonStyle.Subtle:
				colorThemeSetting = GameColorTheme.GameColorThemeSettings.Window;
				break;
		}
		ApplyColorTheme(colorThemeSetting );
	}

	public override void OnSizeChange ()
	{
		base.OnSizeChange ();
		UpdateCollider();
	}

	public override void UpdateOverlay ()
	{
		useBevelOverlay = GameColorTheme.currentGameColorTheme.useButtonBevelOverlay;		
		base.UpdateOverlay ();
	}
	/// <summary>
	/// Scales red, green and blue but keeps alpha, so 0.5 turns (0.8, 0.6, 0.4, 1) into (0.4, 0.3,
	/// 0.2, 1).
	/// </summary>
	public void SetColor(float multValue)
	{
		
		SetColor(new Color(background.color.r*multValue,background.color.g*multValue,background.color.b*multValue,background.color.a));
	}
	public void SetColor(Color color)
	{
		buttonStyle = ButtonStyle.None;
		button.defaultColor = color;
		// Multiplying a Color scales all four channels, so the disabled tint also takes 80 percent
		// of the alpha and hover takes 120 percent.
		button.disabledColor = color*0.8f;
		button.hover = color*1.2f;

		base.SetColor(color);
	}


	protected override UISprite GetBackground ()
	{
		if( button.tweenTarget == null )
		{
			button.tweenTarget = MakeDefaultSprite(10,180,80);
			if( button.tweenTarget == null )
				Debug.LogError("Unable to make default sprite.");
		}
		return button.tweenTarget.GetComponent<UISprite>();
	}
}
