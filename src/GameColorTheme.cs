using System;
using UnityEngine;

/// <summary>
/// A game's UI skin: the colour and text style of each kind of widget (buttons, windows, troughs,
/// VIP, highlights), the button, window and overlay sprites, and the scratch card's textures.
/// LoadGameColorTheme loads the game's theme from Resources/game/&lt;game&gt;/GameColorTheme and
/// makes it currentGameColorTheme, which ApplyGameColorTheme and the Nice* widgets read.
/// </summary>
[Serializable]
public class GameColorTheme : ScriptableObject
{
	public enum GameColorThemeSettings
	{
		None,
		ButtonDefault,
		ButtonImportant,
		ButtonSecondary,
		Trough,
		Window,
		WindowBackground,
		VIP,
		VIPBackground,
		ButtonBevelOverlay,
		WindowBevelOverlay,
		WindowGradientTop,
		WindowGradientBottom,
		Highlight1
	}

	[Serializable]
	public class TextColorSetting
	{
		public Color color = Color.white;
		public Color effectColor = Color.black;
		public Vector2 effectDistance = Vector2.one;
		public UILabel.Effect effect = UILabel.Effect.None;
		public float maxFontScale = 1f;
	}

	[Serializable]
	public class BorderSettings
	{
		public int top;
		public int bottom;
		public int left;
		public int right;
		public Vector3 positionOffset;

		public BorderSettings(int top, int bottom, int left, int right, Vector3 positionOffset)
		{
			this.top = top;
			this.bottom = bottom;
			this.left = left;
			this.right = right;
			this.positionOffset = positionOffset;
		}
	}

	[Serializable]
	public class ColorSetting
	{
		public GameColorThemeSettings setting;
		public Color color = Color.white;
		public TextColorSetting text;
	}

	public static GameColorTheme currentGameColorTheme;

	public ColorSetting[] colors = new ColorSetting[0];

	public string buttonSpriteName = string.Empty;
	public string windowSpriteName = string.Empty;
	public string troughSpriteName = string.Empty;
	public string buttonBevelOverlaySprite = string.Empty;
	public string windowBevelOverlaySprite = string.Empty;
	public bool useButtonBevelOverlay = false;
	public bool useBevelOverlayOnWindow = false;
	public BorderSettings buttonOverlayBorder;
	public BorderSettings windowOverlayBorder;

	public Texture ScratchCardTexture;
	public Texture2D ScratchLayerTexture;

	public static void LoadGameColorTheme(string gameName)
	{
		currentGameColorTheme = Resources.Load("game/" + gameName + "/GameColorTheme", typeof(GameColorTheme)) as GameColorTheme;
		if (currentGameColorTheme == null)
		{
			Debug.LogWarning("No GameColorTheme in Resources/game/" + gameName);
		}
	}

	private ColorSetting Find(GameColorThemeSettings setting)
	{
		foreach (ColorSetting c in colors)
		{
			if (c.setting == setting)
			{
				return c;
			}
		}
		return null;
	}

	public Color GetColor(GameColorThemeSettings setting)
	{
		ColorSetting c = Find(setting);
		return c != null ? c.color : Color.white;
	}

	public TextColorSetting GetTextColorSetting(GameColorThemeSettings setting)
	{
		ColorSetting c = Find(setting);
		return c != null ? c.text : null;
	}

	// The text colour of a setting, or its effect (outline, shadow) colour.
	public Color GetTextEffectColor(GameColorThemeSettings setting, bool effect)
	{
		TextColorSetting text = GetTextColorSetting(setting);
		if (text == null)
		{
			return GetColor(setting);
		}
		return effect ? text.effectColor : text.color;
	}
}
