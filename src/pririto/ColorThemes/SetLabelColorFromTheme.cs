/*
 * In Awake, colours this object's UILabel text and effect from the current level's button,
 * background or reel colour. Each uses its own ColorTheme choice and multiplier. Nothing happens
 * when there is no current level.
 */
using UnityEngine;

namespace pririto.ColorThemes {
	public class SetLabelColorFromTheme : MonoBehaviour {
		public ColorTheme fontColor;
		public bool applyFontColor = true;
		public float fontColorMultiply = 1.0f; // allow us to multiple the value of this font color
			
		public bool applyEffectColor = true;
		public ColorTheme effectColor = ColorTheme.BackgroundColor;
		public float effectColorMultiply = 1.0f; // allow us to multiple the value of this effect color
		
		public void Awake() {
			if (LevelManager.CurrentLevel == null) {
				return;
			}
			
			UILabel label = this.gameObject.GetComponent(typeof(UILabel)) as UILabel;
		
			Color color;
			if (applyFontColor) {
				switch (fontColor) {
					case ColorTheme.ButtonColor:
						color = LevelManager.CurrentLevel.buttons;
						break;
					case ColorTheme.BackgroundColor:
						color = LevelManager.CurrentLevel.background;
						break;
					case ColorTheme.ReelColor:
						color = LevelManager.CurrentLevel.reelsBG;
						break;
					default:
						// Theme values other than these three become magenta, even ones
						// SetColorFromMachineTheme handles.
						color = Color.magenta;
						break;
				}
				// The three-argument Color sets alpha to 1. For example, (0.5,0.5,0.5,0.2) times 2
				// gives opaque white.
				label.color = new Color(color.r * fontColorMultiply, color.g * fontColorMultiply, color.b * fontColorMultiply);
			}

			if (applyEffectColor) {
				switch (effectColor) {
					case ColorTheme.ButtonColor:
						color = LevelManager.CurrentLevel.buttons;
						break;
					case ColorTheme.BackgroundColor:
						color = LevelManager.CurrentLevel.background;
						break;
					case ColorTheme.ReelColor:
						color = LevelManager.CurrentLevel.reelsBG;
						break;
					default:
						color = Color.magenta;
						break;
				}
				label.effectColor = new Color(color.r * effectColorMultiply, color.g * effectColorMultiply, color.b * effectColorMultiply);
			}
		}
		
	}

}
