/*
 * In Awake, requires a current GameColorTheme and logs an error and stops if there is none.
 * Otherwise it clears this object's UISprite name, logs an error, and can make the sprite
 * pixel-perfect.
 */
using UnityEngine;

/// <summary>
/// Set sprite from GUI scheme.
/// Set color theme before use!
/// </summary>
public class SetSpriteFromGUIScheme : MonoBehaviour {
	[SerializeField] private bool makePixelPerfect = false;
	
	void Awake () {
		GameColorTheme currentColorScheme = GameColorTheme.currentGameColorTheme;

		if (currentColorScheme == null) {
			Debug.LogError("No current color scheme for " + gameObject.name + " in game " + App.Config.gamePathName);
			return;
		}

		UISprite sprite = gameObject.GetComponent<UISprite>();
		if (sprite) {
			sprite.spriteName = string.Empty;
			Debug.LogError("testing - This is actually used");
			if (makePixelPerfect) {
				sprite.MakePixelPerfect();
			}
		}
	}
}
