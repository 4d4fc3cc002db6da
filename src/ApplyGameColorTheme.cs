/*
 * Colors the NGUI label, widget and button on its object from the current game color theme, in
 * edit mode as well. A label takes the theme's text color setting with its effect, and the method
 * stops there. Otherwise a widget takes a theme color, optionally as a two-color gradient, and can
 * have its sprite name and, for bevel overlays, its stretch offsets set from the theme. A button
 * then gets derived default, disabled, hover and pressed colors. ApplyColorTheme runs on awake and
 * is called again after other code changes the public settings.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ApplyGameColorTheme : MonoBehaviour
{
    [Tooltip("Apply this color to widgets and text on this GameObject")]
    public GameColorTheme.GameColorThemeSettings applyColor;
    [Tooltip("Use the alpha that is already defined on the sprite or widget, ignore the alpha defined in the color theme")]
    public bool preserveAlpha = false;
	[Tooltip("If unchecked, will get max font size from text settings rather than what is on the label")]
	public bool preserveMaxFontSize = false;
    [Tooltip("Sets the sprite to the appropriate sprite (button, window) when possible")]
    public bool setSprite = false;
    [Tooltip("Multiply the color by this value, use this to get a brighter or darker shader of the color")]
    public float colorMultiply = 1.0f;
    [Tooltip("Use a secondary color and apply as a gradient. Set to None to disable gradients (default)")]
    public GameColorTheme.GameColorThemeSettings gradientColor = GameColorTheme.GameColorThemeSettings.None;
    public UIWidget.E_Direction gradientDirection = UIWidget.E_Direction.Horizontal;
    [Tooltip("Multiply the gradient color by this value, use this to get a brighter or darker shader of the gradient")]
    public float gradientColorMultiply = 1.0f;

	private UIStretch overlayStretch;

    /// <summary>
    /// Remembers the last sprite name written, so the sprite is only reassigned when the theme asks
    /// for a different one.
    /// </summary>
    private string lastSpriteUsed = string.Empty;

    private GameColorTheme currentTheme = null;
    /// <summary>
    /// The getter reloads the cached field from the static current theme on every read.
    /// ApplyColorTheme reads CurrentTheme once for its null check and then uses the field directly,
    /// so that check is what refreshes it.
    /// </summary>
    public GameColorTheme CurrentTheme { 
        get
        {
            currentTheme = GameColorTheme.currentGameColorTheme;

            return currentTheme;
        }

        set
        {
            currentTheme = value;
        }
    }

    void Awake()
    {
        ApplyColorTheme();
    }

    public void ApplyColorTheme()
    {
        if (!enabled)
        {
            return;
        }

        if (CurrentTheme == null)
        {
            Debug.LogWarning("No current color theme for " + gameObject.name + " in game " + App.Config.gamePathName);
            return;
        }

        // None makes this component apply nothing, which is how NiceWidget.SetColor stops the
        // theme from overriding a direct color.
        if (applyColor == GameColorTheme.GameColorThemeSettings.None)
        {
            return;
        }

		bool isGradient = gradientColor != GameColorTheme.GameColorThemeSettings.None;

        UILabel label = gameObject.GetComponent<UILabel>();
        
        if (label)
        {
            GameColorTheme.TextColorSetting setting = currentTheme.GetTextColorSetting(applyColor);
            if (setting != null)
            {
                Color c = setting.color;
                // Only RGB is scaled. For example, a multiplier of 0.5 turns (0.8, 0.6, 0.4, 1)
                // into (0.4, 0.3, 0.2, 1), and alpha comes from the label itself when
                // preserveAlpha is set.
                c = new Color(c.r * colorMultiply, c.g * colorMultiply, c.b * colorMultiply, preserveAlpha ? label.alpha : c.a);
                label.color = c;
                label.effectColor = setting.effectColor * colorMultiply;
                label.effectDistance = setting.effectDistance;
                label.effectStyle = setting.effect;
				if (!preserveMaxFontSize)
				{
					label.maxFontSize = setting.maxFontScale;
				}
				
				// In gradient mode the primary color is written to color01 and the gradient color
				// to color. The gradient color comes from the text effect color lookup rather than
				// from GetColor.
				if (isGradient)
				{
					label.BeGradient = UIWidget.E_Check.Yes;
					
					Color gc = currentTheme.GetTextEffectColor(gradientColor, false);
					gc = new Color(gc.r * gradientColorMultiply, gc.g * gradientColorMultiply, gc.b * gradientColorMultiply, preserveAlpha ? label.alpha : gc.a);
					
					label.color01 = c;
					label.color = gc;
				}
            }
        
            // Returning here means a label never reaches the widget or button branches, even
            // though UILabel is itself a UIWidget.
            return;
        }
        UIWidget widget = gameObject.GetComponent<UIWidget>();

        if (widget)
        {
            Color c;
            c = currentTheme.GetColor(applyColor);
            c = new Color(c.r * colorMultiply, c.g * colorMultiply, c.b * colorMultiply, preserveAlpha ? widget.alpha : c.a);
			
			if (!isGradient)
			{
				widget.color = c;
			}
			else
			{
				widget.BeGradient = UIWidget.E_Check.Yes;
				
				Color gc = currentTheme.GetColor(gradientColor);
				gc = new Color(gc.r * gradientColorMultiply, gc.g * gradientColorMultiply, gc.b * gradientColorMultiply, preserveAlpha ? widget.alpha : gc.a);
				
				widget.color01 = c;
				widget.color = gc;
			}
			
			// Chooses a sprite name by setting. Button-like settings use the theme's button sprite
			// and window-like ones its window sprite. The two bevel overlay settings use their own
			// sprite plus a border and an enable flag. Any setting not listed leaves the name
			// empty, which skips the sprite assignment below.
			if (setSprite)
            {
                string sprite = string.Empty;
				GameColorTheme.BorderSettings overlayBorder = null;
				
				UISprite overlaySprite = widget as UISprite;
				bool shouldEnableSprite = false;
				
                switch (applyColor)
                {
                    case GameColorTheme.GameColorThemeSettings.ButtonDefault:
                        sprite = currentTheme.buttonSpriteName;
                        break;
                    case GameColorTheme.GameColorThemeSettings.ButtonImportant:
                        sprite = currentTheme.buttonSpriteName;
                        break;
                    case GameColorTheme.GameColorThemeSettings.ButtonSecondary:
                        sprite = currentTheme.buttonSpriteName;
                        break;
					case GameColorTheme.GameColorThemeSettings.Trough:
						sprite = currentTheme.windowSpriteName;
						break;
                    case GameColorTheme.GameColorThemeSettings.Window:
                        sprite = currentTheme.windowSpriteName;
                        break;
                    case GameColorTheme.GameColorThemeSettings.WindowBackground:
                        sprite = currentTheme.windowSpriteName;
                        break;
                    case GameColorTheme.GameColorThemeSettings.VIP:
                        sprite = currentTheme.buttonSpriteName;
                        break;
                    case GameColorTheme.GameColorThemeSettings.VIPBackground:
                        sprite = currentTheme.windowSpriteName;
                        break;
                    case GameColorTheme.GameColorThemeSettings.ButtonBevelOverlay:
						sprite = currentTheme.buttonBevelOverlaySprite;
						overlayBorder = GameColorTheme.currentGameColorTheme.buttonOverlayBorder;
						shouldEnableSprite =  GameColorTheme.currentGameColorTheme.useButtonBevelOverlay;
                        break;
                    case GameColorTheme.GameColorThemeSettings.WindowBevelOverlay:
						sprite = currentTheme.windowBevelOverlaySprite;
						overlayBorder = GameColorTheme.currentGameColorTheme.windowOverlayBorder;
						shouldEnableSprite =  GameColorTheme.currentGameColorTheme.useBevelOverlayOnWindow;
                        break;
                }

                UISprite s = widget as UISprite;

                if (s == null)
                {
                    Debug.LogError("No sprite!!!");
                    return;
                }

                // For example, two calls in a row that ask for the same window sprite write
                // spriteName only once.
                if (sprite != string.Empty && sprite != lastSpriteUsed)
                {
                    lastSpriteUsed = sprite;

                    s.spriteName = sprite;
                }
				// Only the bevel overlay settings produce a border. These turn off center filling
				// so just the frame is drawn, while any other sprite is filled.
				if (overlayBorder != null)
				{
					if(overlayStretch == null)
					{
						overlayStretch = this.transform.GetComponent<UIStretch>();
					}
					
					// The stretch must already target a container, as NiceWidget.SetOverlayTheme
					// arranges. If it does not, the method returns before enabling the overlay or
					// setting any button colors.
					if(overlayStretch == null || overlayStretch.widgetContainer == null)
					{
						return;
					}
					
					overlaySprite.enabled = shouldEnableSprite;
					
					overlayStretch.style = UIStretch.Style.Both;
					if(overlayBorder != null)
					{
						
						// The theme border becomes the stretch's pixel offsets, and the position
						// offset replaces the overlay's local position outright.
						overlayStretch.pixelOffsets.top = overlayBorder.top;
						overlayStretch.pixelOffsets.bottom = overlayBorder.bottom;
						overlayStretch.pixelOffsets.left = overlayBorder.left;
						overlayStretch.pixelOffsets.right = overlayBorder.right;
						
						this.transform.localPosition = overlayBorder.positionOffset;
					}
					overlaySprite.fillCenter = false;
				}
				else
				{
					overlaySprite.fillCenter = true;
				}
            }
        }

        UIButton button = gameObject.GetComponent<UIButton>();
        if (button)
        {
            Color c;
            c = currentTheme.GetColor(applyColor);
            // With preserveAlpha set, the button colors use full opacity rather than the widget's
            // alpha.
            c = new Color(c.r * colorMultiply, c.g * colorMultiply, c.b * colorMultiply, preserveAlpha? 1.0f : c.a);            
            // Disabled is half the base color, alpha included, unless preserveAlpha resets alpha
            // to 1. Hover and pressed scale all four channels: a base of (0.4, 0.4, 0.4, 1) gives
            // hover (0.5, 0.5, 0.5, 1.25) and pressed (0.6, 0.6, 0.6, 1.5).
            Color d = c * 0.5f;
            d = new Color(d.r, d.g, d.b, preserveAlpha ? 1.0f : d.a);

            button.defaultColor = c;
            button.disabledColor = d;
            button.hover = c * 1.25f;
            button.pressed = c * 1.5f;
        }
    }

    /// <summary>
    /// Scales only RGB by the multiplier and keeps alpha, the same arithmetic ApplyColorTheme
    /// performs inline.
    /// </summary>
    public Color MultiplyColor(Color color, float multiplier)
    {
        return new Color(color.r * multiplier, color.g * multiplier, color.b * multiplier, color.a);
    }
}
