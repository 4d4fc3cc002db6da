/*
 * Colours a widget, a renderer material or a camera background with the current level's theme
 * colour picked by colorTheme, scaling RGB by colorMultiply. Awake runs this once. It acts only in
 * the game scene and only when a current level exists. SetColor is public so it can be rerun. With
 * applyToParentButton set, it also derives the parent button's state colours.
 */
using UnityEngine;

/**
 * use me to set the colors of your menu buttons based on the machine theme colors
 * attach me to a UI widget or Sprite,
 * I will set the color to either a Sprite or a gameObject
 */

public class SetColorFromMachineTheme : MonoBehaviour {
	[Tooltip("Color theme setting, defined by the level (machine) in LevelManager")]
	public ColorTheme colorTheme;
	[Tooltip("Use the alpha that is already defined on the sprite or widget, ignore the alpha defined in the color theme")]
	public bool preserveAlpha = false;
	
	private UIWidget widget;
	
	[Tooltip("Multiply the color by this value, use this to get a brighter or darker shader of the color")]
	public float colorMultiply = 1.0f;
	[Tooltip("Apply to any parent button color scripts, this will set up the hover and disabled states to be simular to the selected color")]
	public bool applyToParentButton = true;
	
	public void Awake() {
		// Awake is still called on a disabled component, so this check is what skips the initial
		// colouring.
		if (!enabled) {
			return;
		}
		
		SetColor();
		
	}
	
	public void SetColor() {
		if (SlotsLiteGame.currentScene != SlotsLiteGame.GameScenes.game) {
			return;
		}

		if (LevelManager.CurrentLevel == null) {
			return;
		}

		Color color;
		switch(colorTheme) {
			case ColorTheme.ButtonColor:
				color = LevelManager.CurrentLevel.buttons;
				break;
			case ColorTheme.BackgroundColor:
				color = LevelManager.CurrentLevel.background;
				break;
			case ColorTheme.ReelColor:
				color = LevelManager.CurrentLevel.reelsBG;
				break;
			case ColorTheme.MachineLevelColor:
				color = LevelManager.CurrentLevel.machineLevelColor;
				break;
			case ColorTheme.SpinButtonColor:
				color = LevelManager.CurrentLevel.spinButtonColor;
				break;
			default:
				// Any theme value without a case here becomes magenta.
				color = Color.magenta;
				break;
		}

		UIWidget widget = this.GetComponent(typeof(UIWidget)) as UIWidget;
		if (widget) {
			if (preserveAlpha) {
				// Alpha is taken from the widget and is never multiplied. For example, theme
				// (0.4,0.2,0.1,1) with multiplier 1.5 and widget alpha 0.5 gives
				// (0.6,0.3,0.15,0.5).
				color.a = widget.color.a;
			}
			widget.color = new Color(color.r * colorMultiply, color.g * colorMultiply, color.b * colorMultiply, color.a);
		}
		if (this.renderer != null && this.renderer.material) {
			this.renderer.material.color = new Color(color.r * colorMultiply, color.g * colorMultiply, color.b * colorMultiply, color.a);
		}
		if (this.camera != null) {
			this.camera.backgroundColor = new Color(color.r * colorMultiply, color.g * colorMultiply, color.b * colorMultiply, color.a);
		}
		
		if (applyToParentButton && transform.parent != null) {
			UIButton uiButton = transform.parent.GetComponent(typeof(UIButton)) as UIButton;
			if (uiButton) {
				// The button state colours start from the unscaled theme colour; colorMultiply is
				// not applied to them.
				uiButton.disabledColor = HSBColor.ChangeHSB(color, 0, 0.9f, 0.6f);
			}
				
			UIButtonColor colorButton = transform.parent.GetComponent(typeof(UIButtonColor)) as UIButtonColor;
			if (colorButton) {
				colorButton.hover = HSBColor.ChangeHSB(color, 0, 1.5f, 1.5f);
				colorButton.pressed = HSBColor.ChangeHSB(color, 0.05f, 1.5f, 1.5f);
			}
		}
					
	}
	
	void OnEnable() {
	}
	
}
